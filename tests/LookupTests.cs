/*
 * Checks the fixed tables that map buttons to window messages and device classes to class ids,
 * type ids and USB product ids. Each table throws ArgumentOutOfRangeException for a value it has
 * no entry for.
 */
namespace AlmeLor.Tests
{
	using System;
	using AlmeLor.Button;
	using AlmeLor.Device;
	using Xunit;


	public class LookupTests
	{
		[Fact]
		public void ButtonsMapToWindowMessagesAboveWmUser500()
		{
			// 1528 is 0x400 (1024) plus 504, so Stop maps past the base of 500.
			Assert.Equal(1528u, ButtonHelper.GetWindowMessageCode(Button.Stop));
			Assert.Equal(0x400u + 523, ButtonHelper.GetWindowMessageCode(Button.FuncC));
			Assert.Equal(0x400u + 537, ButtonHelper.GetWindowMessageCode(Button.FuncH));
			// Zero is not a valid button value.
			Assert.Throws<ArgumentOutOfRangeException>(() => ButtonHelper.GetWindowMessageCode((Button)0));
		}

		[Fact]
		public void DeviceClassesMapToClassIds()
		{
			Assert.Equal(49213u, DeviceClassHelper.GetDeviceClassId(DeviceClass.DR_2100L));
			Assert.Equal(49601u, DeviceClassHelper.GetDeviceClassId(DeviceClass.DS_7000));
			// DS_9000 has no class id.
			Assert.Throws<ArgumentOutOfRangeException>(() => DeviceClassHelper.GetDeviceClassId(DeviceClass.DS_9000));
		}

		[Fact]
		public void DeviceClassesMapToTypeIds()
		{
			Assert.Equal(5u, DeviceClassHelper.GetDeviceTypeId(DeviceClass.RS_32));
			Assert.Equal(3u, DeviceClassHelper.GetDeviceTypeId(DeviceClass.DS_9500));
			Assert.Equal(7u, DeviceClassHelper.GetDeviceTypeId(DeviceClass.RM_4110S));
			// Zero is not a defined device class.
			Assert.Throws<ArgumentOutOfRangeException>(() => DeviceClassHelper.GetDeviceTypeId((DeviceClass)0));
		}

		[Fact]
		public void DeviceClassesMapToUsbProductIds()
		{
			Assert.Equal(0x25Fu, DeviceClassHelper.GetUsbProductID(DeviceClass.RS_31));
			Assert.Equal(0x227u, DeviceClassHelper.GetUsbProductID(DeviceClass.DS_5500));
			// DS_9500 has a type id (3, above) but no USB product id.
			Assert.Throws<ArgumentOutOfRangeException>(() => DeviceClassHelper.GetUsbProductID(DeviceClass.DS_9500));
		}
	}
}
