using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace TelneVo.Library
{
    public class SingleStringEventArgs : EventArgs
    {
        public string StringArg { get; private set; }
        public SingleStringEventArgs(string arg) { StringArg = arg; }
    }

    public class SingleInt32EventArgs : EventArgs
    {
        public int Int32Arg { get; private set; }
        public SingleInt32EventArgs(int arg) { Int32Arg = arg; }
    }

    /// <summary>
    /// A value that raises ValueChanged (sender: this) when set to a different value.
    /// </summary>
    public class Observable<T>
    {
        private T m_Value;

        public event EventHandler ValueChanged;

        public Observable(T value, EventHandler valueChanged = null)
        {
            m_Value = value;
            ValueChanged += valueChanged;
        }

        public T Value
        {
            get { return m_Value; }
            set
            {
                if (ValueEquals(m_Value, value)) return;
                m_Value = value;
                ValueChanged.SafeInvoke(this);
            }
        }

        protected virtual bool ValueEquals(T x, T y) => EqualityComparer<T>.Default.Equals(x, y);
    }

    public class ObservableString : Observable<string>
    {
        private readonly bool m_IgnoreCase;

        public ObservableString(bool ignoreCase, string value, EventHandler valueChanged)
            : base(value, valueChanged)
        {
            m_IgnoreCase = ignoreCase;
        }

        protected override bool ValueEquals(string x, string y)
            => string.Equals(x, y, m_IgnoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
    }

    /// <summary>
    /// Named values that raise PropertyChanged (sender: this container) when set. While
    /// PropertyChangedEventTap is suspended the changed names are kept and raised at resume as one
    /// event whose PropertyName joins them with commas. A change without a name (an empty entry)
    /// stands for every property.
    /// </summary>
    public class ObservableContainer : INotifyPropertyChanged
    {
        private readonly Dictionary<string, object> m_Values = new Dictionary<string, object>();
        private readonly List<string> m_PendingNames = new List<string>();
        private readonly bool m_NotifyOnChangeOnly;
        private readonly object m_Lock;

        public event PropertyChangedEventHandler PropertyChanged;

        public object Owner { get; private set; }
        public Tap PropertyChangedEventTap { get; private set; }
        public bool IsPropertyChangedPended { get { using (guard()) return m_PendingNames.Count > 0; } }

        /// <param name="notifyOnChangeOnly">When false, every set raises, even with the same value.</param>
        /// <param name="synchronized">When true, the values are guarded for use from several threads.</param>
        public ObservableContainer(object owner, PropertyChangedEventHandler propertyChanged, bool notifyOnChangeOnly, bool synchronized = true)
        {
            Owner = owner;
            PropertyChanged += propertyChanged;
            m_NotifyOnChangeOnly = notifyOnChangeOnly;
            m_Lock = synchronized ? new object() : null;
            PropertyChangedEventTap = new Tap(this, null, (_sender, _e) => raisePending());
        }

        private static string NameOf<T>(Expression<Func<T>> expr)
        {
            var body = expr.Body is UnaryExpression ? ((UnaryExpression)expr.Body).Operand : expr.Body;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>
        /// A name never set reads as default(T).
        /// </summary>
        public T GetObservable<T>(string name)
        {
            object value;
            using (guard()) if (!m_Values.TryGetValue(name, out value)) return default(T);
            return value is T ? (T)value : default(T);
        }

        public T GetObservable<T>(Expression<Func<T>> expr) => GetObservable<T>(NameOf(expr));

        public void SetObservable<T>(string name, T value)
        {
            bool changed;
            using (guard())
            {
                changed = !m_Values.TryGetValue(name, out object old) || !Equals(old, value);
                m_Values[name] = value;
            }
            if (changed || !m_NotifyOnChangeOnly) NotifyPropertyChanged(name);
        }

        public void SetObservable<T>(Expression<Func<T>> expr, T value) => SetObservable(NameOf(expr), value);

        /// <summary>
        /// Forgets the value, so it reads as default(T) again; nothing is raised.
        /// </summary>
        public void RemoveKey<T>(Expression<Func<T>> expr)
        {
            using (guard()) m_Values.Remove(NameOf(expr));
        }

        /// <summary>
        /// Raises a change of every property.
        /// </summary>
        public void NotifyPropertyChanged() => NotifyPropertyChanged(string.Empty);

        public void NotifyPropertyChanged<T>(Expression<Func<T>> expr) => NotifyPropertyChanged(NameOf(expr));

        public void NotifyPropertyChanged(string name)
        {
            using (guard())
            {
                if (!m_PendingNames.Contains(name ?? string.Empty)) m_PendingNames.Add(name ?? string.Empty);
                if (PropertyChangedEventTap.IsSuspended) return;
            }
            raisePending();
        }

        public void DiscardPendingPropertyChanged()
        {
            using (guard()) m_PendingNames.Clear();
        }

        /// <summary>
        /// True when the names hold an empty entry, the change of every property.
        /// </summary>
        public bool CheckNullPropertyChanged(IEnumerable<string> propertyNames)
            => propertyNames == null || propertyNames.Any(_name => _name.IsNotMeaningful());

        public bool CheckPropertyChanged<T>(IEnumerable<string> propertyNames, Expression<Func<T>> expr)
            => CheckNullPropertyChanged(propertyNames) || propertyNames.Contains(NameOf(expr));

        private IDisposable guard() => m_Lock == null ? null : m_Lock.OneTimeLock();

        private void raisePending()
        {
            string names;
            using (guard())
            {
                if (m_PendingNames.Count == 0) return;
                names = string.Join(",", m_PendingNames);
                m_PendingNames.Clear();
            }
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(names));
        }
    }

    public static class ObservableExtension
    {
        /// <summary>
        /// The names of a change raised by ObservableContainer; an empty entry means every one.
        /// </summary>
        public static string[] PropertyNames(this PropertyChangedEventArgs e)
            => (e.PropertyName ?? string.Empty).Split(',').Select(_name => _name.Trim()).ToArray();
    }
}
