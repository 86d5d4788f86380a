/*
 * Parses one frame from the stream's start, returning null when a check fails or the bytes run
 * out, so a partial frame can be tried again once more bytes arrive.
 */
using System;
using System.IO;

namespace CYNENIA.IO
{
    /// <summary>
    /// Reads a <see cref="CYNENIAPacket"/> frame; a frame with a wrong checksum is not a packet.
    /// </summary>
    public class CYNENIATokenReader : IDataPacketReader
    {
        public DataPacket ReadFromStream(Stream inputStream)
        {
            if (inputStream.ReadByte() != CYNENIAPacket.SOH)
            {
                return null;
            }

            int low = inputStream.ReadByte();
            int high = inputStream.ReadByte();
            if (high == -1)
            {
                return null;
            }

            // The length counts destination, command, options and parameters, so anything below 3
            // cannot hold the header.
            int length = low | (high << 8);
            if (length < 3)
            {
                return null;
            }

            Byte[] frame = new Byte[length + 4];
            frame[0] = CYNENIAPacket.SOH;
            frame[1] = (Byte)low;
            frame[2] = (Byte)high;
            // Reads the counted bytes plus the checksum in one call; length 3 gives a 7-byte frame
            // with 4 bytes read here.
            if (inputStream.Read(frame, 3, length + 1) != length + 1)
            {
                return null;
            }

            if (CYNENIAPacket.Checksum(frame) != frame[frame.Length - 1])
            {
                return null;
            }

            return new CYNENIAPacket(frame);
        }
    }
}
