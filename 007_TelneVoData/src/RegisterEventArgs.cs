/*
 * Carries the register an event concerns, set once in the constructor.
 */
using System;

namespace TelneVo.Data
{
    public class RegisterEventArgs : EventArgs
    {
        public ProgramData.Register Register { get; private set; }

        public RegisterEventArgs(ProgramData.Register register)
        {
            Register = register;
        }
    }
}
