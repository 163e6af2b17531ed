// Stand-in for Citrix's server API wrapper (Citrix.Cps.Wfapi), which no registry serves. It holds only
// the members that AlmeLor calls. Its client end is a folder, named by the environment variable
// VIRTUAL_CHANNEL_DIR (the current folder when unset): <name>.client holds the client data, reads take
// <name>.in on from where the last read stopped, and writes are appended to <name>.out.
namespace Citrix.Cps.Wfapi
{
	using System;
	using System.IO;


	/// <summary>
	/// An ICA virtual channel of one session, served from files.
	/// </summary>
	public class VirtualChannel
	{
		private readonly string basePath;
		private long readPosition = 0;


		/// <summary>
		/// Opens the channel; throws FileNotFoundException when its client data or input file is
		/// missing.
		/// </summary>
		public VirtualChannel(int sessionId, string name)
		{
			basePath = Path.Combine(Environment.GetEnvironmentVariable("VIRTUAL_CHANNEL_DIR") ?? ".", name);
			foreach (string path in new [] { basePath + ".client", basePath + ".in" }) {
				if (!File.Exists(path)) {
					throw new FileNotFoundException($"Virtual channel {name} is not open: {path} is missing", path);
				}
			}
		}


		/// <summary>
		/// Returns the data the client sent when the channel was opened.
		/// </summary>
		public byte[] QueryClientData()
		{
			return File.ReadAllBytes(basePath + ".client");
		}


		/// <summary>
		/// Sends data to the client.
		/// </summary>
		public void WriteData(byte[] data)
		{
			using (FileStream stream = new FileStream(basePath + ".out", FileMode.Append, FileAccess.Write)) {
				stream.Write(data, 0, data.Length);
			}
		}


		/// <summary>
		/// Reads up to data.Length bytes that the client sent. The timeout is not waited for: what the
		/// input file holds has already come.
		/// </summary>
		/// <returns>The number of bytes read; 0 when nothing came.</returns>
		public int ReadData(int timeout, ref byte[] data)
		{
			using (FileStream stream = new FileStream(basePath + ".in", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)) {
				stream.Position = readPosition;
				int read = stream.Read(data, 0, data.Length);
				readPosition += read;
				return read;
			}
		}
	}
}
