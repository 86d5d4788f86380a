/*
 * Recognises one PDF417 barcode record on a byte stream and wraps its bytes in a new
 * PDF417DataPacket. ReadFromStream checks for the "[)>" plus RS header, then copies that header
 * and every following byte up to and including EOT. It then requires a CR LF, which is consumed
 * but not kept. PDF417String returns the stored bytes as ASCII text.
 */
using System;

using System.IO;
using System.Text;

namespace CYNENIA.IO
{
    public class PDF417DataPacket : DataPacket, IDataPacketReader
    {
        public PDF417DataPacket(Byte[] data) : base(data)
        {
        }

        public DataPacket ReadFromStream(Stream inputStream)
        {
            if (inputStream == null)
            {
                throw new ArgumentNullException("inputStream");
            }

            try
            {
                // Read PDF417 Header -[)>RS

                int value = inputStream.ReadByte();
                // Any mismatch returns null. The stream is not rewound, so the bytes already read
                // stay consumed.
                if (value != '[')
                    return null;

                value = inputStream.ReadByte();
                if (value != ')')
                    return null;

                value = inputStream.ReadByte();
                if (value != '>')
                    return null;

                value = inputStream.ReadByte();
                if (value != (int)PDF417DataPacket.ASCIIControl.RS)
                    return null;

                // The header has already been consumed from the input, so it is written back here
                // to keep the packet starting with "[)>" plus RS.
                MemoryStream stream = new MemoryStream();
                stream.Write(new byte[] { (byte)'[', (byte)')', (byte)'>', (byte)PDF417DataPacket.ASCIIControl.RS }, 0, 4);

                // Read up to and including the EOT
                while (value != (int)PDF417DataPacket.ASCIIControl.EOT)
                {
                    // value starts at RS, so the loop always runs at least once. The EOT that ends
                    // it is written before the loop test sees it.
                    value = inputStream.ReadByte();
                    if (value == -1)
                        return null;

                    stream.WriteByte(Convert.ToByte(value));
                }


                // PDF417DataPacket should end with a newline '\r' '\n'
                value = inputStream.ReadByte();
                if (value != '\r')
                    return null;

                value = inputStream.ReadByte();
                if (value != '\n')
                    return null;

                return new PDF417DataPacket(stream.ToArray());
            }
            catch
            {
                // End of stream, a missing CR LF and any exception thrown by the stream all yield
                // null rather than an exception.
                return null;
            }

        }


        public string PDF417String => Encoding.ASCII.GetString(this.bData, 0, this.bData.Length);

        public enum ASCIIControl
        {
            NUL                     =   0,
            FS                      =   28,
            GS                      =   29,
            RS                      =   30,
            US                      =   31,
            EOT                     =   4,
        }
    }
}
