/*
 * Resolves one argument to a device element. The first argument is evaluated through
 * TranslateArgs, turned into a string and parsed as a slave/register/bit expression with no slave
 * given. A failed lookup is an error rather than a null result, and _devval reaches this function
 * through its Function property.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using static TelneVo.Library.Exceptions;

namespace TelneVo.Data
{
    /// <summary>
    /// Represents the _devobj inline function.
    /// </summary>
    public class InlineDevObj : InlineFunction
    {
        const string MyName = "_devobj";

        public static InlineFunction Function
            => Find(MyName);

        public InlineDevObj() : base(MyName) { }

        protected override object Action(
            CustomArgCallback callback,
            object cbdata,
            params object[] args
            )
        {
            if (args.Length < 1)
            {
                throw New<ArgumentOutOfRangeException>();
            }

            // Evaluate the arguments.
            args = TranslateArgs(args.Take(1), callback, cbdata);

            // Get expressions.
            var _expr   = args[0].ToString();

            // Parse and validate the object.
            ProgramData.TryParseSlaveRegisterBitExpression(_expr, out ProgramData.DeviceElement _devObj, null);
            // Only the out value is checked here; a null element becomes a KeyNotFoundException
            // that names the expression.
            if (_devObj == null)
            {
                throw New<KeyNotFoundException>("Device element \"{0}\" is not found.", _expr);
            }

            return _devObj;
        }
    }
}
