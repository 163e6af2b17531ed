namespace AlmeLor.Device
{
	using System;


	/// <summary>
	/// RS_31 and RS_32 share the value 2, so they cannot be told apart, and a switch can name only
	/// one of them.
	/// </summary>
	public enum DeviceClass : int
	{
		RS_28	= 1,
		RS_31	= 2,
		RS_32	= 2, // RS31 is virtually identical to RS32
		DR_1200 = 3,
		DR_1200L = 4,
		DR_2100 = 5,
		DR_2100L = 6,
		DR_2200 = 7,
		DR_2200L = 8,
		DR_2300 = 9,
		DR_2300L = 10,
		DS_3400 = 11,
		DS_3500 = 12,
		DS_5000 = 13,
		DS_5500 = 14,
		DS_7000 = 15,
		DS_9000 = 21,
		DS_9500 = 22,
		RM_4000P = 16,
		RM_4010P = 17,
		RM_4015P = 18,
		RM_4100S = 19,
		RM_4110S = 20,
	}


	/// <summary>
	/// IDs for device classes.
	/// </summary>
	public class DeviceClassHelper
	{
		/// <summary>
		/// This is the USB vendor ID shared by every class listed here.
		/// </summary>
		public const ushort VENDOR_MINOZA = 0x7b4;

		// USB types
		private const int HID_DEVICE_RS2728 = 0x002;
		private const int HID_DEVICE_RS3132 = 0x005;

		/// <summary>
		/// These type IDs run from 0 to 7; GetDeviceTypeId returns only 2, 3, 4, 5 and 7.
		/// </summary>
		private const int HID_DEVICE_DR1000 = 0x000;
		private const int HID_DEVICE_DR2000 = 0x001;
		private const int DVR_DEVICE = 0x003;
		private const int HID_DEVICE_DRII = 0x004;

		private const int HID_DEVICE_KBDFS = 0x006;
		private const int HID_DEVICE_RM2 = 0x007;

		// USB product IDs
		private const int PID_RS2728 = 0x00218;
		private const int PID_RS31 = 0x0025F;
		/// <summary>
		/// Kept as the value the device actually reports, so that matching against received product
		/// IDs succeeds.
		/// </summary>
		private const int PID_RS32 = 0x0026e; // Actual HW spec says 0x26D, but IC recorder sends 0x26E -.-

		/// <summary>
		/// PID_DR1000 and PID_DR2000 hold the same value, so the product ID alone cannot separate
		/// these two.
		/// </summary>
		private const int PID_DR1000 = 0x00216;
		private const int PID_DR2000 = 0x00216;

		private const int PID_DR1200 = 0x00255;
		private const int PID_DR2200 = 0x00254;
		private const int PID_DR2100 = 0x00253;
		private const int PID_DR2300 = 0x00256;

		private const int PID_DS2400 = 0x0022A;
		private const int PID_DS3400 = 0x00234;
		private const int PID_DS3500 = 0x00259;

		private const int PID_DS5000 = 0x00227;
		private const int PID_DS7000 = 0x0024F;

		private const int PID_RM4000 = 0x00296;
		private const int PID_RM4010 = 0x00297;
		private const int PID_RM4015 = 0x00298;
		private const int PID_RM4100 = 0x00299;
		private const int PID_RM4110 = 0x0029A;


		/// <summary>
		/// Gets the device class ID for the given device.
		/// </summary>
		/// <returns>The device class ID.</returns>
		/// <param name="cls">Device class.</param>
		public static uint GetDeviceClassId(DeviceClass cls)
		{
			// Each L variant maps to the same ID as its base model. DS_3500, DS_5500 and DS_7000
			// share one ID. DS_9000 and DS_9500 have no case here and throw.
			switch (cls) {
				case DeviceClass.RS_28:
					return 49206;
				case DeviceClass.RS_31:
					return 49214;

				case DeviceClass.DR_1200:
				case DeviceClass.DR_1200L:
					return 49210;
				case DeviceClass.DR_2100:
				case DeviceClass.DR_2100L:
					return 49213;
				case DeviceClass.DR_2200:
				case DeviceClass.DR_2200L:
					return 49212;
				case DeviceClass.DR_2300:
				case DeviceClass.DR_2300L:
					return 49211;
					
				case DeviceClass.DS_3400:
					return 49600;	
				case DeviceClass.DS_5000:
					return 49207;
				case DeviceClass.DS_3500:
				case DeviceClass.DS_5500:
				case DeviceClass.DS_7000:
					return 49601;
				case DeviceClass.RM_4000P:
					return 49215;
				case DeviceClass.RM_4010P:
					return 49216;
				case DeviceClass.RM_4015P:
					return 49217;
				case DeviceClass.RM_4100S:
					return 49218;
				case DeviceClass.RM_4110S:
					return 49219;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}


		/// <summary>
		/// Gets the "id"-thing for the given device class.
		/// </summary>
		/// <remarks>
		/// This is either 2, 5, 4, 3 or 7
		/// </remarks>
		/// <returns>The type identifier.</returns>
		/// <param name="cls">Cls.</param>
		/// <exception cref="ArgumentOutOfRangeException">Thrown when anyone tries to call this with an argument other than the known DeviceClass values.</exception>
		public static uint GetDeviceTypeId(DeviceClass cls)
		{
		    // Unlike the other two lookups, this one covers DS_9000 and DS_9500.
		    switch (cls) {
		    	case DeviceClass.RS_28:
	    			return HID_DEVICE_RS2728;
		    	case DeviceClass.RS_31:
	    			return HID_DEVICE_RS3132;
		    	case DeviceClass.DR_1200:
		    	case DeviceClass.DR_1200L:
		    	case DeviceClass.DR_2100:
		    	case DeviceClass.DR_2100L:
		    	case DeviceClass.DR_2200:
		    	case DeviceClass.DR_2200L:
		    	case DeviceClass.DR_2300:
		    	case DeviceClass.DR_2300L:
		    		return HID_DEVICE_DRII;
		    	case DeviceClass.DS_3400:
		    	case DeviceClass.DS_3500:
		    	case DeviceClass.DS_5000:
		    	case DeviceClass.DS_5500:
		    	case DeviceClass.DS_7000:
		    	case DeviceClass.DS_9000:
		    	case DeviceClass.DS_9500:
		    		return DVR_DEVICE;
		    	case DeviceClass.RM_4000P:
		    	case DeviceClass.RM_4010P:
		    	case DeviceClass.RM_4015P:
		    	case DeviceClass.RM_4100S:
		    	case DeviceClass.RM_4110S:
		    		return HID_DEVICE_RM2;
		    	default:
		    		throw new ArgumentOutOfRangeException();
		    }
		}


		/// <summary>
		/// Gets the USB Product ID for this device class.
		/// </summary>
		/// <returns>The usb product ID.</returns>
		/// <param name="cls">Device class.</param>
		/// <exception cref="T:System.ArgumentOutOfRangeException">Thrown when anyone tries to call this with an argument other than the known DeviceClass values.</exception>
		public static uint GetUsbProductID(DeviceClass cls)
		{
		    // DS_5500 returns the DS_5000 product ID, and DS_9000 and DS_9500 throw.
		    switch (cls) {
		    	case DeviceClass.RS_28:
		    		return PID_RS2728;
				case DeviceClass.RS_31:
					return PID_RS31;
				case DeviceClass.DR_1200:
				case DeviceClass.DR_1200L:
					return PID_DR1200;
				case DeviceClass.DR_2100:
				case DeviceClass.DR_2100L:
					return PID_DR2100;
				case DeviceClass.DR_2200:
				case DeviceClass.DR_2200L:
					return PID_DR2200;
				case DeviceClass.DR_2300:
				case DeviceClass.DR_2300L:
					return PID_DR2300;
				case DeviceClass.DS_3400:
					return PID_DS3400;
				case DeviceClass.DS_5000:
					return PID_DS5000;
				case DeviceClass.DS_3500:
					return PID_DS3500;
				case DeviceClass.DS_5500:
					return PID_DS5000;
				case DeviceClass.DS_7000:
					return PID_DS7000;
				case DeviceClass.RM_4000P:
					return PID_RM4000;
				case DeviceClass.RM_4010P:
					return PID_RM4010;
				case DeviceClass.RM_4015P:
					return PID_RM4015;
				case DeviceClass.RM_4100S:
					return PID_RM4100;
				case DeviceClass.RM_4110S:
					return PID_RM4110;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}
	}
}
