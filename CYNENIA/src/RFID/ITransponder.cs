using System;

namespace CYNENIA.RFID
{
    /// <summary>
    /// An RFID transponder (tag) found by a reader.
    /// </summary>
    public interface ITransponder
    {
        Byte[] UniqueIdentifier { get; }

        void Deselect();
    }
}
