/*
 * Converts the second evaluated argument to the numeric type named by the first, ignoring case;
 * the value is read as a signed integer first.
 */
using TelneVo.Library;
using System;

namespace TelneVo.Data
{
	public class InlineValue : InlineFunction
	{
		public const string MyName = "_value";

		public static InlineFunction Function => Find(MyName);

		public InlineValue() : base(MyName) { }
			
		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 2) throw Library.Exceptions.New<ArgumentOutOfRangeException>();
			args = TranslateArgs(args, callback, cbdata);

			var type = args[0].ToString().ToLowerInvariant();
			var value = args[1].ToString();

			switch (type)
			{
				// Each Convert call throws OverflowException when the integer does not fit, e.g.
				// "byte" with 300; through Do or Translate that becomes an error string.
				case "sbyte": return Convert.ToSByte(value.ConvertSigned());
				case "byte": return Convert.ToByte(value.ConvertSigned());
				case "int16": return Convert.ToInt16(value.ConvertSigned());
				case "uint16": return Convert.ToUInt16(value.ConvertSigned());
				case "int32": return Convert.ToInt32(value.ConvertSigned());
				case "uint32": return Convert.ToUInt32(value.ConvertSigned());
				case "int": return Convert.ToInt32(value.ConvertSigned());
				case "uint": return Convert.ToUInt32(value.ConvertSigned());
				case "float16":
				// Only the low 16 bits are kept, so 0x10002 becomes 2, and that unsigned number is
				// then converted to Half.
				case "half": return (Half)(ushort)(value.ConvertSigned() & 0xFFFF);
			}

			// Any type name not in the switch, such as "double", ends here.
			throw Exceptions.New<NotSupportedException>("\"{0}\" conversion is not supported", type);
		}
	}
}
