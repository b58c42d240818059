/*
 * Formats text: the first evaluated argument, after VerbatimToRegular, is the format and any
 * remaining ones fill it; no arguments give an empty string.
 */
using TelneVo.Library;
using System;
using System.Linq;

namespace TelneVo.Data
{
	public class InlinePrintf : InlineFunction
	{
		private const string NAME = "_printf";

		public static InlineFunction Function { get { return Find(NAME); } }

		public InlinePrintf() : base(NAME) { }

		protected override object Action(CustomArgCallback callback, object cbdata, params object[] args)
		{
			if (args.Length < 1) return "";

			args = TranslateArgs(args, callback, cbdata);

			var format = args[0].ToString().VerbatimToRegular();
			if (args.Length >= 2) return MyString.Format(format, args.Skip(1).ToArray());
			return format;
		}
	}
}
