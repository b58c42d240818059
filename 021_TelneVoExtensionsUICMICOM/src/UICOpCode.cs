using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions.UIC_MICOM
{
    /// <summary>
    /// One opcode of the UIC mailbox, read from an OPCODE_&lt;n&gt; annexe entry of the UIC slave,
    /// one item a row:
    ///   OPCODE=0x41               the opcode; an entry without a number is not Supported
    ///   DISPLAY=Discover ID       its name on the page (default "OpCode 0x41")
    ///   SECRET=TRUE               shown in engineering mode only
    ///   REQ=[field,...]           a request argument group; one row per group
    ///   RESP=[field,...]          a response argument group; one row per group
    /// See UICOpCodeArgBitInfo for the field format. Argument byte 0 is the first data register
    /// after the opcode register.
    /// </summary>
    public class UICOpCode : IHideable
    {
        //-- Classes
        /// <summary>
        /// The fields of one REQ or RESP row.
        /// </summary>
        public class ArgGroup : IResetable, IHideable
        {
            //-- Properties
            public UICOpCode Parent { get; private set; }
            public IEnumerable<UICOpCodeArgBitInfo> BitInfos { get { return m_BitInfos; } }
            public bool Resetable { get { return m_BitInfos.Any(_bitInfo => _bitInfo.Resetable); } }
            public int? ResetValue { get { return null; } }
            public bool Secret { get { return m_BitInfos.All(_bitInfo => _bitInfo.Secret); } }

            //-- Pseudo Array Indexers
            public UICOpCodeArgBitInfo this[string name] { get { return m_BitInfos.NamedSingle(name); } }

            //-- Objects
            private UICOpCodeArgBitInfo[] m_BitInfos;

            //-- Constructors
            internal ArgGroup(UICOpCode parent, UIDataItem item, bool isReq)
            {
                Parent = parent;
                m_BitInfos = item.Children.Select(_field => new UICOpCodeArgBitInfo(_field, isReq)).ToArray();
            }
        }

        //-- Properties
        public bool Supported { get; private set; }
        public int OpCode { get; private set; }
        public string Display { get; private set; }
        public bool Secret { get; private set; }
        public IEnumerable<ArgGroup> Reqs { get; private set; }
        public IEnumerable<ArgGroup> Resps { get; private set; }
        /// <summary>
        /// Bytes up to the last byte any request (response) field covers.
        /// </summary>
        public int ReqBufferSize { get { return bufferSize(Reqs); } }
        public int RespBufferSize { get { return bufferSize(Resps); } }

        //-- Constructors
        public UICOpCode(List<UIDataItem> items)
        {
            var opCode = items.NamedSingle("OPCODE");
            Supported = opCode != null && opCode.NullableInt32Value != null;
            OpCode = Supported ? opCode.Int32Value : -1;
            Display = items.ValueOrDefaultOfNamedSingle("DISPLAY", "OpCode " + OpCode.HexStringPrefixed0x(8));
            Secret = items.ValueOrDefaultOfNamedSingle("SECRET").StringToBool();
            Reqs = items.Named("REQ").Select(_item => new ArgGroup(this, _item, true)).ToArray();
            Resps = items.Named("RESP").Select(_item => new ArgGroup(this, _item, false)).ToArray();
        }

        //-- Static Functions
        /// <summary>
        /// The field's value in the argument bytes: an int (its bits, unsigned), a string (ASCII up
        /// to the first 0), a float or a Half (the bits as IEEE 754). Missing bytes read as 0.
        /// </summary>
        public static object InterpretBitValFromArgVals(UICOpCodeArgBitInfo bitInfo, IEnumerable<int> argVals)
        {
            var bytes = argVals.Skip(bitInfo.ByteOffset).Take(bitInfo.ByteSpan).Select(_val => (byte)_val).Resize(bitInfo.ByteSpan, true);
            if (bitInfo.Type == typeof(string)) return Encoding.ASCII.GetString(bytes.TakeWhile(_b => _b != 0).ToArray());

            int bitVal = bitInfo.ExtractBitValue((int)bytes.Select((_b, _i) => (uint)_b << (8 * _i)).Aggregate(0u, (_x, _y) => _x | _y));
            if (bitInfo.Type == typeof(float)) return BitConverter.ToSingle(BitConverter.GetBytes(bitVal), 0);
            if (bitInfo.Type == typeof(Half)) return (Half)(ushort)bitVal;
            return bitVal;
        }

        /// <summary>
        /// The argument bytes with the int field set to val, lengthened to cover the field.
        /// </summary>
        public static IEnumerable<int> UpdateBitVal(UICOpCodeArgBitInfo bitInfo, object val, IEnumerable<int> argVals)
        {
            var args = argVals.ToArray().Resize(Math.Max(argVals.Count(), bitInfo.ByteOffset + bitInfo.ByteSpan), 0).ToArray();
            uint x = 0;
            for (int i = 0; i < bitInfo.ByteSpan; i++) x |= (uint)(args[bitInfo.ByteOffset + i] & 0xFF) << (8 * i);
            x = bitInfo.InsertBitValue((uint)Convert.ToInt32(val), x);
            for (int i = 0; i < bitInfo.ByteSpan; i++) args[bitInfo.ByteOffset + i] = (int)(x >> (8 * i)) & 0xFF;
            return args;
        }

        private static int bufferSize(IEnumerable<ArgGroup> groups)
        {
            return groups.SelectMany(_group => _group.BitInfos).Select(_bitInfo => _bitInfo.ByteOffset + _bitInfo.ByteSpan).DefaultIfEmpty(0).Max();
        }
    }
}
