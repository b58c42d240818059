/*
 * General helpers used across the library: tagged trace logging, invariant-culture formatting with
 * upper- and lower-case string formats, paths relative to the program's folder, bit masks, enum
 * parsing, a colinearity test, a nearest-value search, null-tolerant event raising, reflection
 * access to public properties and delays. LogCenter builds each line with MyString, whose Format
 * runs every placeholder through the single shared Formatter instance. Several helpers hand back a
 * DisposableFlag whose first Dispose undoes what the call started, such as releasing a monitor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace TelneVo.Library
{
    /// <summary>
    /// Writes tagged log lines to the trace listeners.
    /// </summary>
    public static class LogCenter
    {
        public static void DebugLine(string tag, string message) => writeLine("DEBUG", tag, message);
        public static void InfoLine(string tag, string message) => writeLine("INFO", tag, message);
        public static void WarnLine(string tag, string message) => writeLine("WARN", tag, message);
        public static void ErrorLine(string tag, string message) => writeLine("ERROR", tag, message);
        /// <summary>
        /// A call with exactly two strings binds to the tag-and-message overload above, because C#
        /// prefers a match without params.
        /// </summary>
        public static void ErrorLine(string format, params object[] args) => writeLine("ERROR", null, MyString.Format(format, args));
        public static void VerboseLine(string tag, string format, params object[] args) => writeLine("VERBOSE", tag, MyString.Format(format, args));
        public static void VerboseLine(string tag, IEnumerable<string> lines) => writeLine("VERBOSE", tag, lines.JoinWithComma());
        /// <summary>
        /// A rule line with the tag in it, to mark a block of verbose lines.
        /// </summary>
        public static void VerboseHLine(string tag) => writeLine("VERBOSE", null, MyString.New("---------- ", tag, " ----------"));

        /// <summary>
        /// "WARN", "io" and "done" give "[WARN] io: done"; a null tag gives "[WARN] done".
        /// </summary>
        private static void writeLine(string level, string tag, string message)
            => Trace.WriteLine(tag == null ? MyString.New("[", level, "] ", message) : MyString.New("[", level, "] ", tag, ": ", message));
    }

    public static class MyString
    {
        /// <summary>
        /// string.Concat writes null parts as empty text.
        /// </summary>
        public static string New(params object[] parts) => string.Concat(parts);
        public static string New(IEnumerable<string> parts) => string.Concat(parts);

        /// <summary>
        /// string.Format in the invariant culture; without arguments the format comes back as it is.
        /// A string argument takes "U" for upper case and "L" for lower case, as in "{1:U}".
        /// </summary>
        public static string Format(string format, params object[] args)
            => args == null || args.Length == 0 ? format : string.Format(Formatter.Instance, format, args);

        /// <summary>
        /// string.Format asks GetFormat for an ICustomFormatter and then passes each placeholder's
        /// argument and format text to Format below.
        /// </summary>
        private sealed class Formatter : IFormatProvider, ICustomFormatter
        {
            public static readonly Formatter Instance = new Formatter();

            public object GetFormat(Type formatType) => formatType == typeof(ICustomFormatter) ? this : null;

            public string Format(string format, object arg, IFormatProvider formatProvider)
            {
                // A string with a format other than U or L, or with none, is left as it is.
                if (arg is string text)
                    return format == "U" ? text.ToUpperInvariant() : format == "L" ? text.ToLowerInvariant() : text;
                // Other arguments use their own format text in the invariant culture, so {0:F2} of
                // 1.5 gives 1.50 with a dot in any culture; nulls become empty text.
                if (arg is IFormattable formattable) return formattable.ToString(format, CultureInfo.InvariantCulture);
                return arg == null ? string.Empty : arg.ToString();
            }
        }
    }

    /// <summary>
    /// Relative paths are relative to the program's folder.
    /// </summary>
    public static class FileTool
    {
        /// <summary>
        /// Path.Combine starts over at any rooted part, so a later absolute part discards the ones
        /// before it.
        /// </summary>
        public static string CombilePath(params string[] parts) => Path.Combine(parts);

        /// <summary>
        /// An absolute path passes through Path.Combine unchanged, and GetFullPath resolves any
        /// ".." segments.
        /// </summary>
        public static string GetAbsolutePath(string path)
            => path.IsNotMeaningful() ? path : Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path));

        /// <summary>
        /// A path in the program's folder comes back relative; one outside it comes back absolute,
        /// or, with upwards, relative through "..".
        /// </summary>
        public static string GetRelativePath(string path, bool upwards)
        {
            if (path.IsNotMeaningful()) return path;
            // Exactly one trailing separator keeps the prefix test below from matching a sibling
            // folder such as "app2" when the base is "app".
            var baseDir = Path.GetFullPath(AppDomain.CurrentDomain.BaseDirectory).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            var fullPath = GetAbsolutePath(path);
            // With a base of C:\app\, "data\x.txt" becomes "C:\app\data\x.txt" and is returned as
            // "data\x.txt"; case is ignored.
            if (fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase)) return fullPath.Substring(baseDir.Length);
            if (!upwards) return fullPath;
            // Uri gives forward slashes and percent escapes such as %20, hence the unescape and
            // the slash swap; C:\other\f.txt gives ..\other\f.txt.
            var relative = new Uri(baseDir).MakeRelativeUri(new Uri(fullPath));
            return Uri.UnescapeDataString(relative.ToString()).Replace('/', Path.DirectorySeparatorChar);
        }
    }

    public static class BitTool
    {
        /// <summary>
        /// 4 bits give 0xF. C# uses only the low five bits of a 32-bit shift count, so 1u &lt;&lt;
        /// 32 equals 1u; that is why 32 or more bits are answered separately.
        /// </summary>
        public static uint UIntMaskOf(int bits) => bits >= 32 ? uint.MaxValue : bits <= 0 ? 0u : (1u << bits) - 1;
        /// <summary>
        /// The shift is done in long so 32 bits do not overflow; 8 bits give 127 and, below, -128
        /// and 256.
        /// </summary>
        public static int SignedMaxValueOf(int bits) => (int)((1L << (bits - 1)) - 1);
        public static int SignedMinValueOf(int bits) => (int)-(1L << (bits - 1));
        public static long NumberOfRepresentable(int bits) => 1L << bits;
    }

    public static class EnumTool
    {
        /// <summary>
        /// Names are matched without case.
        /// </summary>
        public static T Parse<T>(string text) where T : struct => (T)Enum.Parse(typeof(T), text.Trim(), true);
        /// <summary>
        /// The object's ToString is trimmed and its names are matched without case.
        /// </summary>
        public static bool TryParse<T>(object text, out T value) where T : struct => Enum.TryParse(text?.ToString().Trim(), true, out value);
    }

    public static class Mathematics
    {
        /// <summary>
        /// True when the three points lie on one line, within rounding.
        /// </summary>
        public static bool Colinear(double x1, double y1, double x2, double y2, double x3, double y3)
        {
            // Twice the signed area of the triangle; it is zero when the points line up, as for
            // (0,0), (1,1) and (2,2).
            double cross = (x2 - x1) * (y3 - y1) - (y2 - y1) * (x3 - x1);
            // The tolerance scales with the x and y spans from the first to the third point, and
            // double.Epsilon keeps it above zero when a span is zero, so an exactly zero cross
            // product still passes.
            double scale = Math.Max(Math.Abs((x3 - x1) * (y3 - y1)), double.Epsilon);
            return Math.Abs(cross) <= scale * 1e-9;
        }
    }

    public static class SearchTool
    {
        private const long ScanLimit = 1 << 16;

        /// <summary>
        /// The x in [min, max] whose f(x) is nearest target; null when f gives no number at all.
        /// Up to 65536 values are all tried; a wider range is taken as monotonic and halved.
        /// </summary>
        public static int? LookUpNearest(double target, int min, int max, Func<int, double?> f)
        {
            // Long arithmetic keeps the width from overflowing when min is int.MinValue and max is
            // int.MaxValue.
            if ((long)max - min >= ScanLimit)
            {
                long low = min, high = max;
                var first = valueOf(f, min);
                var last = valueOf(f, max);
                if (first.HasValue && last.HasValue)
                {
                    // The direction is judged only from the two end values.
                    bool rising = last.Value >= first.Value;
                    while (high - low > 1)
                    {
                        long middle = (low + high) / 2;
                        var y = valueOf(f, (int)middle);
                        // A missing value stops the halving, and the scan starts from the current
                        // low.
                        if (!y.HasValue) break;
                        // Keeps the target between low and high: for f(x) = x and target 100.5
                        // over [0, 1000000], the halving ends with low 100 and high 101.
                        if ((y.Value < target) == rising) low = middle; else high = middle;
                    }
                    min = (int)low;
                    max = (int)high;
                }
                // Caps the scan at 65536 values from min; when an end value is missing, no halving
                // is done and only the first 65536 values are tried.
                max = (int)Math.Min(max, min + ScanLimit - 1);
            }
            int? nearest = null;
            double distance = double.MaxValue;
            // A long counter keeps x++ from wrapping when max is int.MaxValue.
            for (long x = min; x <= max; x++)
            {
                var y = valueOf(f, (int)x);
                // Ties keep the earlier x, because an equal distance is skipped.
                if (!y.HasValue || (nearest.HasValue && Math.Abs(y.Value - target) >= distance)) continue;
                nearest = (int)x;
                distance = Math.Abs(y.Value - target);
            }
            return nearest;
        }

        private static double? valueOf(Func<int, double?> f, int x)
        {
            var y = f(x);
            // NaN is treated like a missing value.
            return y.HasValue && !double.IsNaN(y.Value) ? y : null;
        }
    }

    /// <summary>
    /// Null-safe raising of events: a handler list that is null is skipped.
    /// </summary>
    public static class ThreadTool
    {
        public static void SafeInvoke(this EventHandler handler, object sender = null, EventArgs e = null)
        {
            // A null e is replaced by EventArgs.Empty. The handler list is read once into the
            // parameter, so a later unsubscribe cannot turn it null between the check and the
            // call.
            if (handler != null) handler(sender, e ?? EventArgs.Empty);
        }

        public static void SafeInvoke<T>(this EventHandler<T> handler, object sender, T e)
        {
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        /// Holds the object's monitor until the flag is disposed.
        /// </summary>
        public static DisposableFlag OneTimeLock(this object target)
        {
            // Blocks until the monitor is free. The flag runs its handler once, so only the first
            // Dispose exits, and it must run on the thread that entered, or Monitor.Exit throws
            // SynchronizationLockException.
            Monitor.Enter(target);
            return new DisposableFlag(target, null, (_sender, _e) => Monitor.Exit(target));
        }
    }

    public static class TypeTool
    {
        /// <summary>
        /// value is left as it was when no readable property is found.
        /// </summary>
        public static bool ReadPublicProperty(object target, string name, ref object value)
        {
            var property = findProperty(target, name);
            if (property == null || !property.CanRead) return false;
            value = property.GetValue(target, null);
            return true;
        }

        public static bool WritePublicProperty(object target, string name, object value)
        {
            var property = findProperty(target, name);
            if (property == null || !property.CanWrite) return false;
            property.SetValue(target, value, null);
            return true;
        }

        /// <summary>
        /// Only public instance properties, inherited ones included, with the exact case-sensitive
        /// name; indexers are excluded.
        /// </summary>
        private static PropertyInfo findProperty(object target, string name)
            => target == null || name.IsNotMeaningful() ? null
            : target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(_p => _p.Name == name && _p.GetIndexParameters().Length == 0);
    }

    public static class Delay
    {
        public static void Milliseconds(int milliseconds) => Thread.Sleep(milliseconds);

        /// <summary>
        /// Busy-waits on a Stopwatch instead of sleeping, so the thread stays busy for the whole
        /// wait; zero or a negative count returns at once.
        /// </summary>
        public static void Microseconds(int microseconds)
        {
            var watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalMilliseconds * 1000 < microseconds) Thread.SpinWait(10);
        }
    }
}
