/*
 * Simulates a device channel without hardware, where each ReadEventcode call returns either an
 * empty event or the next scripted button event. After each scripted event a random count of empty
 * events follows, so a FuncA press and release on a DS_7000 alternate with pauses.
 */
namespace AlmeLor.Dummy
{
	using System;
	using AlmeLor.Device;
	using AlmeLor.Button;


	public class DummyDriverCommunication : AbstractDriverCommunication, IDriverCommunication
	{
		public RemoteMode Mode { get { return RemoteMode.ICA; } }
		public uint ClientMajorVersion{ get { return 9; } }
		public uint ClientMinorVersion{ get { return 9; } }

		static DeviceEvent silenceDescr = new DeviceEvent { type = DeviceEventType.None };
		static DeviceEvent[] dummyEvents = new []
		{
			new DeviceEvent
			{
				type = DeviceEventType.ButtonEvent,
				deviceClass = DeviceClass.DS_7000,
				buttonEventCode = Button.FuncA,
				buttonEventValue = 1,
			},
			new DeviceEvent
			{
				type = DeviceEventType.ButtonEvent,
				deviceClass = DeviceClass.DS_7000,
				buttonEventCode = Button.FuncA,
				buttonEventValue = 0,
			}
		};

		/// <summary>
		/// Counts the scripted events handed out; the modulo picks the press on even counts and the
		/// release on odd ones.
		/// </summary>
		private int state = 0;
		private int silence = 0;
		private Random rng = new Random();


		public DummyDriverCommunication(bool verbose = false)
		{
			if (verbose) {
				Console.WriteLine("Dummy: Opening dummy channel. Success, of course.");
			}
		}

		public bool ReadEventcode(out DeviceEvent eventDescr, bool verbose = false)
		{
			if (silence > 0) {
				eventDescr = silenceDescr;
				silence--;
			} else {
				eventDescr = dummyEvents[(state++) % dummyEvents.Length];
				// Random.Next excludes its upper bound, so 20 to 39 empty reads follow each
				// scripted event.
				silence = rng.Next(20, 40);
			}
			
			return true; // Always successful!
		}
	}
}
