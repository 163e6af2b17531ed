/*
 * Runs the ICA driver against the file-backed channel. Each test fills the folder with client data
 * and 15-byte responses, then checks the decoded events, the failures and the requests written
 * back. Other tests check the verbose hex dump and Hexdump's row layout.
 */
namespace AlmeLor.Tests
{
	using System;
	using System.Buffers.Binary;
	using System.Linq;
	using AlmeLor.Button;
	using AlmeLor.Device;
	using AlmeLor.ICA;
	using Xunit;


	public class IcaDriverCommunicationTests
	{
		/// <summary>
		/// A 15-byte response of device 7, vendor VENDOR_MINOZA, product 0x24f.
		/// </summary>
		private static byte[] Response(uint content, byte queued = 0, ushort signature = 0x4849)
		{
			byte[] data = new byte[15];
			BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(0), 15);
			BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(2), signature);
			BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(4), 7);
			BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(6), DeviceClassHelper.VENDOR_MINOZA);
			BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(8), 0x24f);
			BinaryPrimitives.WriteUInt32LittleEndian(data.AsSpan(10), content);
			data[14] = queued;
			return data;
		}

		private static IcaDriverCommunication Open(ChannelFolder folder, params byte[][] responses)
		{
			// Read as the little-endian ushort 0x0102, this gives major version 1 from the high
			// byte and minor version 2 from the low byte.
			folder.Write("VelvodorCom.client", 0x02, 0x01);
			folder.Write("VelvodorCom.in", responses.SelectMany(r => r).ToArray());
			return new IcaDriverCommunication();
		}

		[Fact]
		public void ReadsClientVersionAndEventsFromTheChannel()
		{
			using (ChannelFolder folder = new ChannelFolder()) {
				IcaDriverCommunication ica = Open(folder, Response(0x0F000001), Response(0x0F001201, 2), Response(0x0F000000), Response(0));
				Assert.Equal(1u, ica.ClientMajorVersion);
				Assert.Equal(2u, ica.ClientMinorVersion);

				Assert.True(ica.ReadEventcode(out DeviceEvent e));
				Assert.Equal(DeviceEventType.Connect, e.type);
				Assert.Equal(DeviceClass.DS_7000, e.deviceClass);
				Assert.Equal((7u, (uint)DeviceClassHelper.VENDOR_MINOZA, 0x24fu), (e.deviceId, e.usbVendor, e.usbProduct));

				Assert.True(ica.ReadEventcode(out e));
				Assert.Equal(DeviceEventType.ButtonEvent, e.type);
				Assert.Equal(Button.FuncA, e.buttonEventCode);
				Assert.Equal((1u, 2u), (e.buttonEventValue, e.queuedEvents));

				Assert.True(ica.ReadEventcode(out e));
				Assert.Equal(DeviceEventType.Disconnect, e.type);

				Assert.True(ica.ReadEventcode(out e));
				Assert.Equal(DeviceEventType.None, e.type);

				// All four responses are used up, so the fifth read gets no bytes and fails.
				Assert.False(ica.ReadEventcode(out e));

				// Length 6, signature 0x4849 and content 1, all little-endian. There are five
				// copies because the failed fifth read also sent its request.
				byte[] request = { 0x06, 0x00, 0x49, 0x48, 0x01, 0x00 };
				Assert.Equal(Enumerable.Repeat(request, 5).SelectMany(r => r), folder.Read("VelvodorCom.out"));
			}
		}

		[Fact]
		public void RejectsWrongSignatureAndUnknownClassOrButton()
		{
			using (ChannelFolder folder = new ChannelFolder()) {
				// Each response fails on one point: a wrong signature, then a class the driver
				// does not know, then an unknown button.
				IcaDriverCommunication ica = Open(folder, Response(0x0F001201, 0, 0x1234), Response(0x30001201), Response(0x0F000101));
				Assert.False(ica.ReadEventcode(out DeviceEvent e));
				Assert.False(ica.ReadEventcode(out e));
				Assert.False(ica.ReadEventcode(out e));
			}
		}

		[Fact]
		public void VerboseReadDumpsTheReceivedBytes()
		{
			using (ChannelFolder folder = new ChannelFolder()) {
				IcaDriverCommunication ica = Open(folder, Response(0x0F001201));
				string output = ChannelFolder.Capture(() => ica.ReadEventcode(out DeviceEvent e, true));
				// The dump shows the response's own bytes: length, signature, device 7, vendor,
				// product, content 0x0F001201 stored low byte first, and queued 0.
				Assert.Contains("0000: 0f 00 49 48 07 00 b4 07 4f 02 01 12 00 0f 00 \n", output.Replace("\r", ""));
			}
		}

		/// <summary>
		/// A subclass gives the test a way to call Hexdump.
		/// </summary>
		private class Dumper : AbstractDriverCommunication
		{
			public static void Dump(byte[] data)
			{
				Hexdump(data);
			}
		}

		[Fact]
		public void HexdumpWritesRowsOfSixteenBytes()
		{
			byte[] data = Enumerable.Range(0, 17).Select(i => (byte)i).ToArray();
			string output = ChannelFolder.Capture(() => Dumper.Dump(data)).Replace("\r", "");
			// The 17 bytes make a full row of 16 and a second row at offset 0010 with one byte.
			// Each byte is followed by a space.
			Assert.Equal("0000: 00 01 02 03 04 05 06 07 08 09 0a 0b 0c 0d 0e 0f \n0010: 10 \n", output);
			// Empty input prints nothing, not even a row header.
			Assert.Equal("", ChannelFolder.Capture(() => Dumper.Dump(new byte[0])));
		}
	}
}
