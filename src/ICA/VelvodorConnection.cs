namespace AlmeLor.ICA
{
	using System;
	using System.Buffers.Binary;


	/// <summary>
	/// Packets exchanged with the client's driver on the VelvodorCom channel, little-endian.
	/// </summary>
	public class VelvodorConnection
	{
		/// <summary>
		/// Request sent to the client: three ushorts, 6 bytes.
		/// </summary>
		public struct VelvodorComRequestPacket
		{
			public ushort PacketLength { get; set; }
			public ushort Signature { get; set; }
			public ushort Content { get; set; }

			public byte[] ToByteArray()
			{
				byte[] data = new byte[6];
				BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(0), PacketLength);
				BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(2), Signature);
				BinaryPrimitives.WriteUInt16LittleEndian(data.AsSpan(4), Content);
				return data;
			}
		}


		/// <summary>
		/// Response from the client, 15 bytes.
		/// </summary>
		public struct VelvodorComResponsePacket
		{
			public ushort PacketLength { get; private set; }
			public ushort Signature { get; private set; }
			public ushort DeviceID { get; private set; }
			public ushort UsbVendor { get; private set; }
			public ushort UsbProduct { get; private set; }
			public uint Content { get; private set; }
			public byte Queued { get; private set; }

			public static VelvodorComResponsePacket FromByteArray(byte[] data, int offset)
			{
				return new VelvodorComResponsePacket
				{
					PacketLength = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset)),
					Signature = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset + 2)),
					DeviceID = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset + 4)),
					UsbVendor = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset + 6)),
					UsbProduct = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset + 8)),
					Content = BinaryPrimitives.ReadUInt32LittleEndian(data.AsSpan(offset + 10)),
					Queued = data[offset + 14],
				};
			}
		}


		/// <summary>
		/// Driver information at the start of the client data.
		/// </summary>
		public struct VelvodorComDriverInfo
		{
			/// <summary>
			/// Major version in the high byte, minor in the low byte.
			/// </summary>
			public ushort VelvodorClientVersion { get; private set; }

			public static VelvodorComDriverInfo FromByteArray(byte[] data, int offset)
			{
				return new VelvodorComDriverInfo
				{
					VelvodorClientVersion = BinaryPrimitives.ReadUInt16LittleEndian(data.AsSpan(offset)),
				};
			}
		}
	}
}
