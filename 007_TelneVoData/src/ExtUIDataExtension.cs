/*
 * Turns the text value of a leaf UI data item into program bits or registers, resolving names
 * against the owning site's default slave. An item with children gives an empty array, or null
 * from ValueToRegister. The single-value parsers use the Try forms and fall back to empty or null.
 * Only the pipe-separated bit list uses ParseBitExpression directly.
 */
using System.Linq;
using System.Collections.Generic;
using TelneVo.Library;

namespace TelneVo.Data
{
    public static class ExtUIDataExtension
    {
        public static ProgramData.Bit ValueToBit(this ExtUIDataItem item)
        {
            // SingleOrDefault gives null when no bit parsed, but throws when a pipe list produced
            // more than one bit.
            return item.ValueToBitGroup().SingleOrDefault();
        }

        public static ProgramData.Bit[] ValueToBitGroup(this ExtUIDataItem item)
        {
            if (item == null || item.HasChildren()) { return new ProgramData.Bit[0]; }

            if (!item.Value.Contains("|"))
            {
                ProgramData.Bit result;
                return ProgramData.TryParseBitExpression(item.Value, out result, item.Site.DefaultSlave) ? new ProgramData.Bit[] { result } : new ProgramData.Bit[0];
            }
            else
            {
                // For example "A | B" splits into two expressions, each trimmed and passed to
                // ParseBitExpression rather than the Try form used for a single value.
                return item.Value.Split('|').Select(_expr => ProgramData.ParseBitExpression(_expr.Trim(), item.Site.DefaultSlave)).ToArray();
            }
        }

        public static ProgramData.Register ValueToRegister(this ExtUIDataItem item)
        {
            if (item.HasChildren()) { return null; }

            ProgramData.Register result;
            return ProgramData.TryParseRegisterExpression(item.Value, out result, item.Site.DefaultSlave) ? result : null;
        }

        public static ProgramData.Register[] ValueToRegisters(this ExtUIDataItem item)
        {
            if (item == null || item.HasChildren()) { return new ProgramData.Register[0]; }

            ProgramData.Register[] registers;
            // A range expression fills the array; a failed parse gives an empty array, not null as
            // in ValueToRegister.
            return ProgramData.TryParseRegisterRangeExpression(item.Value, out registers, item.Site.DefaultSlave) ? registers : new ProgramData.Register[0];
        }

        /// <summary>
        /// Items that yield no bit are skipped, and results are produced lazily as the caller
        /// enumerates.
        /// </summary>
        public static IEnumerable<ProgramData.Bit> ValueToBit(this IEnumerable<ExtUIDataItem> items)
        {
            foreach (ExtUIDataItem item in items)
            {
                ProgramData.Bit parsedBit = item.ValueToBit();
                if (parsedBit != null) { yield return parsedBit; }
            }
        }
    }
}
