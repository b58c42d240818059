/*
 * Evaluates an arithmetic or logical expression with DataTable.Compute after evaluating its
 * arguments and filling any further ones into the first as a format.
 */
using TelneVo.Library;
using System;
using System.Data;
using System.Globalization;
using System.Linq;

namespace TelneVo.Data
{
	public class InlineLet : InlineFunction
	{
		private const string NAME = "_let";

		public static InlineFunction Function { get { return Find(NAME); } }

		public InlineLet() : base(NAME) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 1) throw Library.Exceptions.New<ArgumentOutOfRangeException>();
			args = TranslateArgs(args, callback, cbdata);

			var expr = args[0].ToString();
			var calc = args.Length < 2 ? expr : MyString.Format(expr, args.Skip(1).ToArray());

			using (var table = new DataTable()) 
			{
				// Invariant culture makes "." the decimal point in the expression whatever the
				// machine's locale.
				table.Locale = CultureInfo.InvariantCulture;
				return table.Compute(calc, null);
			}
		}
	}
}
