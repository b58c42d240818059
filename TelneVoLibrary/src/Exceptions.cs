using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace TelneVo.Library
{
    /// <summary>
    /// Builds exceptions with formatted messages, and the shared exceptions the parts throw.
    /// </summary>
    public static class Exceptions
    {
        public static Exception TBD => new NotImplementedException("To be determined.");
        public static Exception Unreachable => new InvalidOperationException("Unreachable code is reached.");
        public static Exception CMODNotConnException => new IOException("CMOD is not connected.");
        public static Exception CMODNotAvailException => new IOException("CMOD is not available.");

        public static T New<T>() where T : Exception => Activator.CreateInstance<T>();

        /// <summary>
        /// The message is formatted only when arguments are given; the (message, inner) constructor
        /// is preferred, so ArgumentNullException and the like take it as a message, not a name.
        /// </summary>
        public static T New<T>(string format, params object[] args) where T : Exception
        {
            var message = MyString.Format(format, args);
            var ctor = typeof(T).GetConstructor(new[] { typeof(string), typeof(Exception) });
            if (ctor != null) return (T)ctor.Invoke(new object[] { message, null });
            return (T)Activator.CreateInstance(typeof(T), message);
        }

        /// <summary>
        /// Several exceptions, their messages in the order they were raised; the first is the inner one.
        /// </summary>
        public class FIFOedException : Exception
        {
            public FIFOedException(IEnumerable<Exception> exceptions)
                : base(string.Join(Environment.NewLine, exceptions.Select(_e => _e.Message)), exceptions.FirstOrDefault())
            {
            }
        }
    }
}
