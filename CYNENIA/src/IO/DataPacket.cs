using System;

namespace CYNENIA.IO
{
    /// <summary>
    /// A packet of bytes received from or sent to the reader.
    /// </summary>
    public class DataPacket
    {
        protected Byte[] bData;

        public DataPacket(Byte[] data)
        {
            this.bData = data;
        }
    }
}
