/*
 * Event data carrying log lines as a string array; the single-string constructor wraps one line in
 * a one-element array.
 */
using System;

namespace TelneVo.Cmod
{
    public class LogUpdatedEventArgs : EventArgs
    {
        public string[] Log
        {
            get;
            private set;
        }

        public LogUpdatedEventArgs(string[] log)
        {
            this.Log = log;
        }

        public LogUpdatedEventArgs(string log) : this(new[] { log })
        {
        }
    }
}
