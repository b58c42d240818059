/*
 * Describes how a raw bit value maps to a readable human value, read from a definition of the form
 * title(elements). Create tries the titles in order, DESC and then VALUE by default. For each
 * title it tests FormulaType, which needs the title followed by a parenthesised unit, before
 * ListType, which needs the bare title. The first match is instantiated, its title is parsed and
 * its comma-separated elements are fed through Add. That sorts each element into reserved
 * settings, integer-keyed descriptions or named substitutions. Converting a bit value looks up its
 * description or the default, substitutes named values and V, evaluates the result through
 * InlineFunction, clamps numeric results and applies Format. FormulaType can also search back from
 * a human value to a bit value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelneVo.Library;

namespace TelneVo.Data
{
    public abstract class ValueDescriptor
    {
        /// <summary>
        /// Each subtype reads its title text here: FormulaType takes a unit from it, while ListType
        /// ignores it.
        /// </summary>
        protected abstract void ParseTitle(string expr);

        public abstract int? HumanValueToBitValue(double value, int min, int max);

        private static ValueDescriptor Create<T>(string title, string titleExpr, string elementsExpr) where T : ValueDescriptor
        {
            // T needs a public constructor taking one string. Title is set by that constructor
            // before ParseTitle runs, because FormulaType's ParseTitle matches against it.
            var descriptor = (T)Activator.CreateInstance(typeof(T), new object[] { title });
            descriptor.ParseTitle(titleExpr);
            descriptor.ParseElements(elementsExpr);
            return descriptor;
        }

        public static ValueDescriptor Create(string titleExpr, string elementsExpr, string title)
        {
            // FormulaType is tested first. Its pattern needs a parenthesised part after the title,
            // while ListType's needs the title alone.
            if (ValueDescriptor.FormulaType.MatchTitle(title, titleExpr).Success)
                return Create<ValueDescriptor.FormulaType>(title, titleExpr, elementsExpr);
            if (ValueDescriptor.ListType.MatchTitle(title, titleExpr).Success)
                return Create<ValueDescriptor.ListType>(title, titleExpr, elementsExpr);
            return null;
        }

        public static ValueDescriptor Create(string titleExpr, string elementsExpr, string[] titles)
        {
            foreach (var title in titles)
            {
                var descriptor = Create(titleExpr, elementsExpr, title);
                if (descriptor != null) return descriptor;
            }
            return null;
        }

        public static ValueDescriptor Create(string expr, string[] titles)
        {
            string titleExpr, elementsExpr;
            // Returns null when expr cannot be split into a title and elements.
            if (!SyntaxTool.TryParseDefinition(expr, out titleExpr, out elementsExpr)) return null;
            return Create(titleExpr, elementsExpr, titles);
        }

        public static ValueDescriptor Create(string expr)
            => Create(expr, new string[] { "DESC", "VALUE" });

        public IEnumerable<int> Keys => m_ValDescPairs.Keys;
        public IEnumerable<string> Values => m_ValDescPairs.Values;
        public string Title { get; private set; }
        public string Format { get; private set; }
        public int? MinValue { get; private set; }
        public int? MaxValue { get; private set; }
        public double? MinClamp { get; private set; }
        public double? MaxClamp { get; private set; }
        public bool MonoFontRequired { get; private set; }
        public string If { get; private set; }
        public string Default { get; private set; }
        public int Count => m_ValDescPairs.Count;
        /// <summary>
        /// A descriptor that only has a default (a "*" element) still counts as available, since
        /// every bit value can fall back to it.
        /// </summary>
        public bool IsAvailable => m_ValDescPairs.Count > 0 || this.Default != null;

        public string this[int key]
        {
            get
            {
                // Unknown keys give null, and so do keys stored with $NULL.
                if (!m_ValDescPairs.ContainsKey(key)) return null;
                return m_ValDescPairs[key];
            }
        }

        public string this[string key]
        {
            get
            {
                // The key "*" returns the default; any other key is converted with ConvertSigned
                // and looked up as an integer key.
                if (key.InsensitivelyEquals("*")) return this.Default;
                return this[key.ConvertSigned()];
            }
        }

        /// <summary>
        /// Named values from element keys that are not integers, substituted into description
        /// expressions before they are evaluated.
        /// </summary>
        private PublicStringIndexedDictionaryType<object> m_Substitutions = new PublicStringIndexedDictionaryType<object>(true, null, null);
        private Dictionary<int, string> m_ValDescPairs = new Dictionary<int, string>();

        protected ValueDescriptor(string title)
        {
            this.Title = title;
            this.MinValue = null;
            this.MaxValue = null;
        }

        /// <summary>
        /// Positions follow the dictionary's enumeration order, the same order KeyAt and ValueAt
        /// use; -1 means the key is absent.
        /// </summary>
        public int IndexOf(int key)
        {
            for (var i = 0; i < this.Count; i++)
            {
                if (KeyAt(i) == key) return i;
            }
            return -1;
        }

        public int KeyAt(int index) => m_ValDescPairs.ElementAt(index).Key;

        public string ValueAt(int index) => m_ValDescPairs.ElementAt(index).Value;

        public void AddSubstitution(string key, object value)
            => m_Substitutions.SetValue(key, value, true);

        public void AddSubstitutions(IEnumerable<KeyValuePair<string, object>> substitutions)
            => m_Substitutions.SetValues(substitutions, true);

        public void RemoveSubstitution(string key)
            => m_Substitutions.RemoveKey(key);

        public void RemoveAllSubstitutions()
            => m_Substitutions.Clear();

        /// <summary>
        /// Keys are compared case-insensitively. Example: "min"="2" sets MinValue to 2, "0"="Off"
        /// stores the description Off for bit value 0, and "step"="5" adds a substitution named
        /// step.
        /// </summary>
        protected virtual void Add(string key, string value)
        {
            if (key.InsensitivelyEquals("*"))
                this.Default = value;
            else if (key.InsensitivelyEquals("format"))
                this.Format = value;
            else if (key.InsensitivelyEquals("min"))
                this.MinValue = value.ConvertSigned();
            else if (key.InsensitivelyEquals("max"))
                this.MaxValue = value.ConvertSigned();
            else if (key.InsensitivelyEquals("clampmin"))
                this.MinClamp = value.ConvertSignedOrDouble();
            else if (key.InsensitivelyEquals("clampmax"))
                this.MaxClamp = value.ConvertSignedOrDouble();
            else if (key.InsensitivelyEquals("monofontrequired"))
                this.MonoFontRequired = SyntaxTool.StringToBool(value, false);
            else if (key.InsensitivelyEquals("if"))
                this.If = value;
            else
            {
                int bitValue;
                // A key that parses as a signed integer becomes a description; any other
                // unreserved key becomes a substitution.
                if (!key.TryConvertSigned(out bitValue))
                    AddSubstitution(key, value);
                else if (value.InsensitivelyEquals("$EMPTY"))
                    m_ValDescPairs[bitValue] = string.Empty;
                else if (value.InsensitivelyEquals("$NULL"))
                    m_ValDescPairs[bitValue] = null;
                else
                    m_ValDescPairs[bitValue] = value;
            }
        }

        protected virtual void ParseElements(string expr)
        {
            // Outer array symbols are trimmed first, only named elements are taken, and names with
            // nothing meaningful are skipped.
            expr = SyntaxTool.TrimArraySymbols(expr);
            foreach (var nameableValue in NameableValue.ParseCommaed(expr).Named())
            {
                var name = nameableValue.Name.VerbatimToRegular();
                var value = nameableValue.Value.VerbatimToRegular();
                if (name.IsNotMeaningful()) continue;
                // Names are trimmed on both sides, but values are trimmed only at the end after
                // the quotes are stripped, so leading spaces inside a quoted value are kept.
                Add(name.Trim().TrimDoubleQutoes().Trim(), value.Trim().TrimDoubleQutoes().TrimEnd());
            }
        }

        public void Substitute(ref string expr)
        {
            if (expr.IsNotMeaningful()) return;
            // Expressions with nothing meaningful are left as they are; otherwise InlineFunction
            // replaces names found in the substitution table.
            InlineFunction.Substitute(ref expr, m_Substitutions);
        }

        public void SubstituteDefault()
        {
            // Evaluates substitutions in Default once, using the current table, and stores the
            // result back into Default.
            var defaultExpr = this.Default;
            Substitute(ref defaultExpr);
            this.Default = defaultExpr;
        }

        public bool IsBitValueInRange(int value)
        {
            // Reads global program data: for one specific product name in its header, MaxValue is
            // not enforced here and only the minimum is checked.
            var programData = ProgramData.Current;
            if (this.MinValue.HasValue && this.MinValue.Value > value) return false;
            if (programData.Header.MaximProductName != "MAX77958")
            {
                if (this.MaxValue.HasValue && this.MaxValue.Value < value) return false;
            }
            return true;
        }

        public int LimitMinBitValue(int value)
        {
            if (!this.MinValue.HasValue) return value;
            return value.LimitMin(this.MinValue.Value);
        }

        public int LimitMaxBitValue(int value)
        {
            if (!this.MaxValue.HasValue) return value;
            return value.LimitMax(this.MaxValue.Value);
        }

        /// <summary>
        /// A missing MinValue or MaxValue leaves that side unlimited; when both are missing,
        /// LimitMaxBitValue returns the value unchanged.
        /// </summary>
        public int LimitBitValue(int value)
        {
            if (!this.MinValue.HasValue) return LimitMaxBitValue(value);
            if (!this.MaxValue.HasValue) return LimitMinBitValue(value);
            return value.Limit(this.MinValue.Value, this.MaxValue.Value);
        }

        public bool IsHumanValueInRange(double value)
        {
            // Human values are checked against the clamp bounds, not MinValue and MaxValue, which
            // apply to bit values.
            if (this.MinClamp.HasValue && this.MinClamp.Value > value) return false;
            if (this.MaxClamp.HasValue && this.MaxClamp.Value < value) return false;
            return true;
        }

        public double LimitMinHumanValue(double value)
        {
            if (!this.MinClamp.HasValue) return value;
            return value.LimitMin(this.MinClamp.Value);
        }

        public double LimitMaxHumanValue(double value)
        {
            if (!this.MaxClamp.HasValue) return value;
            return value.LimitMax(this.MaxClamp.Value);
        }

        public double LimitHumanValue(double value)
        {
            if (!this.MinClamp.HasValue) return LimitMaxHumanValue(value);
            if (!this.MaxClamp.HasValue) return LimitMinHumanValue(value);
            return value.Limit(this.MinClamp.Value, this.MaxClamp.Value);
        }

        public virtual string BitValueToHumanValueString(int value)
        {
            if (!IsBitValueInRange(value)) return null;
            // An out-of-range bit value gives null. A value with no description, or one stored as
            // $NULL, falls back to Default, and null is returned if that is also missing.
            var expr = this[value] ?? this.Default;
            if (expr == null) return null;
            return this.Translate(value, expr);
        }

        public virtual double? HumanValueStringToHumanValue(string str)
        {
            // The keywords disable and off map to 0, and min and max map to the extremes of
            // double; any other text must parse as a double, or the result is null.
            if (str.InsensitivelyEquals("disable")) return 0d;
            if (str.InsensitivelyEquals("off")) return 0d;
            if (str.InsensitivelyEquals("min")) return double.MinValue;
            if (str.InsensitivelyEquals("max")) return double.MaxValue;
            double result;
            if (SyntaxTool.TryParseDouble(str, out result)) return result;
            return null;
        }

        public string HumanValueToHumanValueString(double value)
        {
            // NaN is shown the same way as positive infinity.
            if (double.IsNaN(value)) return "+∞";
            if (double.IsPositiveInfinity(value)) return "+∞";
            if (double.IsNegativeInfinity(value)) return "-∞";
            return value.ToString();
        }

        /// <summary>
        /// Converts through the display string, so the Format and the clamping applied by Translate
        /// shape the numeric result.
        /// </summary>
        public virtual double? BitValueToHumanValue(int bitVal)
            => HumanValueStringToHumanValue(BitValueToHumanValueString(bitVal));

        public int? HumanValueStringToBitValue(string hValStr, int min, int max)
        {
            var hVal = HumanValueStringToHumanValue(hValStr);
            if (!hVal.HasValue) return null;
            // min and max are the bit-value search bounds handed to the subtype; ListType always
            // answers null.
            return HumanValueToBitValue(hVal.Value, min, max);
        }

        public class FormulaType : ValueDescriptor
        {
            public static Match MatchTitle(string title, string expr)
                => expr.RegexMatch(@"^" + title + @"\s*\((?<UNIT>.*)\)$", true);
            public string Unit { get; set; }
            /// <summary>
            /// Stays null until a "linear" element is read.
            /// </summary>
            public bool? Linear { get; private set; } = null;

            public FormulaType(string title) : base(title) { }

            protected override void Add(string key, string value)
            {
                if (key.InsensitivelyEquals("linear"))
                    this.Linear = SyntaxTool.StringToBool(value, false);
                else
                    base.Add(key, value);
            }

            protected override void ParseTitle(string expr)
            {
                var match = ValueDescriptor.FormulaType.MatchTitle(Title, expr);
                this.Unit = match.Groups["UNIT"].Value.Trim();
            }

            public string BitValueToHumanValueString(int value, bool appendUnitString)
            {
                var result = base.BitValueToHumanValueString(value);
                if (result == null) return null;
                // The unit is appended only when it is requested, a unit exists and the text
                // converts to a human value; any other text is returned without it.
                if (!appendUnitString || this.Unit.IsNotMeaningful()) return result;
                if (!HumanValueStringToHumanValue(result).HasValue) return result;
                return result.Append(this.Unit);
            }

            public override string BitValueToHumanValueString(int value)
                => BitValueToHumanValueString(value, true);

            /// <summary>
            /// Uses the text without the unit, so the unit does not take part in the numeric parse.
            /// </summary>
            public override double? BitValueToHumanValue(int value)
                => HumanValueStringToHumanValue(BitValueToHumanValueString(value, false));

            public override int? HumanValueToBitValue(double value, int min, int max)
            {
                if (!this.IsAvailable) return null;
                // The search bounds are first narrowed by MinValue and MaxValue. LookUpNearest
                // then evaluates candidate bit values through this descriptor's own unitless
                // conversion.
                return SearchTool.LookUpNearest(value, this.LimitMinBitValue(min), this.LimitMaxBitValue(max),
                    _src =>
                    {
                        var _hValStr = BitValueToHumanValueString(_src, false);
                        return HumanValueStringToHumanValue(_hValStr);
                    });
            }

            public override double? HumanValueStringToHumanValue(string str)
            {
                if (!this.IsAvailable) return null;
                // When the text ends with the unit, the unit text is removed and the rest is
                // trimmed before it is parsed.
                if (this.Unit.IsMeaningful() && str.InsensitivelyPostfixed(Unit))
                    return base.HumanValueStringToHumanValue(
                            str.ReplaceWithEmpty(this.Unit)
                            .Trim());
                else return base.HumanValueStringToHumanValue(str);
            }
        }

        public class ListType : ValueDescriptor
        {
            public static Match MatchTitle(string title, string expr)
                => expr.RegexMatch(@"^" + title + @"$", true);

            public ListType(string title) : base(title) { }

            /// <summary>
            /// Lists have no numeric scale, so there is no conversion back from a human value.
            /// </summary>
            public override int? HumanValueToBitValue(double value, int min, int max) => null;

            protected override void ParseTitle(string expr) { }
        }
    }

    public static class ValueDescriptorExtension
    {
        public static string Translate(this ValueDescriptor valDesc, int? value, string expr)
        {
            // The bit value reaches expressions as the substitution V. Without a value, V is
            // removed, because substitutions stay on the descriptor and an earlier call's V would
            // otherwise still apply.
            if (!value.HasValue)
                valDesc.RemoveSubstitution("V");
            else 
                valDesc.AddSubstitution("V", value.Value);
            valDesc.Substitute(ref expr);
            var result = InlineFunction.Translate(expr);
            var doubleResult = InlineFunction.ConvertResultToDouble(result);
            // Only results that convert to double are clamped to the human range; Format, when
            // set, is then applied through MyString.Format.
            if (doubleResult.HasValue)
                result = valDesc.LimitHumanValue(doubleResult.Value);
            if (valDesc.Format.IsNotMeaningful()) return result.ToString();
            return MyString.Format(valDesc.Format, result);
        }

        public static IEnumerable<InlineIf.IfCondNode> ParseIf(this ValueDescriptor valueDescriptor)
            => InlineIf.ParseIf(valueDescriptor.If);

        public static IEnumerable<ProgramData.Bit> IfBits(this ValueDescriptor valueDescriptor, ProgramData.Slave slave = null)
            => InlineIf.SelectIfBits(valueDescriptor.If, slave);

        public static bool TestIf(this ValueDescriptor valueDescriptor)
            => InlineIf.TestIf(valueDescriptor.If);

        /// <summary>
        /// Collects the bits referenced by every descriptor's If condition, without duplicates.
        /// </summary>
        public static IEnumerable<ProgramData.Bit> IfBits(this IEnumerable<ValueDescriptor> valueDescriptors, ProgramData.Slave slave = null)
            => valueDescriptors.SelectMany(_valueDescriptor => _valueDescriptor.IfBits(slave)).Distinct();

        public static ValueDescriptor SelectIfTrue(this IEnumerable<ValueDescriptor> valueDescriptors)
        {
            // One candidate is returned without testing its condition; among several, the first
            // whose condition holds wins, and null is returned if none does.
            if (valueDescriptors.NullOrEmpty()) return null;
            if (!valueDescriptors.MoreThanOne()) return valueDescriptors.First();
            return valueDescriptors.FirstOrDefault(_valueDescriptor => _valueDescriptor.TestIf());
        }
    }
}
