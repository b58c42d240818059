using System;
using System.Threading;

namespace TelneVo.Library
{
    /// <summary>
    /// Calls its handler once, on the first Dispose; Owner and Tag are for the handler.
    /// </summary>
    public class DisposableFlag : IDisposable
    {
        private EventHandler m_OnDisposed;

        public static DisposableFlag Empty => new DisposableFlag(null, null, null);

        public object Owner { get; private set; }
        public object Tag { get; private set; }

        public DisposableFlag(object owner, object tag, EventHandler onDisposed)
        {
            Owner = owner;
            Tag = tag;
            m_OnDisposed = onDisposed;
        }

        public void Dispose()
        {
            var onDisposed = Interlocked.Exchange(ref m_OnDisposed, null);
            if (onDisposed != null) onDisposed(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// A counted suspension: nested suspends need as many resumes, and only the first suspend
    /// and the last resume call the handlers (with the tap as sender).
    /// </summary>
    public class Tap
    {
        private readonly object m_Lock = new object();
        private readonly EventHandler m_OnSuspended;
        private int m_Count;

        public event EventHandler Resumed;

        public object Owner { get; private set; }
        public bool IsSuspended => m_Count > 0;

        public Tap() : this(null, null, null) { }

        public Tap(object owner, EventHandler onSuspended, EventHandler onResumed)
        {
            Owner = owner;
            m_OnSuspended = onSuspended;
            Resumed += onResumed;
        }

        public void Suspend()
        {
            lock (m_Lock) if (++m_Count != 1) return;
            m_OnSuspended.SafeInvoke(this);
        }

        /// <summary>
        /// A resume without a suspend does nothing.
        /// </summary>
        public void Resume()
        {
            lock (m_Lock)
            {
                if (m_Count == 0) return;
                if (--m_Count != 0) return;
            }
            Resumed.SafeInvoke(this);
        }

        /// <summary>
        /// Suspends until the flag is disposed; onDisposed runs after the resume.
        /// </summary>
        public DisposableFlag GetOneTimeFlag(EventHandler onDisposed = null)
        {
            Suspend();
            return new DisposableFlag(this, null, (_sender, _e) => { Resume(); onDisposed.SafeInvoke(_sender, _e); });
        }
    }

    /// <summary>
    /// BoolValue is true while more trues than falses were set; StatusChanged fires when it flips.
    /// </summary>
    public class BoolCounter
    {
        private readonly object m_Lock = new object();
        private int m_Count;

        public event EventHandler StatusChanged;

        public BoolCounter() : this(null, null) { }

        public BoolCounter(object owner, EventHandler statusChanged)
        {
            StatusChanged += statusChanged;
        }

        public bool BoolValue
        {
            get { return m_Count > 0; }
            set
            {
                lock (m_Lock)
                {
                    if (value) { if (++m_Count != 1) return; }
                    else if (m_Count == 0 || --m_Count != 0) return;
                }
                StatusChanged.SafeInvoke(this);
            }
        }

        public DisposableFlag GetOneTimeFlag()
        {
            BoolValue = true;
            return new DisposableFlag(this, null, (_sender, _e) => BoolValue = false);
        }
    }

    /// <summary>
    /// Something that stays busy while any holder of its one-time flag keeps it so.
    /// </summary>
    public interface IBusyFlagContainer
    {
        event EventHandler BusyChanged;

        bool Busy { get; }

        DisposableFlag GetBusyOneTimeFlag();
    }
}
