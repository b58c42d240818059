/*
 * Returns the remainder of two evaluated integer arguments, or 0 without evaluating anything when
 * fewer than two are given.
 */
using TelneVo.Library;
using System.Linq;

namespace TelneVo.Data
{
	public class InlineMod : InlineFunction
	{
		public const string NAME = "_mod";

		public static InlineFunction Function { get { return Find(NAME); } }

		public InlineMod() : base(NAME) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 2) return 0;

			args = args.Select(_arg => TranslateRecursive(_arg.ToString(), callback, cbdata)).ToArray();

			var dividend = args[0].ToString().ConvertSigned();
			var divisor = args[1].ToString().ConvertSigned();
			// The sign follows the dividend, so -7 and 3 give -1; a zero divisor throws
			// DivideByZeroException.
			return dividend % divisor;
		}
	}
}
