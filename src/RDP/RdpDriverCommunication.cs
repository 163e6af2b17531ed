/*
 * Reads device events over an RDP virtual channel opened through the Wtsapi32 functions. The
 * constructor opens the channel in the current session. Each ReadEventcode writes a one-byte
 * request and reads a five-byte reply for ParseContent. Dispose closes the handle, so calls run in
 * the order open, any number of reads, then dispose.
 */
namespace AlmeLor.RDP
{
    // RDP support
    using System;
    using System.Buffers.Binary;
    using System.Runtime.InteropServices;


    /// <summary>
    /// Communication via an RDP virtual channel.
    /// </summary>
    public class RdpDriverCommunication : AbstractDriverCommunication, IDriverCommunication, IDisposable
    {
        public RemoteMode Mode { get { return RemoteMode.RDP; } }
        /// <summary>
        /// The client version is fixed at 0.1 rather than queried from the client.
        /// </summary>
        public uint ClientMajorVersion { get { return 0; } }
        public uint ClientMinorVersion { get { return 1; } }

        private IntPtr vcHandle;
        

        /// <summary>
        /// IntPtr.Zero and -1 select the current server and the current session. On failure the
        /// handle stays zero, no exception is thrown, and the error code is printed only in verbose
        /// mode.
        /// </summary>
        public RdpDriverCommunication(bool verbose = false)
        {
            if ((vcHandle = WtsApi32.WTSVirtualChannelOpen(IntPtr.Zero, -1, "olyvc"))
                == IntPtr.Zero) {
                if (verbose) {
                    Console.WriteLine($"RDP Error: WTSVirtualChannelOpen() failed: {Marshal.GetLastWin32Error()}");
                }
            }
        }


        public bool ReadEventcode(out DeviceEvent eventDescr, bool verbose = false)
        {
            eventDescr = new DeviceEvent();
            // The request is a single zero byte, since its content is never set.
            byte[] request = new byte[1];
            int written = 0;
            if (!WtsApi32.WTSVirtualChannelWrite(vcHandle, request, request.Length, ref written)) {
                if (verbose) {
                	Console.WriteLine("RDP Error: Failed writing to virtual channel");
                }
                
                return false;
            }

            
            byte[] response = new byte[5];
            int read = 0;

            // Waits at most 100 ms for the reply. Bytes 05 12 00 0F 02 decode as little-endian
            // 0x0F001205, which is FuncA with value 5 on class 15, with two events queued.
            if (!WtsApi32.WTSVirtualChannelRead(vcHandle, 100, response, response.Length, ref read)) {
                if (verbose) {
                	Console.WriteLine("RDP Error: Failed reading from virtual channel");
                }

                return false;
            }

            if (verbose) {
                Hexdump(response);
            }

            // Bytes 0 to 3 hold the content word and byte 4 the queued count.
            return ParseContent(BinaryPrimitives.ReadUInt32LittleEndian(response), response[4], ref eventDescr);
        }


        /// <summary>
        /// Closes the virtual channel; reads after this fail.
        /// </summary>
        public void Dispose()
        {
            WtsApi32.WTSVirtualChannelClose(vcHandle);
            // Zeroing the field means the object no longer holds the closed handle.
            vcHandle = IntPtr.Zero;
        }


        // DllImport is used to import library of non .NET unmanaged code at run time.
        // The name of the class does not matter here. However, to be neat, class name should
        // match DLL imported.
        private class WtsApi32 {
            /// <summary>
            /// SetLastError lets Marshal.GetLastWin32Error in the constructor report why the open
            /// failed, and LPStr passes the channel name as an ANSI string.
            /// </summary>
            [DllImport("Wtsapi32.dll", EntryPoint = "WTSVirtualChannelOpen", SetLastError = true)]
            public static extern IntPtr WTSVirtualChannelOpen(
                            IntPtr server,
                            int sessionId,
                            [MarshalAs(UnmanagedType.LPStr)] string virtualName);

            [DllImport("Wtsapi32.dll", EntryPoint = "WTSVirtualChannelWrite", SetLastError = true)]
            public static extern Boolean WTSVirtualChannelWrite(
                            IntPtr channelHandle,
                            byte[] data,
                            int length, 
                            ref int bytesWritten);

            [DllImport("Wtsapi32.dll", EntryPoint = "WTSVirtualChannelRead", SetLastError = true)]
            public static extern Boolean WTSVirtualChannelRead(
                            IntPtr channelHandle, 
                            int TimeOut, // in ms
                            byte[] data,
                            int length, 
                            ref int bytesRead);

            /// <summary>
            /// Unlike the other imports, this one does not set SetLastError, so a close failure
            /// leaves no error code for GetLastWin32Error.
            /// </summary>
            [DllImport("Wtsapi32.dll", EntryPoint = "WTSVirtualChannelClose")]
            public static extern Boolean WTSVirtualChannelClose(IntPtr channelHandle);
        }
    }
}
