using System;

namespace CYNENIA.RFID
{
    /// <summary>
    /// Thrown when a reader answers a command with an error, or not at all.
    /// </summary>
    public class ResponseException : Exception
    {
        protected object mResponse;

        public ResponseException(object response, string message) : base(message)
        {
            this.mResponse = response;
        }
    }
}
