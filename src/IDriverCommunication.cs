namespace AlmeLor
{
    /// <summary>
    /// Remote content mode.
    /// </summary>
    public enum RemoteMode
    {
        /// <summary>
        /// ICA is implemented by IcaDriverCommunication and the dummy; RDP is implemented by
        /// RdpDriverCommunication.
        /// </summary>
        ICA,    // Citrix
        RDP,    // Remote Desktop Protocol
    }

    /// <summary>
    /// Communication via certain channel.
    /// </summary>
    public interface IDriverCommunication
    {
        /// <summary>
        /// Implementations return false from ReadEventcode on failure; a successful read with no
        /// pending event yields type None.
        /// </summary>
        RemoteMode Mode { get; }
        uint ClientMajorVersion { get; }
        uint ClientMinorVersion { get; }

        /// <summary>
        /// Receive next device event on the virtual channel.
        /// </summary>
        /// <returns><c>true</c>, if event code was read, <c>false</c> otherwise.</returns>
        /// <param name="eventDescr">Event code.</param>
        bool ReadEventcode(out DeviceEvent eventDescr, bool verbose = false);
    }
}
