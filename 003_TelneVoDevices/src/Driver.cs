/*
 * Defines the abstract driver base and its I2C specialization. Driver holds the name, attributes,
 * bus connection, byte-order converter and optional device address shared by concrete drivers, and
 * routes every read and write helper through IOControl. The base IOControl builds byte, word and
 * dword transfers from ReadBytes and WriteBytes, which call IOControl again with READ or WRITE, so
 * a subclass must handle those two commands before the other helpers work. Equality and hashing
 * come from a string made of bus, name and address.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Devices
{
    public abstract class Driver
    {
        protected abstract string BusString { get; }


        public abstract bool Exists();

        /// <summary>
        /// Bus, name and device address as eight hex digits, with 0 given to SafeCast as the
        /// fallback when no address is set; Equals and GetHashCode both depend on this string.
        /// </summary>
        protected virtual string IDString
        {
            get
            {
                return MyString.Format("{0},{1:U},0x{2:X8}", BusString, Name, DeviceAddress.SafeCast(0));
            }
        }

        /// <summary>
        /// Set from ADDR in the base constructor; subclass constructors may overwrite it
        /// afterwards, and it stays null if nothing supplies one.
        /// </summary>
        public int? DeviceAddress { get; protected set; }
        public string Name { get { return m_Name; } }
        public IEnumerable<KeyValuePair<string, string>> Attrs { get { return m_Attrs; } }
        public int CommandAddress { get; set; }

        public CmodComm CmodComm { get; private set; }
        public DeviceBitConverter DeviceBitConverter { get; private set; }
        private string m_Name;
        private PublicStringIndexedDictionaryType<string> m_Attrs =
           new PublicStringIndexedDictionaryType<string>();


        /// <summary>
        /// Attributes are copied into m_Attrs before ADDR is looked up, so the lookup sees them.
        /// isLittleEndian selects how ToDevBytes, ToWord and ToDword order multi-byte values.
        /// </summary>
        protected Driver(bool isLittleEndian, CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
        {
            m_Name = name;
            m_Attrs.SetValues(attrs);
            CmodComm = cmodcomm;
            DeviceBitConverter = DeviceBitConverter.Create(isLittleEndian);

            if (AttrsContainKey("ADDR"))
                DeviceAddress = GetAttr("ADDR").ConvertSigned();
        }



        protected Driver(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : this(false, cmodcomm, name, attrs)
        {
        }

        protected bool AttrsContainKey(string key)
        {
            return m_Attrs.ContainsKey(key);
        }

        protected string GetAttr(string key)
        {
            return m_Attrs[key];
        }

        /// <summary>
        /// BitConverter yields host-order bytes, which DeviceBitConverter then reorders, so WRITEW
        /// sends 2 bytes and WRITEDW 4 in device order.
        /// </summary>
        protected byte[] ToDevBytes(ushort word)
        {
            byte[] bytes = BitConverter.GetBytes(word);

            return DeviceBitConverter.HostToDevOrder(bytes).ToArray();
        }

        protected byte[] ToDevBytes(uint dword)
        {
            byte[] bytes = BitConverter.GetBytes(dword);

            return DeviceBitConverter.HostToDevOrder(bytes).ToArray();
        }

        /// <summary>
        /// Reverse of ToDevBytes: device bytes are reordered to host order before BitConverter
        /// reads from index 0, so devBytes needs at least 2 bytes here and 4 for ToDword.
        /// </summary>
        protected ushort ToWord(byte[] devBytes)
        {
            byte[] bytes = DeviceBitConverter.DevToHostOrder(devBytes).ToArray();

            return BitConverter.ToUInt16(bytes, 0);
        }

        protected uint ToDword(byte[] devBytes)
        {
            byte[] bytes = DeviceBitConverter.DevToHostOrder(devBytes).ToArray();

            return BitConverter.ToUInt32(bytes, 0);
        }


        public bool MatchName(string name)
        {
            return Name.InsensitivelyEquals(name);
        }

        public virtual byte[] ReadBytes(int length)
        {
            return (byte[])IOControl("READ", length);
        }

        public virtual void WriteBytes(byte[] data)
        {
            IOControl("WRITE", data);
        }

        public virtual byte ReadByte()
        {
            return (byte)IOControl("READB");
        }

        public virtual void WriteByte(byte data)
        {
            IOControl("WRITEB", data);
        }

        public virtual ushort ReadWord()
        {
            return (ushort)IOControl("READW");
        }

        public virtual void WriteWord(ushort data)
        {
            IOControl("WRITEW", data);
        }

        public virtual uint ReadDword()
        {
            return (uint)IOControl("READDW");
        }

        public virtual void WriteDword(uint data)
        {
            IOControl("WRITEDW", data);
        }

        /// <summary>
        /// Commands match case-insensitively through ToUpperInvariant. Write commands return the
        /// byte count handed to WriteBytes (1, 2 or 4). Arguments are unboxed with exact casts, so
        /// WRITEW needs a boxed ushort and WRITEDW a boxed uint; a boxed int throws
        /// InvalidCastException.
        /// </summary>
        public virtual object IOControl(string command, params object[] args)
        {
            switch (command.ToUpperInvariant())
            {
                case "READ":
                case "WRITE":
                    // READ and WRITE stop here because ReadBytes and WriteBytes loop back into
                    // IOControl; a subclass handling neither gets this exception from every
                    // transfer helper.
                    throw Exceptions.New<NotImplementedException>("Command \"{0}\" is not implemented for {1}.", command.ToUpperInvariant(), Name);
                case "READB":
                    return ReadBytes(1)[0];
                case "WRITEB":
                    WriteBytes(new byte[] { (byte)args[0] });
                    return 1;
                case "READW":
                    return ToWord(ReadBytes(2));
                case "WRITEW":
                    {
                        byte[] bytes = ToDevBytes((ushort)args[0]);
                        WriteBytes(bytes);
                        return bytes.Length;
                    }
                case "READDW":
                    return ToDword(ReadBytes(4));
                case "WRITEDW":
                    {
                        byte[] bytes = ToDevBytes((uint)args[0]);
                        WriteBytes(bytes);
                        return bytes.Length;
                    }
                default:
                    throw Exceptions.New<NotSupportedException>("{0} does not support command \"{1}\".", Name, command.ToUpperInvariant());
            }
        }



        /// <summary>
        /// A null driver throws IOException naming type and name; a name that is not meaningful is
        /// reported as "driver".
        /// </summary>
        public static void AssertLoaded(Driver me, string type, string name = null)
        {
            if (me == null)
            {
                if(name.IsNotMeaningful())
                    name = "driver";

                throw Exceptions.New<IOException>("{0} {1} is not loaded.", type, name);
            }
        }

        /// <summary>
        /// The loaded check runs first so me is non-null before its CmodComm is read; a missing or
        /// disconnected CmodComm throws CMODNotConnException.
        /// </summary>
        public static void AssertConnected(Driver me, string type, string name = null)
        {
            AssertLoaded(me, type, name);

            if (me.CmodComm == null || ! me.CmodComm.IsConnected)
            {
                throw Exceptions.CMODNotConnException;
            }


        }
        /// <summary>
        /// Only hash codes of the ID strings are compared, so separate instances with the same bus,
        /// name and address are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return obj is Driver && GetHashCode() == obj.GetHashCode();
        }
        public override int GetHashCode()
        {
            return IDString.GetHashCode();
        }


    }

    

    

    /// <summary>
    /// This constructor body runs after the base one has read ADDR, so I2CADDR wins when both
    /// attributes are given.
    /// </summary>
    public abstract class I2CDriver : Driver
    {
        protected override string BusString { get { return "I2C"; } }

        protected I2CDriver(bool isLittleEndian, CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : base(isLittleEndian, cmodcomm, name, attrs)
        {
            if (AttrsContainKey("I2CADDR"))
                DeviceAddress = GetAttr("I2CADDR").ConvertSigned();
        }



        protected I2CDriver(CmodComm cmodcomm, string name, IEnumerable<KeyValuePair<string, string>> attrs)
            : this(false, cmodcomm, name, attrs)
        {

        }

        /// <summary>
        /// Reading DeviceAddress.Value throws InvalidOperationException when no address was set.
        /// </summary>
        public override bool Exists()
        {
            return CmodComm.I2CExists(DeviceAddress.Value);
        }
    }




}
