using System;
using System.Text;

namespace CYNENIA.IO
{
    /// <summary>
    /// A text line sent by the reader (barcode or tag data), stored without its CR LF.
    /// </summary>
    public class StringPacket : DataPacket
    {
        public StringPacket(Byte[] data) : base(data)
        {
        }

        public string StringData => Encoding.ASCII.GetString(this.bData, 0, this.bData.Length);
    }
}
