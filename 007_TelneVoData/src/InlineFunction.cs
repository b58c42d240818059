/*
 * Evaluates inline expressions written as ({name(args)}) and expands $name words from a
 * dictionary. To evaluate, it looks up the named function among a fixed set of subclasses and runs
 * its Action on the parsed arguments. Translate, TranslateRecursive and CollectArgs all go through
 * tryParse, which strips the wrapper, gets a name and arguments from SyntaxTool, and resolves the
 * name with Find. Subclasses evaluate their own arguments through TranslateArgs, so nesting
 * recurses. Exceptions from any depth rise to Translate or Do, which record the message in a
 * shared static and return an "(error: …)" string instead of throwing.
 */
using TelneVo.Library;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelneVo.Data
{
	public abstract class InlineFunction
	{
		public delegate object CustomArgCallback(string arg, object cbdata);
		/// <summary>
		/// One instance of each function; Find searches this array by name, ignoring case, so a
		/// function is only reachable once it is listed here.
		/// </summary>
		private static readonly InlineFunction[] SupportedFunctions = new InlineFunction[]
		{
			new InlineLet(),
			new InlinePrintf(),
			new InlineValue(),
			new InlineIf(),
			new InlineLsh(),
			new InlineRsh(),
			new InlineMod(),
			new InlinePow(),
			new InlineGPIO(),
			new InlineDevObj(),
			new InlineDevVal(),
		};
		private const string SubstitutionWordBegin = "$";
		private static string s_InterpretErrMsg = null;
		/// <summary>
		/// Names of variables whose string values are being expanded on this thread, used to cut
		/// cyclic substitution; a ThreadStatic field starts null on every thread, so it is created
		/// on first use.
		/// </summary>
		[ThreadStatic]
		private static HashSet<string> s_ExpandingVariables;
		
		protected abstract object Action(CustomArgCallback customArgCallback, object customArgCallbackData, params object[] args);
		private string Name { get; set; }

		protected InlineFunction(string name)
		{
			Name = name;
		}

		public override int GetHashCode()
		{
			return Name.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			var function = obj as InlineFunction;
			if (function == null) return false;

			return GetHashCode() == function.GetHashCode();
		}

		/// <summary>
		/// Runs Action with the error message cleared first; an exception comes back as an "(error:
		/// msg)" string rather than propagating.
		/// </summary>
		public object Do(CustomArgCallback customArgCallback, object customArgCallbackData, params object[] args)
		{
			InterpretErrMsg = null;
			try
			{
				return Action(customArgCallback, customArgCallbackData, args);
			}
			catch (Exception ex)
			{
				InterpretErrMsg = ex.Message;
				return MyString.Format("(error: {0})", InterpretErrMsg);
			}
		}

		private static string InterpretErrMsg
		{
			get { return s_InterpretErrMsg; }
			// An empty or meaningless value clears the message; otherwise only the first message
			// since the last clear is kept.
			set
			{
				if (value.IsNotMeaningful())
				{
					s_InterpretErrMsg = null;
					return;
				}

				if (s_InterpretErrMsg.IsNotMeaningful())
				{
					s_InterpretErrMsg = value;
				}
			}
		}

		public static int? ConvertResultToInt32(object result)
		{
			if (result is int) { return (int)result; }

			int temp;
			if (result.ToString().TryConvertSigned(out temp)) { return temp; }

			return null;
		}

		public static double? ConvertResultToDouble(object result)
		{
			if (result is int) { return Convert.ToDouble((int)result); }
			if (result is decimal) { return Convert.ToDouble((decimal)result); }
			if (result is double) { return (double)result; }

			double temp;
			if (result.ToString().TryConvertSignedOrDouble(out temp)) { return temp; }

			return null;
		}

		public static void Substitute(ref string expr, IDictionary<string, object> substitutions)
		{
			if (substitutions.NullOrEmpty()) return;
			if (!expr.Contains(SubstitutionWordBegin)) return;

			substituteRecursive(ref expr, substitutions);
		}

		public static void SubstituteGEnvs(ref string expr)
		{
			Substitute(ref expr, ProgramData.Current.Header.EnvVars);
		}

		/// <summary>
		/// With checkInlineExpr, text not wrapped in "({" and "})" comes back unchanged and
		/// unevaluated.
		/// </summary>
		public static object Translate(string expr, bool checkInlineExpr = true, CustomArgCallback customArgCallback = null, object customArgCallbackData = null)
		{
			InterpretErrMsg = null;
			if (checkInlineExpr && !expr.BetweenStartAndEnd("({", "})")) return expr;

			try
			{
				return TranslateRecursive(expr, customArgCallback, customArgCallbackData);
			}
			catch (Exception ex)
			{
				InterpretErrMsg = ex.Message;
				return MyString.Format("(error: {0})", InterpretErrMsg);
			}
		}

		public static void ParseCustomArg(string expr, out string name, out NameableValue[] attrs)
		{
			// Example: "{dev:a=1:b=2}" gives the name "dev" and attributes parsed from "a=1" and
			// "b=2"; empty parts between colons are dropped.
			var trimmed = expr.TrimStartAndEnd("{", "}");
			var splits = trimmed.Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);
			name = splits[0];
			attrs = splits.Length > 1 ? NameableValue.Parse(splits.Skip(1)).ToArray() : new NameableValue[] { };
		}

		/// <summary>
		/// Walks breadth-first without running any function: plain text is yielded, a known
		/// function's arguments are queued and examined in turn, a wrapped unknown function is
		/// skipped, and non-string arguments are yielded as they are.
		/// </summary>
		public static IEnumerable<object> CollectArgs(string expr)
		{
			var queue = new Queue<object>(new string[] { expr });

			while (queue.Count > 0)
			{
				var thing = queue.Dequeue();

				if (thing is string)
				{
					var parsing = (string)thing;
					InlineFunction function;
					object[] args;

					if (!tryParse(ref parsing, out function, out args)) continue;

					if (function == null)
					{
						yield return parsing;
					}
					else
					{
						queue.EnqueueRange(args);
					}

					continue;
				}

				yield return thing;
			}
		}

		protected static InlineFunction Find(string name)
		{
			if (name.IsNotMeaningful()) return null;

			return SupportedFunctions.SingleOrDefault(_function => _function.Name.InsensitivelyEquals(name));
		}

		protected static object TranslateRecursive(string expr, CustomArgCallback customArgCallback, object customArgCallbackData)
		{
			InlineFunction function;
			object[] args;
			// A wrapped expression naming no supported function is rejected, while plain text goes
			// on.
			if (!tryParse(ref expr, out function, out args)) throw Exceptions.New<NotSupportedException>(expr);
			// Action is called directly, not through Do, so errors rise to the outermost Translate
			// or Do.
			if (function != null) return function.Action(customArgCallback, customArgCallbackData, args);

			// Text in braces, such as "{dev:a=1}", is resolved by the caller's callback; anything
			// else is returned as literal text.
			if (customArgCallback != null && expr.BetweenStartAndEnd("{", "}"))
			{
				return customArgCallback(expr, customArgCallbackData);
			}

			return expr;
		}

		protected static object[] TranslateArgs(IEnumerable<object> args, CustomArgCallback callback, object cbdata)
		{
			return args.Select(_arg => TranslateRecursive(_arg.ToString(), callback, cbdata)).ToArray();
		}

		private static bool tryParse(ref string expr, out InlineFunction function, out object[] args)
		{
			var ret = expr.BetweenStartAndEnd("({", "})");
			if (ret)
			{
				expr = expr.TrimStartAndEnd("({", "})").Trim();
			}

			string name;
			SyntaxTool.TryParseFunction(expr, out name, out args);

			function = Find(name);
			// An unknown name makes the text a literal: quotes are trimmed, args cleared, and
			// parsing counts as successful only if the text was not wrapped in "({" "})".
			if (function == null)
			{
				expr = expr.TrimDoubleQutoes().Trim();
				args = null;
				return !ret;
			}

			return true;
		}

		private static void substituteRecursive(ref string expr, IDictionary<string, object> substitutions)
		{
			expr = expr.EvaluatePurifiedWords(_word => evaluatePurifiedWord(_word, substitutions), true);
		}

		private static string evaluatePurifiedWord(string word, IDictionary<string, object> substitutions)
		{
			if (!word.StartsWith(SubstitutionWordBegin)) return word;

			var variable = word.Substring(SubstitutionWordBegin.Length);
			if (variable.IsNotMeaningful() || !substitutions.ContainsKey(variable)) return word;

			var sub = substitutions[variable];
			if (sub is string)
			{
				var temp = (string)sub;
				// A string value that holds "$" is expanded again; a variable already being
				// expanded is left as its word.
				if (temp.Contains(SubstitutionWordBegin))
				{
					if (s_ExpandingVariables == null) s_ExpandingVariables = new HashSet<string>();
					// Example: with a="$b" and b="$a", expanding $a enters b, which meets $a again
					// and leaves it as the word "$a".
					if (!s_ExpandingVariables.Add(variable)) return word;
					try
					{
						substituteRecursive(ref temp, substitutions);
					}
					finally
					{
						s_ExpandingVariables.Remove(variable);
					}
				}
				return temp;
			}
			return sub.ToString();
		}
	}
}
