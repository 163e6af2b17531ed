/*
 * Provides the helpers that the ICA, RDP and dummy channel classes share. One prints a console hex
 * dump for verbose logging. The other turns a packed 32-bit content word and a queued count into a
 * DeviceEvent. The ICA class reaches that decoder through ParseResponse, and the RDP class calls
 * it directly after its five-byte read.
 */
namespace AlmeLor
{
    using System;

    /// <summary>
    /// Base class for Citrix API abstraction.
    /// </summary>
    public abstract class AbstractDriverCommunication
    {
        protected static void Hexdump(byte[] data)
        {
            // Prints 16 bytes per row after a four-digit hex offset, so a 20-byte buffer gives
            // rows 0000 and 0010, the second holding 4 bytes.
            for (int row = 0; row < data.Length; row += 16) {
                Console.Write($"{row:x4}: ");
                for (int i = row; i < (row + 16) && i < data.Length; i++) {
                    Console.Write($"{data[i]:x2} ");
                }
                Console.WriteLine();
            }
        }


        /// <summary>
        /// Turns a response's content word and queued count into eventDescr; ICA and RDP share
        /// this layout.
        /// </summary>
        /// <returns><c>true</c>, if the content was parsed, <c>false</c> otherwise.</returns>
        protected static bool ParseContent(uint content, uint queued, ref DeviceEvent eventDescr)
        {
            // A zero word means no event, and queuedEvents is left unset in this case.
            if (content == 0) {
                eventDescr.type = DeviceEventType.None;
                return true;
            }

            eventDescr.queuedEvents = queued;

            // Bits 24 to 31 hold the device class, bits 8 to 23 the button code and bits 0 to 7
            // the value, so 0x0F001201 gives class 15 (DS_7000), code 0x12 (FuncA) and value 1.
            uint deviceClass = (content >> 24) & 0xff;
            uint eventCode = (content >> 8) & 0xffff;
            uint eventValue = content & 0xff;

            if (!Enum.IsDefined(typeof(AlmeLor.Device.DeviceClass), (int)deviceClass)) {
                return false;
            }

            if (eventCode > 0 && !Enum.IsDefined(typeof(AlmeLor.Button.Button), (int)eventCode)) {
                return false;
            }

            eventDescr.deviceClass = (AlmeLor.Device.DeviceClass)deviceClass;

            if (eventCode > 0) {
                eventDescr.type = DeviceEventType.ButtonEvent;
                eventDescr.buttonEventCode = (AlmeLor.Button.Button)eventCode;
                eventDescr.buttonEventValue = eventValue;
            } else if (eventValue == 0) {
                eventDescr.type = DeviceEventType.Disconnect;
            } else {
                eventDescr.type = DeviceEventType.Connect;
            }

            return true;
        }
    }
}
