using System.IO;

namespace CYNENIA.IO
{
    /// <summary>
    /// Recognises one kind of packet at the start of a stream.
    /// </summary>
    public interface IDataPacketReader
    {
        /// <summary>
        /// Reads one packet; null when the bytes are not (or not yet completely) such a packet.
        /// </summary>
        DataPacket ReadFromStream(Stream inputStream);
    }
}
