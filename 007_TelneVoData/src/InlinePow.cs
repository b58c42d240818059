/*
 * Raises the first evaluated argument to the power of the second as a double, or returns 0d when
 * fewer than two arguments are given.
 */
using TelneVo.Library;
using System;
using System.Linq;

namespace TelneVo.Data
{
	public class InlinePow : InlineFunction
	{
		public const string NAME = "_pow";

		public static InlineFunction Function { get { return Find(NAME); } }

		public InlinePow() : base(NAME) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 2) return 0d;

			args = args.Select(_arg => TranslateRecursive(_arg.ToString(), callback, cbdata)).ToArray();

			var arg0 = args[0].ToString().ConvertSignedOrDouble();
			var arg1 = args[1].ToString().ConvertSignedOrDouble();
			// Example: arguments 2 and 10 give 1024.0.
			return Math.Pow(arg0, arg1);
		}
	}
}
