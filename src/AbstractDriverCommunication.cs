namespace AlmeLor
{
    /// <summary>
    /// Base class for Citrix API abstraction.
    /// </summary>
    public abstract class AbstractDriverCommunication
    {
        /// <summary>
        /// Writes rows of 16 bytes, each prefixed by its offset in hex; the last row holds the
        /// remainder and an empty array prints nothing.
        /// </summary>
        protected static void Hexdump(byte[] hex)
        {
            for (int row = 0; row < hex.Length; row += 16) {
                System.Console.Write($"{row:x4}: ");
                for (int i = row; i < (row + 16) && i < hex.Length; i++) {
                    System.Console.Write($"{hex[i]:x2} ");
                }
                System.Console.WriteLine();
            }
        }
    }
}
