/*
 * A named, string-keyed dictionary filled from comma-separated name=value text. Every parsing
 * entry point ends in ParseNameableValues, which converts verbatim text to regular text, strips
 * double quotes and converts each value to TValue with Convert.ChangeType. TValue must therefore
 * be a type that this conversion supports. The overwrite flag is passed unchanged to SetValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
    public class StringKeyValuePairCollection<TValue> : PublicStringIndexedDictionaryType<TValue>, INameable
    {
        public string Name { get; private set; }

        public StringKeyValuePairCollection(string name, TValue defVal = default(TValue), IEnumerable<KeyValuePair<string, TValue>> initials = null)
            : base(true, defVal, initials)
        {
            this.Name = name;
        }

        public IEnumerable<NameableValue> GetNameableValues(string key)
        {
            // The stored value is rendered with ToString and its array symbols are trimmed, then
            // it is split on commas back into name/value pairs.
            return NameableValue.ParseCommaed(SyntaxTool.TrimArraySymbols(this[key].ToString()));
        }

        public void ParseNameableValues(IEnumerable<NameableValue> nameableValues, bool overwrite = true)
        {
            foreach (var nameableValue in nameableValues)
            {
                // Entries without a meaningful name are skipped rather than stored.
                if (nameableValue.Name.IsNotMeaningful()) continue;
                var name = nameableValue.Name.VerbatimToRegular().TrimDoubleQutoes();
                var value = nameableValue.Value.VerbatimToRegular().TrimDoubleQutoes();
                // A value that cannot be converted makes ChangeType throw, which ends the loop
                // with the earlier entries already set.
                SetValue(name, (TValue)Convert.ChangeType(value, typeof(TValue)), overwrite);
            }
        }

        public void ParseUIDataItems<TUIData, TUIDataItem>
            (IEnumerable<UIDataItem<TUIData, TUIDataItem>> uiDataItems, bool overwrite = true)
            where TUIData : UIData<TUIData, TUIDataItem>
            where TUIDataItem : UIDataItem<TUIData, TUIDataItem>
        {
            foreach (var uiDataItem in uiDataItems.Named())
            {
                var nameableValues = NameableValue.ParseCommaed(uiDataItem.ToString());
                ParseNameableValues(nameableValues, overwrite);
            }
        }

        public bool CheckExpr(string expr, out string valueExpr)
        {
            string tag, def;
            SyntaxTool.TryParseDefinition(expr, out tag, out def);
            // Succeeds only when the definition's tag matches this collection's name; otherwise
            // valueExpr is null.
            if (!this.MatchName(tag))
            {
                valueExpr = null;
                return false;
            }
            // The definition is returned without its surrounding braces and whitespace, in the
            // form ParseValueExpr accepts.
            valueExpr = def.TrimBraces().Trim();
            return true;
        }

        public void ParseValueExpr(string valueExpr, bool overwrite = true)
        {
            var nameableValues = NameableValue.ParseCommaed(valueExpr);
            ParseNameableValues(nameableValues, overwrite);
        }

        public void ParseValueExprs(IEnumerable<string> valueExprs, bool overwrite = true)
        {
            // Each expression is split on its own commas and the pairs are applied in the order
            // the expressions are given.
            var nameableValues = valueExprs.SelectMany(NameableValue.ParseCommaed);
            ParseNameableValues(nameableValues, overwrite);
        }
    }
}
