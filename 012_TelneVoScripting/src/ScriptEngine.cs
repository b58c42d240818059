/*
 * Hosts an IronPython engine with a single scope that every script runs in, and turns the engine's
 * standard and error output into events on this object. Python writes bytes into a WriterStream,
 * which decodes them and passes each string to an OutputStreamWriter, and that writer raises the
 * event the engine forwards. Reset must run before anything touches m_Scope; the constructor calls
 * it. Reset builds the scope, adds references, publishes a ScriptHost as "host" and runs the
 * initialization script. Execute runs source in that scope, turns sys.exit into SysExitException
 * and wraps any other failure in RuntimeException.
 */
using IronPython.Hosting;
using TelneVo.Library;
using Microsoft.Scripting.Hosting;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using _Res = TelneVo.Scripting.Properties.Resources;

namespace TelneVo.Scripting
{
    public class ScriptEngine
    {
        public static readonly string Help = _Res.HelpHtml;

        private Microsoft.Scripting.Hosting.ScriptEngine m_Engine;
        /// <summary>
        /// Replaced on every Reset, so variables defined by earlier scripts are dropped at that
        /// point.
        /// </summary>
        private ScriptScope m_Scope;

        /// <summary>
        /// Raised once per string that reaches OutputStreamWriter.Write(string), with this engine
        /// as sender.
        /// </summary>
        public event EventHandler<OutputEventArgs<string>> OutputStringWritten;
        public event EventHandler<OutputEventArgs<string>> OutputErrorStringWritten;

        /// <summary>
        /// ScriptHost reads this on each call and passes it to the message boxes it shows.
        /// </summary>
        public Form Form { get; set; }
        /// <summary>
        /// When false, Execute returns the SysExitException as its result instead of throwing it.
        /// </summary>
        public bool ThrowSysExitException { get; set; }

        public Dictionary<string, object> Variables
        {
            get
            {
                // Builds a new dictionary on each read, so it is a snapshot of the scope at that
                // moment.
                return m_Scope.GetVariableNames().ToDictionary(
                    _name => _name,
                    _name => m_Scope.GetVariable(_name)
                );
            }
        }

        public bool Debug
        {
            // Reads false when the scope has no DEBUG variable, which is the case after Reset
            // unless the initialization script sets it.
            get { return m_Scope.TryGetVariable("DEBUG", out bool value) ? value : false; }
            set { m_Scope.SetVariable("DEBUG", value); }
        }
        public ScriptEngine()
        {
            m_Engine = Python.CreateEngine();

            // The writer's own base stream only takes what base.Write buffers; the host gets the
            // text through the StringWritten event and does not read it from here.
            var outStream = new MemoryStream();
            var outWriter = new OutputStreamWriter(outStream);
            outWriter.StringWritten += onOutputStringWritten;
            // Python writes its output as bytes to the stream passed here; that stream hands them to
            // the writer, which raises StringWritten, so each string is handed to the host at once.
            m_Engine.Runtime.IO.SetOutput(new WriterStream(outWriter), outWriter);

            var outErrorStream = new MemoryStream();
            var outErrorWriter = new OutputStreamWriter(outErrorStream);
            outErrorWriter.StringWritten += onOutputErrorStringWritten;
            // Error output takes the same route as standard output but ends in
            // OutputErrorStringWritten.
            m_Engine.Runtime.IO.SetErrorOutput(new WriterStream(outErrorWriter), outErrorWriter);

            // Creates the first scope; without it m_Scope stays null and Variables, Debug and
            // Execute would fail.
            Reset();
        }
        public void Reset()
        {
            m_Scope = m_Engine.CreateScope();

            Python.ImportModule(m_Scope, "clr");

            m_Engine.Execute("import sys", m_Scope);
            m_Engine.Execute("import clr", m_Scope);

            // Loads most of the standard Python modules (IronPythonLibrary.dll)
            m_Engine.Execute("clr.AddReference(\"IronPython.Modules\")", m_Scope);

            // Add references to Assembly IronPython.SQLite and IronPython.Wpf to Python scripts
            m_Engine.Execute("clr.AddReference(\"IronPython.SQLite\")", m_Scope);
            m_Engine.Execute("clr.AddReference(\"IronPython.Wpf\")", m_Scope);

            // Add reference to AssemblyScripting and all its exposed classes (fields, methods, properties) to Python scripts
            m_Engine.Execute($"clr.AddReference(\"{typeof(ScriptHost).Assembly.GetName().Name}\")", m_Scope);

            // Set host global property to GUI instance, which offers some services, e.g. host.MessageBox(...) 
            m_Scope.SetVariable("host", new ScriptHost(this));
            // InitializePy imports host as a module: the runtime's globals serve it under that name.
            m_Engine.Runtime.Globals.SetVariable("host", m_Scope.GetVariable("host"));

            // Execute initialization script
            if (_Res.InitializePy.IsMeaningful())
                Execute(_Res.InitializePy, SourceCodeKind.Statements);
        }
        public void ShowBanner()
        {
            if (_Res.ShowBannerPy.IsMeaningful())
                Execute(_Res.ShowBannerPy, SourceCodeKind.Statements);
        }

        public object Execute(string sourceCode, SourceCodeKind sourceCodeKind)
        {
            // Both members of the local enum are mapped, so Unspecified is only the starting
            // value.
            var sourceKind = Microsoft.Scripting.SourceCodeKind.Unspecified;
            switch (sourceCodeKind)
            {
                case SourceCodeKind.Expression: sourceKind = Microsoft.Scripting.SourceCodeKind.Expression; break;
                case SourceCodeKind.Statements: sourceKind = Microsoft.Scripting.SourceCodeKind.Statements; break;
            }

            var script = m_Engine.CreateScriptSourceFromString(sourceCode, sourceKind);
            try
            {
                return script.Execute(m_Scope);
            }
            catch (Exception ex)
            {
                // A script calling sys.exit raises SystemExitException; it is converted so the
                // host can read the exit code.
                if (ex is IronPython.Runtime.Exceptions.SystemExitException)
                {
                    var sysExitEx = new SysExitException((IronPython.Runtime.Exceptions.SystemExitException)ex);
                    if (ThrowSysExitException)
                        throw sysExitEx;
                    else
                        return sysExitEx;
                }
                else
                {
                    // Every other failure is wrapped; the wrapper keeps the original's type name
                    // and Python stack frames.
                    throw new RuntimeException(ex);
                }
            }
        }

        /// <summary>
        /// Re-raises with the engine as sender, so subscribers never see the private writer.
        /// </summary>
        private void onOutputStringWritten(object sender, OutputEventArgs<string> e)
        { OutputStringWritten.SafeInvoke(this, e); }

        private void onOutputErrorStringWritten(object sender, OutputEventArgs<string> e)
        { OutputErrorStringWritten.SafeInvoke(this, e); }

        public class RuntimeException : Exception
        {
            public string Name { get; private set; }
            public StackFrame[] StackFrames { get; private set; }

            public struct StackFrame
            {
                public string FileName { get; private set; }
                public int FileLineNumber { get; private set; }
                public string MethodName { get; private set; }
                public System.Reflection.MethodBase Method { get; private set; }
                public string Description { get; private set; }

                /// <summary>
                /// Copies every value out of the dynamic frame when it is built, so the struct does
                /// not hold the frame itself.
                /// </summary>
                internal StackFrame(Microsoft.Scripting.Runtime.DynamicStackFrame stackFrame)
                {
                    this.FileName = stackFrame.GetFileName();
                    this.FileLineNumber = stackFrame.GetFileLineNumber();
                    this.MethodName = stackFrame.GetMethodName();
                    this.Method = stackFrame.GetMethod();
                    this.Description = stackFrame.ToString();
                }

                public override string ToString()
                {
                    return this.Description;
                }
            }

            /// <summary>
            /// A period is added only when the message lacks one: "name 'x' is not defined" becomes
            /// "name 'x' is not defined.", while "Bad." stays as it is. The inner exception is the
            /// original's InnerException, not the original exception.
            /// </summary>
            internal RuntimeException(Exception ex)
                : base(ex.Message + (ex.Message.EndsWith(".") ? "" : "."), ex.InnerException)
            {
                Name = ex.GetType().Name;
                // Frames come from PythonOps.GetDynamicStackFrames on the original exception and
                // are materialized into an array immediately.
                StackFrames = IronPython.Runtime.Operations.PythonOps
                                  .GetDynamicStackFrames(ex)
                                  .Select(
                                        _stackFrame => new StackFrame(_stackFrame)
                                  ).ToArray();
            }
        }

        public class SysExitException : RuntimeException
        {
            public int ExitCode { get; private set; }
            public object OtherCode { get; private set; }

            internal SysExitException(IronPython.Runtime.Exceptions.SystemExitException ex)
                : base(ex)
            {
                // ExitCode is the integer that GetExitCode returns; whatever it hands back through
                // otherCode is kept in OtherCode.
                ExitCode = ex.GetExitCode(out object otherCode);
                OtherCode = otherCode;
            }
        }

        public enum SourceCodeKind
        {
            Expression,
            Statements
        }

        public class OutputEventArgs<T> : EventArgs
        {
            public T Value { get; private set; }

            public OutputEventArgs(T value)
            {
                this.Value = value;
            }
        }

        /// <summary>
        /// WriterStream calls only Write(string), and that is the overload that raises
        /// StringWritten.
        /// </summary>
        private class OutputStreamWriter : StreamWriter
        {
            public event EventHandler<OutputEventArgs<string>> StringWritten;

            public OutputStreamWriter(Stream stream)
                : base(stream)
            { }

            public override void Write(string value)
            {
                base.Write(value);
                // Raised after the base write, carrying the same string that was written.
                StringWritten.SafeInvoke(this, new OutputEventArgs<string>(value));
            }
        }

        /// <summary>
        /// The stream that Python writes to: it decodes the bytes and writes them to the writer.
        /// </summary>
        private class WriterStream : MemoryStream
        {
            private readonly TextWriter m_Writer;

            public WriterStream(TextWriter writer)
            {
                m_Writer = writer;
            }

            /// <summary>
            /// Decodes each chunk with the writer's encoding, UTF-8 for a StreamWriter built on a
            /// bare stream, and forwards it; nothing is stored in this MemoryStream.
            /// </summary>
            public override void Write(byte[] buffer, int offset, int count)
            {
                m_Writer.Write(m_Writer.Encoding.GetString(buffer, offset, count));
            }
        }
    }
}
