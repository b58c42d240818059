/*
 * Shifts the first evaluated argument right by the second; arguments past two are ignored, and
 * fewer than two throw.
 */
using TelneVo.Library;
using System;
using System.Linq;

namespace TelneVo.Data
{
	public class InlineRsh : InlineFunction
	{
		private const string MyName = "_rsh";

		public static InlineFunction Function { get { return Find(MyName); } }

		public InlineRsh() : base(MyName) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 2) throw Library.Exceptions.New<ArgumentOutOfRangeException>();
			args = TranslateArgs(args.Take(2), callback, cbdata);

			var arg0 = args[0].ToString().ConvertSigned();
			var arg1 = args[1].ToString().ConvertSigned();
			// On an int the shift keeps the sign, so -8 shifted by 1 gives -4.
			return arg0 >> arg1;
		}
	}
}
