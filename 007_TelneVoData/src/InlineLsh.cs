/*
 * Shifts the first evaluated argument left by the second; any further arguments are neither
 * evaluated nor used, and fewer than two throw.
 */
using TelneVo.Library;
using System;
using System.Linq;

namespace TelneVo.Data
{
	public class InlineLsh : InlineFunction
	{
		private const string MyName = "_lsh";

		public static InlineFunction Function { get { return Find(MyName); } }
		
		public InlineLsh() : base(MyName) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 2) throw Library.Exceptions.New<ArgumentOutOfRangeException>();
			args = TranslateArgs(args.Take(2), callback, cbdata);

			var arg0 = args[0].ToString().ConvertSigned();
			var arg1 = args[1].ToString().ConvertSigned();
			// The shift count is an int, so only its low 5 bits count: 1 shifted by 33 gives 2.
			return arg0 << arg1;
		}
	}
}
