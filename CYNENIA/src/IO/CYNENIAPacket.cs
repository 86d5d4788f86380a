using System;
using System.IO;

namespace CYNENIA.IO
{
    /// <summary>
    /// A command to, or reply from, the reader. On the wire:
    /// SOH, length (2 bytes, low first: 3 + parameters), destination, command, option flags,
    /// parameters, checksum (XOR of the bytes from the length to the last parameter).
    /// </summary>
    public class CYNENIAPacket : DataPacket
    {
        public const Byte SOH = 0x01;

        /// <summary>
        /// Command without parameters.
        /// </summary>
        public CYNENIAPacket(Byte destination, Byte command) : this(destination, command, 0x00, new Byte[0])
        {
        }

        /// <summary>
        /// Command with one parameter byte.
        /// </summary>
        public CYNENIAPacket(Byte destination, Byte command, Byte parameter) : this(destination, command, 0x00, new Byte[] { parameter })
        {
        }

        public CYNENIAPacket(Byte destination, Byte command, Byte options, Byte[] parameters) : base(Frame(destination, command, options, parameters))
        {
        }

        /// <summary>
        /// Packet from a complete frame, as read by <see cref="CYNENIATokenReader"/>.
        /// </summary>
        internal CYNENIAPacket(Byte[] frame) : base(frame)
        {
        }

        public Byte Destination => this.bData[3];

        public Byte Command => this.bData[4];

        public Byte OptionFlags => this.bData[5];

        public int ParametersLength => this.bData.Length - 7;

        public Byte[] Parameters
        {
            get
            {
                Byte[] parameters = new Byte[this.ParametersLength];
                Array.Copy(this.bData, 6, parameters, 0, parameters.Length);
                return parameters;
            }
        }

        /// <summary>
        /// Writes the frame to the stream and flushes it.
        /// </summary>
        public void WriteToAndSend(Stream outputStream)
        {
            outputStream.Write(this.bData, 0, this.bData.Length);
            outputStream.Flush();
        }

        internal static Byte Checksum(Byte[] frame)
        {
            Byte sum = 0;
            for (int i = 1; i < frame.Length - 1; i++)
            {
                sum ^= frame[i];
            }
            return sum;
        }

        private static Byte[] Frame(Byte destination, Byte command, Byte options, Byte[] parameters)
        {
            int length = 3 + parameters.Length;
            Byte[] frame = new Byte[length + 4];
            frame[0] = SOH;
            frame[1] = (Byte)length;
            frame[2] = (Byte)(length >> 8);
            frame[3] = destination;
            frame[4] = command;
            frame[5] = options;
            Array.Copy(parameters, 0, frame, 6, parameters.Length);
            frame[frame.Length - 1] = Checksum(frame);
            return frame;
        }
    }
}
