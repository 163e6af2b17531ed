namespace AlmeLor
{
	using AlmeLor.Button;
	using AlmeLor.Device;
	
	/// <summary>
	/// Device event type (none, connect, ...)
	/// </summary>
	public enum DeviceEventType
	{
		/// <summary>
		/// None is the default value, so a freshly constructed DeviceEvent reads as "no event".
		/// </summary>
		None,
		Connect,
		Disconnect,
		ButtonEvent,
	}


	/// <summary>
	/// Describes a single device event.
	/// </summary>
	public struct DeviceEvent
	{
		/// <summary>
		/// Type of event.
		/// </summary>
		public DeviceEventType type { get; internal set; }


		/// <summary>
		/// Device ID.
		/// </summary>
		public uint deviceId { get; internal set; }


		/// <summary>
		/// USB Vendor ID.
		/// </summary>
		public uint usbVendor { get; internal set; }


		/// <summary>
		/// USB Product ID.
		/// </summary>
		public uint usbProduct { get; internal set; }
		
		
		/// <summary>
		/// Device class.
		/// </summary>
		public AlmeLor.Device.DeviceClass deviceClass { get; internal set; }


		/// <summary>
		/// Event code for button presses (depending on the device class)
		/// </summary>
		public AlmeLor.Button.Button? buttonEventCode { get; internal set; }


		/// <summary>
		/// Button event value. Zero for a release, non-zero for a press usually.
		/// </summary>
		public uint buttonEventValue { get; internal set; }


		/// <summary>
		/// Number of events queued up.
		/// </summary>
		public uint queuedEvents { get; internal set; }
	}
}
