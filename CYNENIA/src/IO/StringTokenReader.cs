/*
 * Collects bytes up to the first CR LF and returns them without it; a stream that ends first gives
 * null.
 */
using System;
using System.IO;

namespace CYNENIA.IO
{
    /// <summary>
    /// Reads a text line ending in CR LF as a <see cref="StringPacket"/>.
    /// </summary>
    public class StringTokenReader : IDataPacketReader
    {
        public DataPacket ReadFromStream(Stream inputStream)
        {
            MemoryStream line = new MemoryStream();
            int previous = -1;
            int value;
            while ((value = inputStream.ReadByte()) != -1)
            {
                if (previous == '\r' && value == '\n')
                {
                    return new StringPacket(line.ToArray());
                }
                // Writing each byte one step late keeps the CR out once LF follows: "AB\r\n"
                // yields "AB", while a CR followed by anything else stays in the line.
                if (previous != -1)
                {
                    line.WriteByte((Byte)previous);
                }
                previous = value;
            }
            return null;
        }
    }
}
