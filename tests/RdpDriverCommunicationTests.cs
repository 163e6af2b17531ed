/*
 * Runs the RDP driver against the file-backed olyvc channel. It checks the events decoded from the
 * input file and the bytes written back, and that reads fail when the channel file is missing.
 */
namespace AlmeLor.Tests
{
	using AlmeLor.Button;
	using AlmeLor.Device;
	using AlmeLor.RDP;
	using Xunit;


	public class RdpDriverCommunicationTests
	{
		[Fact]
		public void ReadsEventsFromTheChannel()
		{
			using (ChannelFolder folder = new ChannelFolder()) {
				// These ten bytes are all the input that the two reads below decode: first a FuncA
				// press, then a connect.
				folder.Write("olyvc.in", 0x01, 0x12, 0x00, 0x0f, 0x01, 0x01, 0x00, 0x00, 0x0f, 0x00);
				RdpDriverCommunication rdp = new RdpDriverCommunication();

				Assert.True(rdp.ReadEventcode(out DeviceEvent e));
				Assert.Equal(DeviceEventType.ButtonEvent, e.type);
				Assert.Equal(DeviceClass.DS_7000, e.deviceClass);
				Assert.Equal(Button.FuncA, e.buttonEventCode);
				Assert.Equal((1u, 1u), (e.buttonEventValue, e.queuedEvents));

				Assert.True(rdp.ReadEventcode(out e));
				Assert.Equal(DeviceEventType.Connect, e.type);
				// After the two reads, the driver's writes add up to two zero bytes.
				Assert.Equal(new byte[2], folder.Read("olyvc.out"));
			}
		}

		[Fact]
		public void ReadsFailWithoutTheChannelFile()
		{
			using (ChannelFolder folder = new ChannelFolder()) {
				// The constructor succeeds even without olyvc.in, and the failure shows up only on
				// the first read.
				RdpDriverCommunication rdp = new RdpDriverCommunication();
				Assert.False(rdp.ReadEventcode(out DeviceEvent e));
			}
		}
	}
}
