// The channel tests change the current folder and Console.Out, which the whole process shares.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AlmeLor.Tests
{
	using System;
	using System.IO;


	/// <summary>
	/// A fresh folder that is the current folder while the test runs: the client end of the stand-in
	/// channels when VIRTUAL_CHANNEL_DIR is unset.
	/// </summary>
	public sealed class ChannelFolder : IDisposable
	{
		public string Path { get; } = Directory.CreateTempSubdirectory("almelor").FullName;
		private readonly string previous = Environment.CurrentDirectory;

		public ChannelFolder()
		{
			Environment.CurrentDirectory = Path;
		}

		public void Write(string file, params byte[] data)
		{
			File.WriteAllBytes(System.IO.Path.Combine(Path, file), data);
		}

		public byte[] Read(string file)
		{
			return File.ReadAllBytes(System.IO.Path.Combine(Path, file));
		}

		/// <summary>
		/// Runs action and returns what it wrote to the console.
		/// </summary>
		public static string Capture(Action action)
		{
			TextWriter console = Console.Out;
			StringWriter output = new StringWriter();
			Console.SetOut(output);
			try {
				action();
			} finally {
				Console.SetOut(console);
			}
			return output.ToString();
		}

		public void Dispose()
		{
			Environment.CurrentDirectory = previous;
			Directory.Delete(Path, true);
		}
	}
}
