/*
 * Represents one ISO 15693 tag reached through a handscanner Reader, and reads and writes its
 * 4-byte blocks by sending CYNENIAPacket commands. A tag counts as selected while its reader field
 * is set. Deselect clears that field, and every block method throws NotSelectedException while it
 * is null. Reads go through ExecuteCommand and take the block data from the end of the response
 * parameters. WriteBlock uses Execute and checks the response flags itself. The int overloads
 * narrow the block number to a byte and call the byte versions.
 */
using System;

using CYNENIA.IO;
using CYNENIA.Util;

namespace CYNENIA.Handscanner
{
    public class ISO15693Transponder : RFID.ITransponder
    {
        protected Byte[] mUID;

        protected internal Reader reader;

        public ISO15693Transponder(Byte[] uniqueIdentifier)
        {
            this.mUID = uniqueIdentifier;
        }

        public Byte[] UniqueIdentifier => this.mUID;

        public bool IsSelected => this.reader != null;

        public void Deselect()
        {
            if (this.reader != null)
            {
                this.reader = null;
            }
            this.reader = null;
        }

        public Byte[] ReadBlock(Byte block)
        {
            Byte CommandOptions = 0x8A;

            if (this.reader == null)
            {
                throw new RFID.NotSelectedException();
            }

            Byte[] buffer;
            // Bit 0x40 of the options decides whether the reversed 8-byte UID goes before the
            // block number. In 0x8A that bit is clear, so the request is just the block byte.
            if ((CommandOptions & 0x40) > 0)
            {
                buffer = new Byte[9];
                Array.Copy(this.mUID, 0, buffer, 0, this.mUID.Length);
                Array.Reverse(buffer, 0, 8);
                buffer[8] = block;
            }
            else
            {
                buffer = new Byte[1];
                buffer[0] = block;
            }

            CYNENIAPacket response = this.reader.ExecuteCommand(new CYNENIAPacket(0x04, 0x20, CommandOptions, buffer));

            Byte[] returnBlock = new Byte[4];
            buffer = response.Parameters;
            // Only the last four response bytes are returned as the block, whatever comes before
            // them.
            Array.Copy(buffer, buffer.Length - 4, returnBlock, 0, 4);
            return returnBlock;
        }

        public Byte[] ReadBlocks(Byte block, int count)
        {
            if (count < 1)
            {
                throw new ArgumentOutOfRangeException("count");
            }

            Byte CommandOptions = 0x0A;

            if (this.reader == null)
            {
                throw new RFID.NotSelectedException();
            }

            Byte[] buffer;
            if ((CommandOptions & 0x40) > 0)
            {
                buffer = new Byte[10];
                Array.Copy(this.mUID, 0, buffer, 0, this.mUID.Length);
                Array.Reverse(buffer, 0, 8);
                buffer[8] = block;
                buffer[9] = (Byte)(count - 1);
            }
            else
            {
                buffer = new Byte[2];
                buffer[0] = block;
                // The device is sent the count minus one. For example, count 3 sends 2, and 3 × 4
                // = 12 bytes are taken from the end of the response.
                buffer[1] = (Byte)(count - 1);
            }

            CYNENIAPacket response = this.reader.ExecuteCommand(new CYNENIAPacket(0x04, 0x23, CommandOptions, buffer));

            Byte[] returnBlock = new Byte[count * this.BlockSize];
            Array.Copy(response.Parameters, (response.ParametersLength - returnBlock.Length), returnBlock, 0, returnBlock.Length);
            return returnBlock;
        }

        public Byte[] WriteBlock(Byte block, Byte[] data)
        {
            Byte CommandOptions = 0x8B;

            if (this.reader == null)
            {
                throw new RFID.NotSelectedException();
            }

            Byte[] buffer;
            if ((CommandOptions & 0x40) > 0)
            {
                buffer = new Byte[9 + 4];
                Array.Copy(this.mUID, 0, buffer, 0, this.mUID.Length);
                Array.Reverse(buffer, 0, 8);
            }
            else
            {
                buffer = new Byte[1 + 4];
            }
            // Data must hold at least four bytes, and only the first four are sent. In 0x8B bit
            // 0x40 is clear, so the request is 5 bytes: the block number, then the four data
            // bytes.
            Array.Copy(data, 0, buffer, (buffer.Length - 4), 4);
            buffer[buffer.Length - (4 + 1)] = block;

            CYNENIAPacket response = this.reader.Execute(new CYNENIAPacket(0x04, 0x21, CommandOptions, buffer));

            if (response == null)
            {
                throw new CYNENIAResponseException(null);
            }

            // Nonzero flags mean failure, with one exception: flags 0xFF with first parameter
            // 0x09, the write-not-verified code, are let through and treated as written.
            if (response.OptionFlags != 0x00)
            {
                if (!((response.OptionFlags == 0xFF) && (response.Parameters[0] == 0x09)))
                {
                    throw new CYNENIAResponseException(response);
                }
            }
            // Returns the caller's array, not data read back from the tag.
            return data;
        }

        public bool LockBlock(Byte block)
        {
            throw new NotSupportedException();
        }

        public override string ToString()
        {
            return $"ISO15693 {Hex.HexString(this.mUID)}";
        }

        public int Size => 2048;

        public Byte BlockSize => 4;

        /// <summary>
        /// Size is counted in bits: 2048 / 8 = 256 bytes, and 256 / 4 = 64 blocks.
        /// </summary>
        public Byte BlockCount => (Byte)(this.Size / 8 / this.BlockSize);

        public bool CanRead => true;

        public bool CanWrite => true;

        public string TransponderType => "ISO15693";

        public Byte[] ReadBlock(int block)
        {
            return ReadBlock((Byte)block);
        }

        public bool WriteBlock(int block, Byte[] data)
        {
            // The result is discarded. Failures arrive as exceptions, so reaching the return means
            // the write was accepted.
            _ = this.WriteBlock((Byte)block, data);
            return true;
        }
    }
}
