// The channel tests set VIRTUAL_CHANNEL_DIR and Console.Out, which the whole process shares.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace AlmeLor.Tests
{
	using System;
	using System.IO;


	/// <summary>
	/// A fresh folder that VIRTUAL_CHANNEL_DIR names while the test runs: the client end of the
	/// stand-in channels.
	/// </summary>
	public sealed class ChannelFolder : IDisposable
	{
		public string Path { get; } = Directory.CreateTempSubdirectory("almelor").FullName;

		public ChannelFolder()
		{
			Environment.SetEnvironmentVariable("VIRTUAL_CHANNEL_DIR", Path);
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
			Environment.SetEnvironmentVariable("VIRTUAL_CHANNEL_DIR", null);
			Directory.Delete(Path, true);
		}
	}
}
