/*
 * Reads a GPIO pin, named by the first argument, through the current Cmod connection and returns
 * its level as an int.
 */
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;
using static TelneVo.Library.Exceptions;

namespace TelneVo.Data
{
    /// <summary>
    /// Represents the _gpio inline function.
    /// </summary>
    public class InlineGPIO : InlineFunction
    {
        const string MyName = "_gpio";

        public static InlineFunction Function
            => Find(MyName);
 
        public InlineGPIO() : base(MyName) { }

        protected override object Action(
            CustomArgCallback callback,
            object cbdata,
            params object[] args
            )
        {
            if (args.Length < 1)
            {
                throw New<System.ArgumentOutOfRangeException>();
            }

            // With no current connection, or one that is not connected, -1 is returned before the
            // argument is evaluated, so an unknown pin name raises no error in that state.
            if (Cmod.CmodComm.Current == null || !Cmod.CmodComm.Current.IsConnected)
            {
                return -1;
            }

            // Evaluate the arguments.
            args = TranslateArgs(args.Take(1), callback, cbdata);

            // Get expressions.
            var _expr   = args[0].ToString();

            // Parse and validate the object.
            var _pin    = CmodComm.Current.GPIOGetInfo(_expr);
            // An unknown pin name throws a KeyNotFoundException while connected, unlike the
            // disconnected case, which returns -1.
            if (_pin == null)
            {
                throw New<KeyNotFoundException>("Could not find any GPIO by \"{0}\".", _expr);
            }

            return (int)_pin.Read(CmodComm.Current, true);
        }
    }
}
