/*
 * Checks the dummy source's scripted sequence of FuncA presses and releases with quiet reads
 * between them.
 */
namespace AlmeLor.Tests
{
	using AlmeLor.Button;
	using AlmeLor.Device;
	using AlmeLor.Dummy;
	using Xunit;


	public class DummyDriverCommunicationTests
	{
		[Fact]
		public void AlternatesFuncAPressAndReleaseWithSilenceBetween()
		{
			DummyDriverCommunication dummy = new DummyDriverCommunication();
			Assert.Equal(RemoteMode.ICA, dummy.Mode);

			Assert.True(dummy.ReadEventcode(out DeviceEvent e));
			foreach (uint value in new uint[] { 1, 0, 1 }) {
				Assert.Equal(DeviceEventType.ButtonEvent, e.type);
				Assert.Equal(DeviceClass.DS_7000, e.deviceClass);
				Assert.Equal(Button.FuncA, e.buttonEventCode);
				Assert.Equal(value, e.buttonEventValue);

				int silence = 0;
				// The loop leaves the next event in e for the following pass. The cap of 100 stops
				// the test if the events never come.
				while (dummy.ReadEventcode(out e) && e.type == DeviceEventType.None && silence < 100) {
					silence++;
				}
				Assert.InRange(silence, 20, 39);
			}
		}
	}
}
