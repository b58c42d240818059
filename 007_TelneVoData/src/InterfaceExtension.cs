/*
 * Extension methods over the data-model interfaces. Access-right helpers derive read-only,
 * write-only and clear-on-read or clear-on-write states from the Readable, Writeable and Clearable
 * flags, and filter sequences by them, by Resetable, and by attribute name, value or pattern.
 * Value-descriptor helpers tell whether ValueDescriptor is a formula or a list, and convert
 * between raw bit values and human values or strings, bounded by the field's BitMask. Overloads
 * that also require IBufferrable read the field's current IntValue and pass it to the
 * IBitwiseOperable helpers. FindHumanValueLimits works out a field's human value range from
 * clamps, formula linearity or exhaustive evaluation.
 */
using TelneVo.Library;
using System;
using System.Collections.Generic;

using System.Linq;

namespace TelneVo.Data
{
    public static class InterfaceExtension
    {
        public static bool ReadOnly(this IAccessRightCapable obj)
        {
            // An object that is both readable and writeable, or neither, is neither read-only nor
            // write-only.
            return obj.Readable && !obj.Writeable;
        }

        public static bool WriteOnly(this IAccessRightCapable obj)
        {
            return !obj.Readable && obj.Writeable;
        }

        public static bool ClearOnRead(this IAccessRightCapable obj)
        {
            // Clearable alone is not enough: a clearable object that is both readable and
            // writeable counts as neither clear-on-read nor clear-on-write.
            return obj.Clearable && obj.ReadOnly();
        }

        public static bool ClearOnWrite(this IAccessRightCapable obj)
        {
            return obj.Clearable && obj.WriteOnly();
        }

        public static IEnumerable<T> Readable<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            // All these filters are deferred LINQ queries, evaluated only when the result is
            // enumerated.
            return
                from _obj in objs
                where _obj.Readable
                select _obj;
        }

        public static IEnumerable<T> Writeable<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.Writeable
                select _obj;
        }

        public static IEnumerable<T> Clearable<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.Clearable
                select _obj;
        }

        public static IEnumerable<T> ReadOnly<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.ReadOnly()
                select _obj;
        }

        public static IEnumerable<T> WriteOnly<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.WriteOnly()
                select _obj;
        }

        public static IEnumerable<T> ClearOnRead<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.ClearOnRead()
                select _obj;
        }

        public static IEnumerable<T> ClearOnWrite<T>(this IEnumerable<T> objs)
            where T : IAccessRightCapable
        {
            return
                from _obj in objs
                where _obj.ClearOnWrite()
                select _obj;
        }

        public static IEnumerable<T> Resetable<T>(this IEnumerable<T> objs)
            where T : IResetable
        {
            return
                from _obj in objs
                where _obj.Resetable
                select _obj;
        }

        public static IEnumerable<T> AttrDefined<T>(this IEnumerable<T> source, string attr)
            where T : IAttributable
        {
            // Attrs is cast to RestrictedDictionaryType<string, string> to reach ContainsKey; an
            // Attrs of any other runtime type makes the cast throw InvalidCastException.
            return
                from _e in source
                where ((RestrictedDictionaryType<string, string>)_e.Attrs).ContainsKey(attr)
                select _e;
        }

        public static IEnumerable<T> AttrValue<T>(this IEnumerable<T> source, string attr, string value)
            where T : IAttributable
        {
            // AttrValue and AttrPattern first narrow the sequence to elements that define attr,
            // then test the value or the pattern.
            return
                from _e in source.AttrDefined(attr)
                where _e.Attrs.Contains(attr, value)
                select _e;
        }

        public static IEnumerable<T> AttrPattern<T>(this IEnumerable<T> source, string attr, string pattern)
            where T : IAttributable
        {
            return
                from _e in source.AttrDefined(attr)
                where _e.Attrs.MatchValuePattern(attr, pattern)
                select _e;
        }

        public static bool ValueDescriptionAvailable(this IValueDescriptable source)
        {
            // Null checks on both source and ValueDescriptor let every helper that calls this one
            // accept a null source or descriptor and report "not available".
            return source != null && source.ValueDescriptor != null && source.ValueDescriptor.IsAvailable;
        }

        public static bool ValueFormulaAvailable(this IValueDescriptable source)
        {
            // The kind of description is chosen by the descriptor's runtime type, FormulaType or
            // ListType.
            return source.ValueDescriptionAvailable() && source.ValueDescriptor is ValueDescriptor.FormulaType;
        }

        public static bool ValueListAvailable(this IValueDescriptable source)
        {
            return source.ValueDescriptionAvailable() && source.ValueDescriptor is ValueDescriptor.ListType;
        }

        public static string ValueFormulaUnit(this IValueDescriptable source)
        {
            // Returns null when there is no formula, so RemoveUnitString leaves its input
            // untouched.
            if (!source.ValueFormulaAvailable())
                return null;
            else
                return (source.ValueDescriptor as ValueDescriptor.FormulaType).Unit;
        }

        /// <summary>
        /// Returns null only when no formula is available; otherwise it returns the formula's
        /// Linear value.
        /// </summary>
        public static bool? ValueFormulaLinear(this IValueDescriptable source)
        {
            if (!source.ValueFormulaAvailable())
                return null;
            else
                return (source.ValueDescriptor as ValueDescriptor.FormulaType).Linear;
        }

        public static string RemoveUnitString(this IValueDescriptable source, string str)
        {
            var unitString = source.ValueFormulaUnit();

            // When there is no meaningful unit string, str is returned as it is.
            if (!unitString.IsMeaningful()) return str;
            else return str.ReplaceWithEmpty(unitString);
        }

        public static int MinBitValueDescriptable(this IValueDescriptable source, int limit)
        {
            // With no descriptor the minimum is 0. Otherwise MinValue goes through SafeCast with
            // limit as its fallback, then through LimitMin(limit).
            if (source.ValueDescriptor == null) return 0;
            else return (source.ValueDescriptor.MinValue.SafeCast(limit)).LimitMin(limit);
        }

        public static int MinBitValueDescriptable(this IValueDescriptable source)
        {
            // Uses 0 as the limit.
            return source.MinBitValueDescriptable(0);
        }

        public static int MaxBitValueDescriptable(this IValueDescriptable source, int limit)
        {
            // With no descriptor the limit itself is the maximum. The generic overload passes
            // BitMask here, so a 4-bit field gives a range of 0 to 15.
            if (source.ValueDescriptor == null) return limit;
            else return (source.ValueDescriptor.MaxValue.SafeCast(limit)).LimitMax(limit);
        }

        public static double? BitValueToHumanValue(
            this IValueDescriptable source, int decodedBitValue)
        {
            if (!source.ValueDescriptionAvailable()) return null;
            else return source.ValueDescriptor.BitValueToHumanValue(decodedBitValue);
        }

        public static string BitValueToHumanValueString(
            this IValueDescriptable source, int decodedBitValue, bool appendUnitString = true)
        {
            // List descriptors use the descriptor's own string conversion. Only formula
            // descriptors take appendUnitString, so the flag has no effect for lists.
            if (!source.ValueDescriptionAvailable()) return null;
            else
                if (!source.ValueFormulaAvailable())
                    return source.ValueDescriptor.BitValueToHumanValueString(decodedBitValue);
                else
                    return (source.ValueDescriptor as ValueDescriptor.FormulaType)
                        .BitValueToHumanValueString(decodedBitValue, appendUnitString);
        }

        public static IEnumerable<string> BitValuesToHumanValueStrings
            (this IValueDescriptable source, IEnumerable<int> decodedBitValues,
                bool appendUnitString = true)
        {
            return from _decodedBitValue in decodedBitValues
                   select source.BitValueToHumanValueString(_decodedBitValue, appendUnitString);
        }

        /// <summary>
        /// Arithmetic interpretation of the masked bit value.
        /// Interpretation modes based on specific implementation.
        /// </summary>
        public static int SignedIntValue<T>(this T bit)
            where T : IBitwiseOperable, IBufferrable
        {
            // The generic overloads read the buffered IntValue and hand it to the matching
            // IBitwiseOperable overload. The explicit class qualification names that two-argument
            // overload directly.
            return IBitwiseOperableExtension.SignedIntValue(bit, bit.IntValue);
        }

        public static int UnsignedIntValue<T>(this T bit)
            where T : IBitwiseOperable, IBufferrable
        {
            return IBitwiseOperableExtension.UnsignedIntValue(bit, bit.IntValue);
        }
                
        /// <summary>
        /// Agnostic interpretation of the masked bit value based on the sign bit.
        /// Interpretation modes based on specific implementation.
        /// </summary>
        public static int DecodedIntValue<T>(this T bit)
            where T : IBitwiseOperable, IBufferrable
        {
            return IBitwiseOperableExtension.DecodedIntValue(bit, bit.IntValue);
        }

        public static int AggregateBitValue<T>(this IEnumerable<T> bits)
            where T : IBitwiseOperable, IBufferrable
        {
            int result = 0;
            foreach (var bit in bits)
            {
                // Each field's current value is shifted to its position and ORed in. For example,
                // a field at shift 0 holding 3 and one at shift 4 holding 2 give 0x23. An empty
                // sequence gives 0.
                result |= bit.Shift(bit.IntValue);
            }
            return result;
        }

        public static string GetBitValueString<T>(this T bit, string format)
            where T : IBitwiseOperable, IBufferrable
        {
            return IBitwiseOperableExtension.GetBitValueString(bit, bit.IntValue, format);
        }

        public static string GetBitValueBinString<T>(this T bit)
            where T : IBitwiseOperable, IBufferrable
        {
            return IBitwiseOperableExtension.GetBitValueBinString(bit, bit.IntValue);
        }

        public static string GetBitValueHexString<T>(this T bit)
            where T : IBitwiseOperable, IBufferrable
        {
            return IBitwiseOperableExtension.GetBitValueHexString(bit, bit.IntValue);
        }

        public static int MaxBitValueDescriptable<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            // BitMask is the upper limit, so a descriptor MaxValue above the field's raw range is
            // limited to it.
            return bit.MaxBitValueDescriptable(bit.BitMask());
        }

        public static double MinBitValueToHumanValue<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            // Double.MinValue is the fallback given to SafeCast for the human value; the max
            // counterpart uses Double.MaxValue.
            return bit.BitValueToHumanValue(bit.MinBitValueDescriptable()).SafeCast(Double.MinValue);
        }

        public static double MaxBitValueToHumanValue<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            return bit.BitValueToHumanValue(bit.MaxBitValueDescriptable()).SafeCast(Double.MaxValue);
        }

        public static IEnumerable<int> DescriptableBitValues<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            var min = bit.MinBitValueDescriptable();
            var max = bit.MaxBitValueDescriptable();
            // The count is max - min + 1; for example, 0 to 15 gives 16 values. If max is less
            // than min - 1 the count is negative, and Enumerable.Range throws
            // ArgumentOutOfRangeException.
            return Enumerable.Range(min, max - min + 1);
        }

        /// <summary>
        /// This returns an array of at most 2 double values:
        /// [0], [0, 1] or [1], or null when no value formula is available.
        /// If not clamped by ValueDescriptor.Min/MaxClamp,
        /// assume that at least one side is NOT clamped (infinite).
        /// </summary>
        public static double[] FindHumanValueLimits<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            if (!bit.ValueDescriptionAvailable()) return null;
            // When both clamps are set they are the answer, whatever kind of descriptor it is, and
            // no formula is evaluated.
            if (bit.ValueDescriptor.MinClamp.HasValue && bit.ValueDescriptor.MaxClamp.HasValue)
            {
                return new double[] { (double)(bit.ValueDescriptor.MinClamp), (double)(bit.ValueDescriptor.MaxClamp) };
            }
            // From here on a formula is needed; a list descriptor without both clamps gives null.
            if (!bit.ValueFormulaAvailable()) return null;

            bool linearConstraint = false;
            int? finiteMinBitValue = null, finiteMaxBitValue = null;
            double? finiteMinHumanValue = null, finiteMaxHumanValue = null;
            // At most one clamp can be set here. Its human value is converted to a bit value and
            // decoded so that it can be compared with the decoded field range.
            if (bit.ValueDescriptor.MinClamp != null)
            {
                finiteMinHumanValue = (double)(bit.ValueDescriptor.MinClamp);
                finiteMinBitValue = bit.DecodedIntValue(bit.HumanValueToBitValue(finiteMinHumanValue.Value).Value);
            }
            else if (bit.ValueDescriptor.MaxClamp != null)
            {
                finiteMaxHumanValue = (double)(bit.ValueDescriptor.MaxClamp);
                finiteMaxBitValue = bit.DecodedIntValue(bit.HumanValueToBitValue(finiteMaxHumanValue.Value).Value);
            }

            // A side with no clamp takes the decoded field extreme and its human value. For
            // example, an unsigned 8-bit field uses bit values 0 and 255.
            if (!finiteMinBitValue.HasValue)
            {
                finiteMinBitValue = bit.DecodedIntValueMin();
                finiteMinHumanValue = bit.BitValueToHumanValue(finiteMinBitValue.Value);
            }
            if (!finiteMaxBitValue.HasValue)
            {
                finiteMaxBitValue = bit.DecodedIntValueMax();
                finiteMaxHumanValue = bit.BitValueToHumanValue(finiteMaxBitValue.Value);
            }
            // by now there are 2 finite bit values with corresponding human value(s).
            if (bit.ValueFormulaLinear().HasValue)
            {
                // A linearity stated by the formula wins over the collinearity test below.
                linearConstraint = bit.ValueFormulaLinear().Value;
            }
            else if (finiteMinHumanValue.HasValue && finiteMaxHumanValue.HasValue)
            {
                // Integer division truncates toward zero; for example, bit values 0 and 255 give a
                // midpoint of 127.
                int midpointBitValue = (finiteMaxBitValue.Value + finiteMinBitValue.Value) / 2;
                double? midpointHumanValue = bit.BitValueToHumanValue(midpointBitValue);
                if (midpointHumanValue.HasValue)
                {
                    // When the two endpoints and the midpoint lie on one line, the endpoints are
                    // treated as the extremes.
                    linearConstraint =
                    Mathematics.Colinear(finiteMinBitValue.Value, finiteMinHumanValue.Value,
                        midpointBitValue, midpointHumanValue.Value, finiteMaxBitValue.Value,
                        finiteMaxHumanValue.Value);
                }
            }
            // If the formula is not linear, every descriptable bit value is decoded and evaluated,
            // and the extremes are taken from the results. This replaces the endpoint values found
            // above.
            if (!linearConstraint)
            {
                double?[] humanValues =
                    bit.DescriptableBitValues().Select(_bitValue => bit.DecodedIntValue(_bitValue))
                        .Select(_decodedBitValue => bit.BitValueToHumanValue(_decodedBitValue))
                            .ToArray();
                // Null and NaN results map to Double.MaxValue for the minimum and Double.MinValue
                // for the maximum, so they never win. If every result is null or NaN, the minimum
                // ends as Double.MaxValue and the maximum as Double.MinValue.
                finiteMinHumanValue = humanValues.Min(
                    _humanValue => _humanValue.HasValue && !Double.IsNaN(_humanValue.Value) ?
                    _humanValue.Value : Double.MaxValue);
                finiteMaxHumanValue = humanValues.Max(
                    _humanValue => _humanValue.HasValue && !Double.IsNaN(_humanValue.Value) ?
                    _humanValue.Value : Double.MinValue);
            }

            // A side that is null or NaN is dropped, giving a one-element array.
            if (!finiteMinHumanValue.HasValue || Double.IsNaN(finiteMinHumanValue.Value))
                return new double[] { finiteMaxHumanValue.Value };
            if (!finiteMaxHumanValue.HasValue || Double.IsNaN(finiteMaxHumanValue.Value))
                return new double[] { finiteMinHumanValue.Value };
            return new double[] { finiteMinHumanValue.Value, finiteMaxHumanValue.Value };
        }

        public static double? GetMinHumanValue<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            double[] lims = bit.FindHumanValueLimits();
            // Min and Max are taken over the array instead of by index, because for a decreasing
            // formula the first element can be the larger value.
            if (lims.NullOrEmpty()) return null;
            else return lims.Min();
        }

        public static double? GetMaxHumanValue<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable
        {
            double[] lims = bit.FindHumanValueLimits();
            if (lims.NullOrEmpty()) return null;
            else return lims.Max();
        }

        public static int? HumanValueToBitValue<T>(this T bit, double hVal)
            where T : IBitwiseOperable, IValueDescriptable
        {
            if (!bit.ValueDescriptionAvailable()) return null;
            // The field's raw range, 0 to BitMask, is passed to the descriptor as the bounds for
            // the conversion.
            return bit.ValueDescriptor.HumanValueToBitValue(hVal, 0, bit.BitMask());
        }

        public static int? HumanValueStringToBitValue<T>(this T bit, string hValStr)
            where T : IBitwiseOperable, IValueDescriptable
        {
            if (!bit.ValueDescriptionAvailable()) return null;
            return bit.ValueDescriptor.HumanValueStringToBitValue(hValStr, 0, bit.BitMask());
        }

        public static string GetBitValueDisplayString<T>(this T source, int bitVal, bool appendUnitString = true)
            where T : IBitwiseOperable, IValueDescriptable
        {
            // Fields wider than one bit show as hex, and single bits as decimal. When a
            // description is available, " = " and the human value follow, or "N/A" if the
            // conversion gives null.
            var str = source.BitLength > 1 ? source.GetBitValueHexString(bitVal) : bitVal.ToString();
            var name = source.BitName;
            if (source.ValueDescriptionAvailable()) // computable
            {
                // The raw value is decoded first, so a signed field's value is interpreted with
                // its sign before conversion.
                var value =
                    source.BitValueToHumanValueString(source.DecodedIntValue(bitVal), appendUnitString) ?? "N/A";
                str += " = " + value;
            }
            return str;
        }

        public static IEnumerable<string> GetBitValueDisplayStrings
            <T>(this T bit, IEnumerable<int> values, bool appendUnitString = true)
            where T : IBitwiseOperable, IValueDescriptable
        {
            return
                values.Select(_value => bit.GetBitValueDisplayString(_value, appendUnitString));
        }
        
        public static bool TryStringToBitValue<T>(this T bit, string str, out int bitVal)
            where T : IBitwiseOperable, IValueDescriptable
        {
            // Leading whitespace is ignored. Text starting with "=" is a human value: the rest is
            // trimmed and converted through the descriptor. Any other text is parsed as a signed
            // integer; for example, "= 3.3" converts "3.3" as a human value.
            str = str.TrimStart();
            if (!str.StartsWith("="))
            {
                return str.TryConvertSigned(out bitVal);
            }
            else
            {
                var converted = bit.HumanValueStringToBitValue(str.Substring(1).Trim());
                if (!converted.HasValue)
                {
                    // The out parameter must be assigned before returning, so a failed conversion
                    // reports 0.
                    bitVal = 0;
                    return false;
                }
                bitVal = converted.Value;
                return true;
            }
        }

        public static int StringToBitValue<T>(this T bit, string str)
            where T : IBitwiseOperable, IValueDescriptable
        {
            int result;
            // Input that cannot be converted throws a FormatException built by Exceptions.New.
            if (bit.TryStringToBitValue(str, out result)) return result;
            else throw Exceptions.New<FormatException>();
        }

        public static double? DecodedBitValueToHumanValue<T>(this T bit)
            where T : IBitwiseOperable, IValueDescriptable, IBufferrable
        {
            // The current buffered IntValue is decoded according to HasSignBit before it is
            // converted.
            return bit.BitValueToHumanValue(bit.DecodedIntValue());
        }

        public static string DecodedBitValueToHumanValueString<T>(this T bit, bool appendUnitString = true)
            where T : IBitwiseOperable, IValueDescriptable, IBufferrable
        {
            return bit.BitValueToHumanValueString(bit.DecodedIntValue(), appendUnitString);
        }

        public static string GetBitValueDisplayString<T>(this T bit, bool appendMeaningString = true)
            where T : IBitwiseOperable, IValueDescriptable, IBufferrable
        {
            // appendMeaningString is passed on as the appendUnitString flag.
            return bit.GetBitValueDisplayString(bit.IntValue, appendMeaningString);
        }
    } // extension class
}
