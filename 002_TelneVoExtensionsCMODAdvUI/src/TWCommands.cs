/*
 * Wraps each SMBus and I2C transaction of the command module in an object that the UI can list,
 * describe and run. The abstract base holds the arguments the caller sets before running: address,
 * command bytes and their width and byte order, write buffer and read length. It turns them into a
 * display string and stores the bytes and message that come back. Each subclass fixes its key,
 * name, argument template and expected read length. Its Execute first calls the base Execute,
 * which clears the last output and stops when no module is connected, then calls the matching
 * AppData.CmodComm method and sets UserOutput or the read buffer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TelneVo.Library;
using TelneVo.Setup;

namespace TelneVo.Extensions.CMODAdvUI
{
    // general command
    abstract class TWGeneralCommand
    {
        /// <summary>
        /// Null until a successful read stores bytes through CopyRxData, and set back to null at
        /// the start of every Execute.
        /// </summary>
        private byte[] m_RdBuf;

        /// <summary>
        /// Short selector shown first in Text, such as "Q" or "4".
        /// </summary>
        public abstract string Key { get; }
        public abstract string Name { get; }
        // need to be expanded
        // must be separated by comma
        public abstract string Args { get; }
        public abstract string Output { get; }
        /// <summary>
        /// Fixed read size per command: 0 for writes, 1 for a byte, 2 for a word, and -1 where the
        /// read length comes from ExeArgRdLen instead.
        /// </summary>
        public abstract int RlenExpected { get; }

        // where the CMD sits in the argument list
        // e.g.,  addr,cmd,count,datax
        // address is always in the 1st of the list, counting from 0
        // cmd is always in the 2nd,
        // not all device supports cmd and
        // the total byte length (rlen) is vary device by device
        public bool ExeArgLittleEndian { get; set; }
        public int ExeArgCmdByteLen { get; set; } // total byte length of cmd
        public int ExeArgAddress { get; set; }
        /// <summary>
        /// Starts as the single byte 0xFF and is fitted to ExeArgCmdByteLen bytes by Command before
        /// it is sent or shown.
        /// </summary>
        public byte[] ExeArgCmdBuf { get; set; }
        public byte[] ExeArgWrBuf { get; set; }
        public int ExeArgRdLen { get; set; } // for cmd/datax
        /// <summary>
        /// Never returns null, so callers can read its Length even before any read has run.
        /// </summary>
        public byte[] RdBuf { get { return m_RdBuf == null ? new byte[0] : m_RdBuf; } }
        public string UserInput { get; set; }
        public string UserOutput { get; protected set; }
        /// <summary>
        /// Substitutes the current argument values into the Args template in order. The data8,
        /// data16 and data8... tokens read TxData, so the write buffer must be set before this is
        /// read for commands that use them.
        /// </summary>
        public string ExecutedString
        {
            get
            {
                // substitute arg
                var s = Args.SplitByComma(false).Select(SubstituteArg).JoinWithComma();
                // e.g., SMBusReadByte(0x00, 0xFF)
                return Name + s.EncloseWithParenthesises();
            }
        }

        /// <summary>
        /// Casts to byte. In the default unchecked context the starting value of -1 becomes 0xFF.
        /// </summary>
        protected byte Address { get { return (byte)ExeArgAddress; } }
        /// <summary>
        /// Sized to ExeArgCmdByteLen using ExeArgLittleEndian, so devices with wider commands get
        /// the byte count they expect.
        /// </summary>
        protected byte[] Command { get { return ExeArgCmdBuf.Resize(ExeArgCmdByteLen, ExeArgLittleEndian); } }
        protected uint RxLenExpected { get { return (uint)ExeArgRdLen; } }
        /// <summary>
        /// The count8 value for block writes, taken from the length of the write buffer.
        /// </summary>
        protected byte TxLen { get { return (byte)(TxData.Length); } }
        protected byte[] TxData { get { return ExeArgWrBuf; } }

        /// <summary>
        /// Both resets run so a new command starts with empty output and default arguments.
        /// </summary>
        protected TWGeneralCommand()
        {
            ResetOutput();
            ResetInput();
        }

        /// <summary>
        /// Builds the line used to list the command, for example "4 - SMBusReadByte(addr8,cmd)
        /// -&gt; data8" for the byte read. The arrow part is added only when Output passes
        /// IsMeaningful.
        /// </summary>
        public string Text
        {
            get
            {
                var builder = new StringBuilder();

                builder.Append(Key);
                builder.Append(" - ");
                builder.Append(Name); // e.g., SMBusQuick
                builder.Append(Args.EncloseWithParenthesises());
                if (Output.IsMeaningful())
                {
                    builder.Append(" -> ").Append(Output);
                }

                return builder.ToString();
            }
        }

        public override string ToString() { return Text; }

        /// <summary>
        /// Clears the previous output first, so a failed run never shows an earlier result.
        /// Subclasses go on to talk to the device only when this returns true.
        /// </summary>
        public virtual bool Execute()
        {
            ResetOutput();
            if (! AppData.IsCmodConnected)
            {
                UserOutput = "Failure: Command module not connected";
                return false;
            }

            return true;
        }

        /// <summary>
        /// A null source gives an empty buffer. A positive length fits the data to that many bytes,
        /// and zero or a negative length keeps every received byte. For example, a block read
        /// reporting 3 bytes keeps only 3. UserOutput is then set from the stored bytes.
        /// </summary>
        protected void CopyRxData(IEnumerable<byte> rxdata, int length)
        {
            if (rxdata == null)
            {
                m_RdBuf = new byte[0];
            }
            else
            {
                if (length > 0)
                {
                    m_RdBuf = rxdata.Resize(length);
                }
                else
                {
                    m_RdBuf = rxdata.ToArray();
                }
            }

            //output includes the possible leading-zero
            UserOutput = m_RdBuf.ByteArrayToString();
        }

        /// <summary>
        /// Called only from the constructor, so argument values persist across repeated Execute
        /// calls while output is cleared on each one.
        /// </summary>
        private void ResetInput()
        {
            ExeArgLittleEndian = false;
            ExeArgAddress = -1;
            ExeArgCmdBuf = new byte[] { 0xFF };
            ExeArgWrBuf = null;
            ExeArgRdLen = 0;
            UserInput = "";
        }
        private void ResetOutput()
        {
            m_RdBuf = null;
            UserOutput = "";
        }
        /// <summary>
        /// Maps one template token to the text of its current value. Any other token throws the
        /// ArgumentException built by Exceptions.New.
        /// </summary>
        private string SubstituteArg(string arg)
        {
            switch (arg)
            {
                case "addr8":
                    return Address.HexStringPrefixed0x();
                case "cmd": // byte array
                    return Command.ByteArrayToString();
                case "count8":
                    return TxLen.HexStringPrefixed0x();
                case "data8": // one byte value
                    // Only the first byte of the write buffer is shown.
                    return TxData[0].HexStringPrefixed0x();
                case "data16":
                    // Uses the same byte-order flag and conversion that the word-writing commands
                    // use when they send the value.
                    return TxData.ToUInt16(ExeArgLittleEndian).HexStringPrefixed0x();
                case "data8...": // byte array
                    return TxData.ByteArrayToString();
            }

            throw Exceptions.New<ArgumentException>();
        }
    }

    // SMBusQuick: Query About Device Presence
    class TWCmdSMBusQuick : TWGeneralCommand
    {
        public override string Key { get { return "Q"; } }
        public override string Name { get { return "SMBusQuick"; } }
        public override string Args { get { return "addr8"; } }
        public override string Output { get { return "device present?"; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusQuick() { }

        /// <summary>
        /// Sends only the address. Success means the module reported the device present.
        /// </summary>
        public override bool Execute()
        {
            if (! base.Execute()) return false;

            if (AppData.CmodComm.SMBusQuick(Address))
            {
                UserOutput = "Success: Device present";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusSendByte: Send Command
    class TWCmdSMBusSendByte : TWGeneralCommand
    {
        public override string Key { get { return "S"; } }
        public override string Name { get { return "SMBusSendByte"; } }
        public override string Args { get { return "addr8,cmd"; } }
        public override string Output { get { return null; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusSendByte() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            // Sends the whole fitted Command array with no data bytes.
            if (AppData.CmodComm.SMBusSendByte(Address, Command))
            {
                UserOutput = "Success: Device accepted";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }        
    }

    // SMBusReceiveByte: Receive Data
    class TWCmdSMBusReceiveByte : TWGeneralCommand
    {
        public override string Key { get { return "R"; } }
        public override string Name { get { return "SMBusReceiveByte"; } }
        public override string Args { get { return "addr8"; } }
        public override string Output { get { return "data8"; } }
        public override int RlenExpected { get { return 1; } }
        public TWCmdSMBusReceiveByte() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            byte rxdata;

            // The single received byte is wrapped in a one-byte array so UserOutput is formatted
            // like the other reads.
            if (AppData.CmodComm.SMBusReceiveByte(Address, out rxdata))
            {
                CopyRxData(new byte[] { rxdata }, 1);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusWriteByte: Write Data
    class TWCmdSMBusWriteByte : TWGeneralCommand
    {
        public override string Key { get { return "1"; } }
        public override string Name { get { return "SMBusWriteByte"; } }
        public override string Args { get { return "addr8,cmd,data8"; } }
        public override string Output { get { return null; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusWriteByte() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            // Only the first byte of the write buffer is sent, matching the data8 token shown in
            // ExecutedString.
            if (AppData.CmodComm.SMBusWriteByte(Address, Command, TxData[0]))
            {
                UserOutput = "Success: Device accepted";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusReadByte: Read Data
    class TWCmdSMBusReadByte : TWGeneralCommand
    {
        public override string Key { get { return "4"; } }
        public override string Name { get { return "SMBusReadByte"; } }
        public override string Args { get { return "addr8,cmd"; } }
        public override string Output { get { return "data8"; } }
        public override int RlenExpected { get { return 1; } }
        public TWCmdSMBusReadByte() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            byte rxdata;

            if (AppData.CmodComm.SMBusReadByte(Address, Command, out rxdata))
            {
                CopyRxData(new byte[] { rxdata }, 1);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusWriteWord: Write Word
    class TWCmdSMBusWriteWord : TWGeneralCommand
    {
        public override string Key { get { return "2"; } }
        public override string Name { get { return "SMBusWriteWord"; } }
        public override string Args { get { return "addr8,cmd,data16"; } }
        public override string Output { get { return null; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusWriteWord() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;
            
            // The write buffer is turned into a 16-bit value with ExeArgLittleEndian before it is
            // sent.
            if (AppData.CmodComm.SMBusWriteWord(Address, Command, TxData.ToUInt16(ExeArgLittleEndian)))
            {
                UserOutput = "Success: Device accepted";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusReadWord: Read Word
    class TWCmdSMBusReadWord : TWGeneralCommand
    {
        public override string Key { get { return "5"; } }
        public override string Name { get { return "SMBusReadWord"; } }
        public override string Args { get { return "addr8,cmd"; } }
        public override string Output { get { return "data16"; } }
        public override int RlenExpected { get { return 2; } }
        public TWCmdSMBusReadWord() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            ushort rxdata;

            // The received word is split with the flag fixed to true rather than
            // ExeArgLittleEndian, so the order of the shown bytes does not follow the input
            // setting.
            if (AppData.CmodComm.SMBusReadWord(Address, Command, out rxdata))
            {
                CopyRxData(rxdata.ToBytes(true), 2);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusAlertResponse: Alert Response
    class TWCmdSMBusAlertResponse : TWGeneralCommand
    {
        public override string Key { get { return "A"; } }
        public override string Name { get { return "SMBusAlertResponse"; } }
        public override string Args { get { return ""; } }
        public override string Output { get { return "addr8"; } }
        public override int RlenExpected { get { return 1; } }
        public TWCmdSMBusAlertResponse() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            byte rxdata;

            // Takes no address. The byte that comes back is an address, as Output names it.
            if (AppData.CmodComm.SMBusAlertResponse(out rxdata))
            {
                CopyRxData(new byte[] { rxdata }, 1);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusHostWrite: Host Notify
    class TWCmdSMBusHostWrite : TWGeneralCommand
    {
        public override string Key { get { return "H"; } }
        public override string Name { get { return "SMBusHostWrite"; } }
        public override string Args { get { return "addr8,data16"; } }
        public override string Output { get { return null; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusHostWrite() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            // Sends the address and a 16-bit value built from the write buffer, with no command
            // bytes.
            if (AppData.CmodComm.SMBusHostWrite(Address, TxData.ToUInt16(ExeArgLittleEndian)))
            {
                UserOutput = "Success: Host accepted";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusProcessCall: Process Call
    class TWCmdSMBusProcessCall : TWGeneralCommand
    {
        public override string Key { get { return "P"; } }
        public override string Name { get { return "SMBusProcessCall"; } }
        public override string Args { get { return "addr8,cmd,data16"; } }
        public override string Output { get { return "data16"; } }
        public override int RlenExpected { get { return 2; } }
        public TWCmdSMBusProcessCall() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            ushort rxdata;

            // Writes one word and reads one word back in a single call. The reply is split into
            // two bytes the same way as in the word read.
            if (AppData.CmodComm.SMBusProcessCall(Address, Command, TxData.ToUInt16(ExeArgLittleEndian), out rxdata))
            {
                CopyRxData(rxdata.ToBytes(true), 2);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusWriteBlock: Block Write
    class TWCmdSMBusWriteBlock : TWGeneralCommand
    {
        public override string Key { get { return "3"; } }
        public override string Name { get { return "SMBusWriteBlock"; } }
        public override string Args { get { return "addr8,cmd,count8,data8..."; } }
        public override string Output { get { return null; } }
        public override int RlenExpected { get { return 0; } }
        public TWCmdSMBusWriteBlock() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            // TxLen is passed as the count ahead of the full write buffer, so the count always
            // matches the data sent.
            if (AppData.CmodComm.SMBusWriteBlock(Address, Command, TxLen, TxData))
            {
                UserOutput = "Success: Device accepted";
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // SMBusReadBlock: Block Read
    class TWCmdSMBusReadBlock : TWGeneralCommand
    {
        public override string Key { get { return "6"; } }
        public override string Name { get { return "SMBusReadBlock"; } }
        public override string Args { get { return "addr8,cmd"; } }
        public override string Output { get { return "count8,data8..."; } }
        /// <summary>
        /// -1 marks a read whose size is not fixed. ExeArgRdLen is handed to the module as
        /// RxLenExpected.
        /// </summary>
        public override int RlenExpected { get { return -1; } }
        public TWCmdSMBusReadBlock() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            byte rxlen;
            byte[] rxdata;

            // The module returns the length the device reported, and CopyRxData uses it to trim
            // the buffer. If that length is 0, every returned byte is kept.
            if (AppData.CmodComm.SMBusReadBlock(Address, Command, out rxlen, out rxdata, RxLenExpected))
            {
                CopyRxData(rxdata, rxlen);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

    // I2CWriteAndReadBytes: Write and Read N Bytes
    class TWCmdI2CWriteAndReadBytes : TWGeneralCommand
    {
        public override string Key { get { return "9"; } }
        public override string Name { get { return "I2CWriteAndReadBytes"; } }
        public override string Args { get { return "addr8,data8..."; } }
        public override string Output { get { return "data8..."; } }
        public override int RlenExpected { get { return -1; } }
        public TWCmdI2CWriteAndReadBytes() { }

        public override bool Execute()
        {
            if (!base.Execute()) return false;

            byte[] rxdata;

            // The write buffer goes out first, then ExeArgRdLen bytes are requested in the same
            // call, which takes the module's write, read and stop path.
            if (AppData.CmodComm.I2CWriteReadStop(Address, TxData, (int)RxLenExpected, out rxdata))
            {
                // Trims to the requested read length. With ExeArgRdLen at its default of 0, all
                // returned bytes are kept.
                CopyRxData(rxdata, ExeArgRdLen);
                return true;
            }

            UserOutput = "Failure: Device may be absent";
            return false;
        }
    }

}
