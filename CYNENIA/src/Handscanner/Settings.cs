/*
 * Reads and writes the handscanner's configuration through a Reader, one parameter per command.
 * Each ConfigurationParameter value is the command byte sent in group 0x01. A write is the same
 * command with options 0x80 and the new value as payload. IsStringParameter sorts parameters into
 * multi-byte ASCII strings and single bytes, and each Read/Write pair refuses the wrong kind
 * before anything is sent. The typed properties wrap these pairs, and three more commands reset or
 * store the whole parameter set on the device.
 */
using System;
using System.Text;

using CYNENIA.IO;

namespace CYNENIA.Handscanner
{
    public class Settings
    {
        protected Reader mReader;

        protected internal Settings(Reader reader)
        {
            mReader = reader;
        }

        /// <summary>
        /// Only the five prefix and termination parameters hold text. Every other value, including
        /// any cast from a number outside the enum, is handled as a single byte.
        /// </summary>
        public static bool IsStringParameter(ConfigurationParameter id)
        {
            switch (id)
            {
                case ConfigurationParameter.BarcodePrefix:
                case ConfigurationParameter.TerminationString:
                case ConfigurationParameter.TagItPrefix:
                case ConfigurationParameter.ISO15693Prefix:
                case ConfigurationParameter.InsidePrefix:
                    return true;

                default:
                    return false;
            }
        }

        public byte ReadValue(ConfigurationParameter id)
        {
            if (IsStringParameter(id))
            {
                throw new ArgumentException("Configuration Parameter has multiple byte");
            }

            CYNENIAPacket response = this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, (byte)id));

            // Only the first parameter byte of the response is used as the value.
            return response.Parameters[0];
        }

        public void WriteValue(ConfigurationParameter id, byte value)
        {
            if (IsStringParameter(id))
            {
                throw new ArgumentException("Configuration Parameter has multiple byte");
            }

            // The response is not inspected here; the method returns nothing on success.
            this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, (byte)id, 0x80, new Byte[] { value }));
        }

        public string ReadString(ConfigurationParameter id)
        {
            if (!IsStringParameter(id))
            {
                throw new ArgumentException("Configuration Parameter is a single byte");
            }

            CYNENIAPacket response = this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, (byte)id));
            // Decodes exactly ParametersLength bytes. The ASCII decoder turns any byte above 0x7F
            // into '?'.
            return Encoding.ASCII.GetString(response.Parameters, 0, response.ParametersLength);
        }

        public void WriteString(ConfigurationParameter id, string value)
        {
            if (!IsStringParameter(id))
            {
                throw new ArgumentException("Configuration Parameter is a single byte");
            }

            // The ASCII encoder sends non-ASCII characters as '?'. Length is not checked here;
            // only the TerminationString setter limits it.
            this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, (byte)id, 0x80, Encoding.ASCII.GetBytes(value)));
        }

        public void RevertToFactoryDefault()
        {
            this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, 0xBE));
        }

        public void RevertToUserDefault()
        {
            this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, 0xBD));
        }

        public void CommitToUserDefault()
        {
            this.mReader.ExecuteCommand(new CYNENIAPacket(0x01, 0xBF));
        }

        /// <summary>
        /// Each value is sent as the command byte, so changing one changes which setting on the
        /// device is addressed.
        /// </summary>
        public enum ConfigurationParameter
        {
            TriggerMode                     =   0xB0,
            ReadMode                        =   0xB1,
            SwitchOffDelay                  =   0xB2,
            BatchModeEnabled                =   0xB3,
            ScannerEnabled                  =   0xB4,
            ISO15693TranspondersEnabled     =   0xB5,
            TagITTranspondersEnabled        =   0xB6,
            InsideTranspondersEnabled       =   0xB7,
            VibrateEnabled                  =   0xB8,
            BuzzerEnabled                   =   0xB9,
            ScanOnTime                      =   0xBA,
            TerminationString               =   0xBB,
            ISO15693StartBlock              =   0xC0,
            ISO15693BlockCount              =   0xC1,
            TagItStartBlock                 =   0xC2,
            TagItBlockCount                 =   0xC3,
            InsideStartBlock                =   0xC4,
            InsideBlockCount                =   0xC5,
            BarcodePrefix                   =   0xC6,
            ISO15693Prefix                  =   0xC7,
            InsidePrefix                    =   0xC8,
            TagItPrefix                     =   0xC9
        }
        public enum ReadModeValue
        {
            Single                          =   0,
            Continuous                      =   1
        }
        public enum TriggerModeValue
        {
            Level                           =   0,
            Edge                            =   1
        }

        public Settings.ReadModeValue ReadMode
        {
            // The byte is cast without a range check, so a device value other than 0 or 1 gives an
            // unnamed ReadModeValue.
            get => (ReadModeValue)this.ReadValue(ConfigurationParameter.ReadMode);
            set => this.WriteValue(ConfigurationParameter.ReadMode, (byte)value);
        }

        public Settings.TriggerModeValue TriggerMode
        {
            get => (TriggerModeValue)this.ReadValue(ConfigurationParameter.TriggerMode);
            set => this.WriteValue(ConfigurationParameter.TriggerMode, (byte)value);
        }

        public string TerminationString
        {
            get => this.ReadString(ConfigurationParameter.TerminationString);
            set {
                // Text longer than eight characters is rejected before anything is sent. A null
                // value passes this check and is handed to WriteString unchanged.
                if (value != null && value.Length > 8)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                this.WriteString(ConfigurationParameter.TerminationString, value);
            }
           
        }

        public bool BatchMode
        {
            // Any nonzero byte reads as true; writes store 1 or 0.
            get => this.ReadValue(ConfigurationParameter.BatchModeEnabled) > 0;
            set => this.WriteValue(ConfigurationParameter.BatchModeEnabled, (byte)(value ? 1 : 0));
        }
    }
}
