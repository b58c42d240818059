using System;
using System.Linq;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions.UIC_MICOM
{
    /// <summary>
    /// One argument field of an opcode, written NAME=[byte,bits,options...]: byte is the argument
    /// byte the field starts at, bits its bit index ("31:0", "5:4", "3") in the little-endian value
    /// of the bytes from there (at most 32 bits; a STRING takes its length/8 bytes). Options:
    ///   TYPE=STRING|FLOAT|HALF    (default: integer)
    ///   SIGNED=TRUE               the top bit is a sign
    ///   RESET=value               the request's default value
    ///   DISPLAY=text              the name on the page (default: NAME)
    ///   SECRET=TRUE               shown in engineering mode only
    ///   OPTION=1                  the cell's opcode option (PDO1..PDO9 show their supply)
    ///   DESC=[value=text,...]     value descriptions, as in the register descriptions
    /// </summary>
    public class UICOpCodeArgBitInfo : IBitwiseOperable, IValueDescriptable, IResetable, IHideable, IOpcodeOption, INameable
    {
        //-- Properties
        public string Name { get; private set; }
        public string Display { get; private set; }
        public int ByteOffset { get; private set; }
        /// <summary>
        /// The bytes from ByteOffset that hold the field.
        /// </summary>
        public int ByteSpan { get { return (BitShift + BitLength).DivRoundUp(8); } }
        public Type Type { get; private set; }
        public bool IsReqBitInfo { get; private set; }
        public bool IsRespBitInfo { get { return !IsReqBitInfo; } }

        //-- Interface Implementation
        //-- IBitwiseOperable
        public bool HasSignBit { get; private set; }
        public int BitShift { get; private set; }
        public int BitLength { get; private set; }
        public string BitName { get { return Name; } }
        //-- IValueDescriptable
        public ValueDescriptor ValueDescriptor { get; private set; }
        //-- IResetable
        public bool Resetable { get { return ResetValue != null; } }
        public int? ResetValue { get; private set; }
        //-- IHideable
        public bool Secret { get; private set; }
        //-- IOpcodeOption
        public int OpcodeOption { get; private set; }

        //-- Constructors
        internal UICOpCodeArgBitInfo(UIDataItem field, bool isReq)
        {
            var position = field.Children.NoNamed().ToArray();
            int bitShift = 0, bitLength = 0;
            if (position.Length != 2 || !SyntaxTool.TryParseBitIndex(position[1].Value, ref bitShift, ref bitLength))
                throw Exceptions.New<FormatException>("UIC opcode field \"{0}\" is not NAME=[byte,bits,...].", field);

            Name = field.Name;
            Display = field.ValueOrDefaultOfChild("DISPLAY", Name);
            ByteOffset = position[0].Value.ConvertSigned();
            BitShift = bitShift;
            BitLength = bitLength;
            IsReqBitInfo = isReq;
            HasSignBit = field.ValueOrDefaultOfChild("SIGNED").StringToBool();
            ResetValue = field["RESET"] != null ? field["RESET"].Int32Value : (int?)null;
            Secret = field.ValueOrDefaultOfChild("SECRET").StringToBool();
            OpcodeOption = field.Int32ValueOrDefaultOfChild("OPTION", 0);
            ValueDescriptor = field.Children.CreateValueDescriptors().SingleOrDefault();
            switch ((field.ValueOrDefaultOfChild("TYPE") ?? "").ToUpperInvariant())
            {
                case "STRING": Type = typeof(string); break;
                case "FLOAT": Type = typeof(float); break;
                case "HALF": Type = typeof(Half); break;
                default: Type = typeof(int); break;
            }
        }
    }
}
