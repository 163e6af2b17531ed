/*
 * Reads device events from a Citrix ICA virtual channel named VelvodorCom in the current process's
 * session. The constructor opens the channel and reads the client's version from its client data.
 * Each ReadEventcode then writes one request packet and reads a fixed 15-byte reply. It checks
 * that the reply echoes the request signature and passes the reply's fields to ParseContent
 * through ParseResponse.
 */
namespace AlmeLor.ICA
{
	using System;
	using Citrix.Cps.Wfapi;


	/// <summary>
	/// Communication w/ Citrix Receiver
	/// </summary>
	public class IcaDriverCommunication : AbstractDriverCommunication, IDriverCommunication
	{
		/// <summary>
		/// Actual communication with the driver.
		/// </summary>
		private VirtualChannel velvodorComChannel;

		public RemoteMode Mode { get { return RemoteMode.ICA; } }
		public uint ClientMajorVersion { get; private set; }
		public uint ClientMinorVersion { get; private set; }


		public IcaDriverCommunication(bool verbose = false)
		{
			int currentSession = System.Diagnostics.Process.GetCurrentProcess().SessionId;

			if (verbose) {
				Console.WriteLine("ICA: Attempting to open virtual channel VelvodorCom");
			}
			
			velvodorComChannel = new VirtualChannel(currentSession, "VelvodorCom");

			if (verbose) {
				Console.WriteLine("ICA: Fetching driver information...");
			}
			
			VelvodorConnection.VelvodorComDriverInfo driverInfo = VelvodorConnection.VelvodorComDriverInfo.FromByteArray(velvodorComChannel.QueryClientData(), 0);

			if (verbose) {
				Console.WriteLine($"ICA: Client-Version reported as: {driverInfo.VelvodorClientVersion>>8}.{driverInfo.VelvodorClientVersion&0xff}");
			}

			// The version word packs the major number in the high byte and the minor in the low
			// byte, so 0x0305 gives 3 and 5.
			ClientMajorVersion = (ushort)(driverInfo.VelvodorClientVersion >> 8);
			ClientMinorVersion = (ushort)(driverInfo.VelvodorClientVersion & 0xff);
		}


		/// <summary>
		/// Parses the response received from the virtual channel.
		/// </summary>
		/// <returns><c>true</c>, if response was parsed, <c>false</c> otherwise.</returns>
		/// <param name="response">Response received on the virtual channel.</param>
		/// <param name="eventDescr">Event descr.</param>
		protected static bool ParseResponse(VelvodorConnection.VelvodorComResponsePacket response, out DeviceEvent eventDescr)
		{
			// Starts from a default event, so fields that ParseContent leaves untouched stay zero
			// and type is None.
			eventDescr = new DeviceEvent();
			
			eventDescr.deviceId = response.DeviceID;
			eventDescr.usbVendor = response.UsbVendor;
			eventDescr.usbProduct = response.UsbProduct;

			return ParseContent(response.Content, response.Queued, ref eventDescr);
		}


		public bool ReadEventcode(out DeviceEvent eventDescr, bool verbose = false)
		{
			bool retVal = false;
			// Assigned first so that every early return leaves a default event of type None.
			eventDescr = new DeviceEvent();


			VelvodorConnection.VelvodorComRequestPacket request = new VelvodorConnection.VelvodorComRequestPacket
			{
				PacketLength = 6, Signature = 0x4849, Content = 1
			};
			

			if (verbose) {
				Console.WriteLine("ICA: Sending request...");
			}
			velvodorComChannel.WriteData(request.ToByteArray());

			byte[] data = new byte[15];
			// A zero result from ReadData is treated as no data received, and the call fails
			// without parsing.
			if (velvodorComChannel.ReadData(10000, ref data) == 0) {
				Console.WriteLine("ICA: Error: Failed receiving data on virtual channel");
				return false;
			}

			if (verbose) {
				Console.WriteLine("ICA: Awaiting response...");
				Hexdump(data);
			}
			
			VelvodorConnection.VelvodorComResponsePacket response = VelvodorConnection.VelvodorComResponsePacket.FromByteArray(data, 0);
			// A reply whose signature differs from the request's is rejected before any content is
			// decoded.
			if (response.Signature != request.Signature) {
				Console.WriteLine("ICA: Error: Client is talking gibberish, slowly moving away");
				return false;
			}

			// The result of ParseContent is returned as is, so an unknown device class or button
			// code yields false with eventDescr partly filled.
			retVal = ParseResponse(response, out eventDescr);
			if (verbose) {
				Console.WriteLine($"ICA: Got response (signature: {response.Signature:x4}, len: {response.PacketLength})");
			}

			return retVal;
		}
	}
}
