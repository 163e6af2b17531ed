/*
 * Lists the button codes that ParseContent accepts from bits 8 to 23 of a content word, and
 * ButtonHelper maps each of them to a window message. Values are not in declaration order, and a
 * code not listed here makes ParseContent return false.
 */
namespace AlmeLor.Button
{
	/// <summary>
	/// Button event code.
	/// </summary>
	public enum Button
	{
		Stop		= 0x0004,
		Play		= 0x0005,
		Rew			= 0x0006,
		Ff			= 0x0007,
		Rec			= 0x0008,
		Erase		= 0x0009,
		Index		= 0x000a,
		Menu		= 0x000b,
		Folder		= 0x000c,
		Display		= 0x000d,
		New			= 0x000e,
		Rev			= 0x000f,
		VolumeDown	= 0x0010,
		VolumeUp	= 0x0011,
		FuncA		= 0x0012,
		FuncB		= 0x0013,
		FuncC		= 0x0017,
		FuncD		= 0x001E,
		FuncE		= 0x001F,
		FuncF		= 0x0023,
		FuncG		= 0x0024,
		FuncH		= 0x0025,
		FsRew		= 0x0014,
		FsListen	= 0x0015,
		FsFf		= 0x0016,
		FsTop		= 0x0022,
		Priority	= 0x0018,
		Insert		= 0x0019,
		MouseLeft	= 0x001a,
		MouseRight	= 0x001b,
		Trackball	= 0x001c,
		ApplicationSpecific	= 0x001d,
		Barcode		= 0x0020,
		Mute		= 0x0021,
		
	}
}
