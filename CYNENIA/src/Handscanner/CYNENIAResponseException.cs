/*
 * Turns a failed reader response into an exception whose message comes from the response's first
 * parameter byte. The constructor builds that text through ErrorCodeString before the base class
 * stores the packet. Response hands the stored packet back as a CYNENIAPacket.
 */
using System;

using CYNENIA.IO;
using CYNENIA.RFID;

namespace CYNENIA.Handscanner
{
    public class CYNENIAResponseException : ResponseException
    {
        /// <summary>
        /// A null response gives an empty message instead of failing while the message is being
        /// built.
        /// </summary>
        public CYNENIAResponseException(CYNENIAPacket resp) : base(resp, (resp == null) ? "" : ErrorCodeString(resp.OptionFlags, resp.Parameters))
        {
        }

        public CYNENIAPacket Response => (CYNENIAPacket)this.mResponse;
        
        private static string ErrorCodeString(Byte code, Byte[] param)
        {
            var description = String.Empty;

            // Starts at 0xFF, so a missing or empty parameter array is reported as "Undefined
            // error".
            Byte result = Byte.MaxValue;
            if ((param != null) && (param.Length > 0))
            {
                result = param[0];
            }

            switch (result)
            {
                case 0: description = "Command Succeeded";
                    break;

                case 1: description = "Transponder Generated Error";
                    break;

                case 2: description = "Destination Not Recognised";
                    break;

                case 3: description = "Command Not Recognised";
                    break;

                case 4: description = "Invalid options";
                    break;

                case 5: description = "Invalid length";
                    break;

                case 6: description = "Invalid Checksum";
                    break;

                case 7: description = "No Transponder Present";
                    break;

                case 8: description = "Invalid Parameters";
                    break;

                case 9: description = "Write not verified"; 
                    break;

                case 0x20: description = "Write serial number failed";
                    break;

                // This relational pattern maps every code from 0xE0 through 0xEF inclusive to the
                // one bootloader text.
                case >= 0xE0 and <= 0xEF:
                    description = "Bootloader error";
                    break;

                case 0xFF:
                    description = "Undefined error";
                    break;

                // Codes not listed are shown as two hex digits; for example, 0x31 gives "Unknown
                // error code 31".
                default:
                    description = $"Unknown error code {result:X2}";
                    break;
            }

            return description;
        }
    }
}
