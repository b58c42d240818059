/*
 * Reads a value from the register or bit named by the first argument, and an optional second
 * argument chooses which form of the value is returned. The element is resolved by running the
 * _devobj function on the evaluated expression, and anything that is not an IRegisterOrBit is
 * rejected before the switch.
 */
using System;
using TelneVo.Library;
using TelneVo.User;

using static TelneVo.Library.Exceptions;

namespace TelneVo.Data
{
    /// <summary>
    /// Represents the _devval inline function.
    /// </summary>
    public class InlineDevVal : InlineFunction
    {
        const string MyName = "_devval";

        public static InlineFunction Function
            => Find(MyName);

        public InlineDevVal() : base(MyName) { }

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
            args = TranslateArgs(args.SafeTake(2), callback, cbdata);

            // Get expressions.
            var _expr   = args[0].ToString();
            // The selector is upper-cased, so "meaning" and "MEANING" reach the same case; with
            // only one argument it is empty and falls through to IntValue.
            var _type   = (args.Length > 1) ? args[1].ToString().ToUpperInvariant() : "";

            // Parse and validate the object.
            if (!(InlineDevObj.Function.Do(callback, cbdata, _expr) is ProgramData.DeviceElement _devObj)
                || !(_devObj is IRegisterOrBit _regOrBit)
                )
            {
                throw New<ArgumentException>("Register/Bit \"{0}\" is not found.", _expr);
            }

            switch (_type)
            {
                case "DECODED":
                    return _regOrBit.DecodedIntValue();

                // MEANING is valid only for a Bit; a register expression here throws an
                // ArgumentException.
                case "MEANING":
                    if (_regOrBit is ProgramData.Bit _bit)
                    {
                        return _bit.DecodedBitValueToHumanValueString(false);
                    }
                    else
                    {
                        throw New<ArgumentException>(_expr + " is not an expression of Bit.");
                    }

                case "INTVALUE":
                case "":
                    return _regOrBit.IntValue;

                // ENGMODE ignores the element's value and returns 1 or 0 from the current user
                // configuration, but the expression must still resolve to a register or bit.
                case "ENGMODE":
                    return UserConfigs.Current.ExecParams.EngMode ? 1 : 0;

                default:
                    throw New<ArgumentException>(_type + " is unknown type.");
            }
        }
    }
}
