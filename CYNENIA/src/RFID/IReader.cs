namespace CYNENIA.RFID
{
    /// <summary>
    /// An RFID reader.
    /// </summary>
    public interface IReader
    {
    }
}
