/*
 * Picks a device channel from the first argument, reads a given number of events from it and
 * prints each one that is not None. The "-v" flag turns on verbose output in both the driver and
 * each read. A second word sets the count, which defaults to 100. The exit code is 2 for an
 * unknown or missing mode, 1 when a read fails and 0 when all reads succeed.
 */
namespace AlmeLor.Example
{
	using System;
	using System.Linq;
	using AlmeLor.Button;
	using AlmeLor.Dummy;
	using AlmeLor.ICA;
	using AlmeLor.RDP;


	/// <summary>
	/// Reads events from one source and prints them: dotnet run --project example -- &lt;dummy|ica|rdp&gt; [count] [-v]
	/// </summary>
	public class Program
	{
		public static int Main(string[] args)
		{
			bool verbose = args.Contains("-v");
			// Taking "-v" out first lets it stand anywhere: "ica -v 5" leaves ["ica", "5"].
			string[] words = args.Where(arg => arg != "-v").ToArray();
			int count = words.Length > 1 ? int.Parse(words[1]) : 100;

			IDriverCommunication driver;
			switch (words.Length > 0 ? words[0] : "") {
				case "dummy":
					driver = new DummyDriverCommunication(verbose);
					break;
				case "ica":
					driver = new IcaDriverCommunication(verbose);
					break;
				case "rdp":
					driver = new RdpDriverCommunication(verbose);
					break;
				default:
					Console.WriteLine("Usage: dotnet run --project example -- <dummy|ica|rdp> [count] [-v]");
					return 2;
			}
			using IDisposable channel = driver as IDisposable;

			Console.WriteLine($"Mode: {driver.Mode}, client version {driver.ClientMajorVersion}.{driver.ClientMinorVersion}");
			for (int i = 0; i < count; i++) {
				if (!driver.ReadEventcode(out DeviceEvent e, verbose)) {
					Console.WriteLine($"Read {i + 1} failed, stopping.");
					return 1;
				}
				// Empty reads are skipped but still use up one of the count.
				if (e.type == DeviceEventType.None) {
					continue;
				}

				// A "-" stands in for an event without a button code.
				string line = $"{e.type} class={e.deviceClass} button={e.buttonEventCode?.ToString() ?? "-"} value={e.buttonEventValue} queued={e.queuedEvents}";
				if (e.buttonEventCode.HasValue) {
					line += $" message={ButtonHelper.GetWindowMessageCode(e.buttonEventCode.Value)}";
				}
				Console.WriteLine(line);
			}

			return 0;
		}
	}
}
