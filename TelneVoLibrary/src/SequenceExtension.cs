using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace TelneVo.Library
{
    public static class SequenceExtension
    {
        #region Emptiness and counting
        public static bool NullOrEmpty<T>(this IEnumerable<T> source) => source == null || !source.Any();
        public static bool NotEmpty<T>(this IEnumerable<T> source) => !source.NullOrEmpty();
        public static bool MoreThanOne<T>(this IEnumerable<T> source) => source != null && source.Skip(1).Any();
        public static int SafeCount<T>(this IEnumerable<T> source) => source == null ? 0 : source.Count();
        public static IEnumerable<T> SafeTake<T>(this IEnumerable<T> source, int count) => source == null ? Enumerable.Empty<T>() : source.Take(count);
        #endregion

        #region Iteration and shape
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var item in source) action(item);
        }
        public static IEnumerable<T> Flatten<T>(this IEnumerable<IEnumerable<T>> source) => source.SelectMany(_items => _items);
        /// <summary>
        /// Cut or padded with fill at the end to length items.
        /// </summary>
        public static IEnumerable<T> Resize<T>(this IEnumerable<T> source, int length, T fill = default(T))
            => source.Concat(Enumerable.Repeat(fill, length)).Take(length);
        /// <summary>
        /// Cut or padded with zeros to length bytes at the most significant end: the end of
        /// little-endian bytes, the start of big-endian ones.
        /// </summary>
        public static byte[] Resize(this IEnumerable<byte> bytes, int length, bool littleEndian = true)
        {
            var array = bytes.ToArray();
            if (littleEndian) return array.Resize<byte>(length).ToArray();
            return array.AsEnumerable().Reverse().Resize<byte>(length).Reverse().ToArray();
        }
        public static int ArithmeticOR(this IEnumerable<int> source) => source.Aggregate(0, (_x, _y) => _x | _y);
        #endregion

        #region Joining and strings
        public static string Join<T>(this IEnumerable<T> source, string separator) => string.Join(separator, source);
        public static string JoinWithComma<T>(this IEnumerable<T> source) => source.Join(", ");
        public static string JoinWithSpace<T>(this IEnumerable<T> source) => source.Join(" ");
        public static string JoinWithNewLine<T>(this IEnumerable<T> source) => source.Join(Environment.NewLine);
        public static string[] TrimEach(this IEnumerable<string> source) => source.Select(_s => _s.Trim()).ToArray();
        public static bool InsensitivelyContains(this IEnumerable<string> source, string text) => source.Any(_s => _s.InsensitivelyEquals(text));
        public static bool InsensitivelyNotContains(this IEnumerable<string> source, string text) => !source.InsensitivelyContains(text);
        public static IEnumerable<string> InsensitivelyExcept(this IEnumerable<string> source, params string[] others)
            => source.Except(others, StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// "0x" and the bytes in hex in their order, leading zeros kept: { 0x00, 0x12 } gives "0x0012".
        /// </summary>
        public static string ByteArrayToString(this IEnumerable<byte> bytes) => "0x" + string.Concat(bytes.Select(_b => _b.ToString("X2")));
        public static void AppendLineRange(this StringBuilder builder, IEnumerable<string> lines) => lines.ForEach(_line => builder.AppendLine(_line));
        /// <summary>
        /// count line breaks, only when something is already written.
        /// </summary>
        public static void AppendLineIfNotEmpty(this StringBuilder builder, int count)
        {
            if (builder.Length > 0) for (int i = 0; i < count; i++) builder.AppendLine();
        }
        public static string GetName(this Enum value) => Enum.GetName(value.GetType(), value);
        #endregion

        #region Pairs and groups
        public static Dictionary<TKey, TValue> ToDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source)
            => source.ToDictionary(_pair => _pair.Key, _pair => _pair.Value);
        public static IEnumerable<TValue> Values<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source) => source.Select(_pair => _pair.Value);
        /// <summary>
        /// The key of the first pair holding value; default when none does.
        /// </summary>
        public static TKey KeyOf<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> source, TValue value)
            => source.FirstOrDefault(_pair => Equals(_pair.Value, value)).Key;
        public static IEnumerable<TKey> Keys<TKey, T>(this IEnumerable<IGrouping<TKey, T>> groups) => groups.Select(_group => _group.Key);
        public static IEnumerable<T> Elements<TKey, T>(this IEnumerable<IGrouping<TKey, T>> groups, TKey key)
            => groups.Where(_group => Equals(_group.Key, key)).SelectMany(_group => _group);
        public static void EnqueueRange<T>(this Queue<T> queue, IEnumerable<T> items) => items.ForEach(queue.Enqueue);
        #endregion

        #region Exceptions
        /// <summary>
        /// One exception is thrown as it is, several together as a FIFOedException.
        /// </summary>
        public static void ThrowIfNotEmpty(this IEnumerable<Exception> exceptions)
        {
            var array = exceptions.ToArray();
            if (array.Length == 1) throw array[0];
            if (array.Length > 1) throw new Exceptions.FIFOedException(array);
        }
        #endregion

        #region Tables
        public static IEnumerable<string> ColumnNames(this DataTable table) => table.Columns.Cast<DataColumn>().Select(_column => _column.ColumnName);
        /// <summary>
        /// The key is asked for once per row, in row order, so it may depend on the rows before.
        /// </summary>
        public static IGrouping<TKey, DataRow>[] GroupRowsBy<TKey>(this IEnumerable<DataRow> rows, Func<DataRow, TKey> keySelector)
            => rows.GroupBy(keySelector).ToArray();
        public static IGrouping<TKey, DataRow>[] GroupRowsBy<TKey>(this DataTable table, Func<DataRow, TKey> keySelector)
            => table.Rows.Cast<DataRow>().GroupRowsBy(keySelector);
        /// <summary>
        /// Copies the rows of other into table from index on, column by column position.
        /// </summary>
        public static void MergeAt(this DataTable table, int index, DataTable other)
        {
            int columns = Math.Min(table.Columns.Count, other.Columns.Count);
            foreach (DataRow source in other.Rows)
            {
                var row = table.NewRow();
                for (int i = 0; i < columns; i++) row[i] = source[i];
                table.Rows.InsertAt(row, index++);
            }
        }
        public static IEnumerable<DataTable> FilterByNamePattern(this IEnumerable<DataTable> tables, string pattern, bool ignoreCase)
            => tables.Where(_table => _table.TableName.RegexMatchSuccess(pattern, ignoreCase));
        #endregion
    }
}
