using System;

namespace CYNENIA.RFID
{
    /// <summary>
    /// Thrown when a transponder is used without being selected, or cannot be selected.
    /// </summary>
    public class NotSelectedException : Exception
    {
        public NotSelectedException()
        {
        }

        public NotSelectedException(string message) : base(message)
        {
        }

        public NotSelectedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
