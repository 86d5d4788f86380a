using System;
using System.Text;

namespace CYNENIA.Util
{
    public static class Hex
    {
        /// <summary>
        /// Upper-case hex digits of the bytes, without separators.
        /// </summary>
        public static string HexString(Byte[] data)
        {
            StringBuilder text = new StringBuilder(data.Length * 2);
            foreach (Byte b in data)
            {
                text.Append(b.ToString("X2"));
            }
            return text.ToString();
        }
    }
}
