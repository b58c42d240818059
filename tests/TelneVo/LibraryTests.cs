/*
 * Checks, one library rule per test, the helpers the program rests on: a string-keyed dictionary
 * that ignores case and has a default, suspend flags that count nesting, a property container that
 * batches its change events, and the text tools that split definitions, read bit indexes and
 * numbers and search for the nearest value. Each test builds its own objects, so no state passes
 * between tests.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using TelneVo.Library;
using Xunit;

namespace Tests.TelneVo
{
    /// <summary>
    /// The TelneVo.Library rules the parts rest on.
    /// </summary>
    public class LibraryTests
    {
        /// <summary>
        /// Gives the base its two arguments; the first test shows keys matched regardless of case
        /// and a missing key reading as "none".
        /// </summary>
        private class Bag : PublicStringIndexedDictionaryType<string>
        {
            public Bag() : base(true, "none") { }
        }

        [Fact]
        public void StringIndexedDictionaryGivesItsDefaultForAMissingKeyAndKeepsValuesWithoutOverwrite()
        {
            var bag = new Bag();
            bag.SetValue("Key", "a");
            // With false as the third argument an existing key, matched regardless of case, keeps
            // its value, so "a" stays and "b" is dropped.
            bag.SetValue("KEY", "b", false);
            Assert.Equal("a", bag["key"]);
            // A missing key reads as the default but is not added, which the key list at the end
            // confirms.
            Assert.Equal("none", bag["other"]);
            ((IDictionary<string, string>)bag)["other"] = "c";
            // The value written through the IDictionary view is in the same store and is found
            // under another casing.
            Assert.True(((RestrictedDictionaryType<string, string>)bag).ContainsKey("OTHER"));
            // Keys keep the casing of their first insertion, in insertion order.
            Assert.Equal(new[] { "Key", "other" }, bag.Keys);
        }

        [Fact]
        public void TapSuspendsUntilEveryFlagIsDisposed()
        {
            int resumed = 0;
            // The last argument is the handler called on resume; the counter shows it runs once,
            // only when the last flag goes.
            var tap = new Tap(this, null, (_sender, _e) => resumed++);
            var outer = tap.GetOneTimeFlag();
            // The inner flag is disposed at the end of the using, yet the outer one still holds
            // the tap suspended.
            using (tap.GetOneTimeFlag()) Assert.True(tap.IsSuspended);
            Assert.True(tap.IsSuspended);
            outer.Dispose();
            // Disposing the same flag again must not count down a second time; resumed stays 1.
            outer.Dispose();
            Assert.False(tap.IsSuspended);
            Assert.Equal(1, resumed);
        }

        [Fact]
        public void BoolCounterIsTrueWhileCountedAndReportsFlips()
        {
            int flips = 0;
            var counter = new BoolCounter(null, (_sender, _e) => flips++);
            // While a flag is held, BoolValue reads true whatever is assigned.
            using (counter.GetOneTimeFlag())
            {
                counter.BoolValue = true;
                counter.BoolValue = false;
                Assert.True(counter.BoolValue);
            }
            counter.BoolValue = false;
            Assert.False(counter.BoolValue);
            // Only two flips are reported although BoolValue was assigned three times, so
            // assignments made while the flag is held raise none.
            Assert.Equal(2, flips);
        }

        [Fact]
        public void ObservableContainerBatchesChangesWhileItsTapIsSuspended()
        {
            var events = new List<string[]>();
            var container = new ObservableContainer(null, (_sender, _e) => events.Add(_e.PropertyNames()), true);
            container.SetObservable("A", 1);
            // Setting the same value again raises nothing, so A is recorded once.
            container.SetObservable("A", 1);
            using (container.PropertyChangedEventTap.GetOneTimeFlag())
            {
                container.SetObservable("B", "x");
                container.SetObservable("A", 2);
                // Changes are held while the tap is suspended; disposing the flag raises them as
                // one event, B then A, in the order set.
                Assert.True(container.IsPropertyChangedPended);
            }
            // A call with no name raises one event whose only name is the empty string.
            container.NotifyPropertyChanged();
            Assert.Equal(new[] { new[] { "A" }, new[] { "B", "A" }, new[] { "" } }, events);
            // A name never set reads as the type's default, 0 for int.
            Assert.Equal(0, container.GetObservable<int>("missing"));
            Assert.True(container.CheckPropertyChanged(events[2], () => events.Count));
        }

        [Fact]
        public void DefinitionsListsAndFunctionsSplitOutsideBracketsAndQuotes()
        {
            // Commas inside brackets, quotes and parentheses do not split; a part with no = gets a
            // null name and keeps its quotes.
            var values = NameableValue.ParseCommaed("NAME=FG, ADDR=[0x6C,0x6D], \"a,b\", X=({_if(a==b,1,2)})").ToArray();
            Assert.Equal(new[] { "NAME", "ADDR", null, "X" }, values.Select(_v => _v.Name));
            Assert.Equal(new[] { "FG", "[0x6C,0x6D]", "\"a,b\"", "({_if(a==b,1,2)})" }, values.Select(_v => _v.Value));
            // A comparison with == is not taken as a definition.
            Assert.False(SyntaxTool.TryParseDefinition("a==b", out string key, out string def));
            Assert.True(SyntaxTool.TryParseFunction("_let(\"{0}+1\", _value(X), 2)", out string name, out object[] args));
            // Arguments come back as raw text with quotes kept, split only at top-level commas.
            Assert.Equal(new object[] { "\"{0}+1\"", "_value(X)", "2" }, args);
            // Two calls joined by an operator are not one function call.
            Assert.False(SyntaxTool.TryParseFunction("_a(1) + _b(2)", out name, out args));
            // The outer brackets belong to separate elements, so nothing is trimmed.
            Assert.Equal("[a],[b]", "[a],[b]".TrimArraySymbols());
            // Surrounding spaces and every nested pair of enclosing parentheses are removed.
            Assert.Equal("a==b", " ((a==b)) ".TrimParenthesises());
            // Splits only at && outside parentheses.
            Assert.Equal(new[] { "(a&&b)", "c" }, "(a&&b) && c".NakedSplit("&&"));
        }

        [Theory]
        [InlineData("7:4", 4, 4)]
        [InlineData("[3]", 3, 1)]
        public void BitIndexesGiveTheLowestBitAndTheLength(string text, int lsb, int length)
        {
            int parsedLsb = -1, parsedLength = -1;
            Assert.True(SyntaxTool.TryParseBitIndex(text, ref parsedLsb, ref parsedLength));
            // "7:4" means bits 4 through 7, so lsb 4 and length 4; "[3]" is the single bit 3,
            // length 1.
            Assert.Equal(new[] { lsb, length }, new[] { parsedLsb, parsedLength });
            Assert.Equal("CHG_EN", SyntaxTool.RemoveBitIndex("CHG_EN[" + text.Trim('[', ']') + "]"));
        }

        [Fact]
        public void NumbersAreReadInDecimalHexAndBinary()
        {
            // "0xFFFFFFFF" fits 32 bits and reads as the signed -1; "0b" marks binary, so "0b101"
            // is 5.
            Assert.Equal(new[] { -5, 0x1F, 5, -1 }, new[] { "-5", "0x1f", "0b101", "0xFFFFFFFF" }.Select(_s => _s.ConvertSigned()));
            // Nine hex digits exceed 32 bits, so the conversion fails instead of wrapping.
            Assert.False("0x1FFFFFFFF".TryConvertSigned(out int _));
            Assert.False("-1".TryConvertUnsigned(out uint _));
            Assert.Equal(1.5, "1.5".ConvertSignedOrDouble());
            Assert.Throws<FormatException>(() => "abc".ConvertSigned());
            // Compared by value, not as text: "9" is below "10" although it sorts after it as a
            // string.
            Assert.True("0x10".NumericCompareTo("16") == 0 && "9".NumericCompareTo("10") < 0);
            // 0xE in 4 bits is 1110 with its top bit as sign: 14 - 16 = -2.
            Assert.Equal(-2, 0xE.ForceToSigned(4));
            // Only masked bits change: the low nibble F of 0x0F stays and the high nibble takes A
            // from 0xA0, giving 0xAF.
            Assert.Equal(0xAF, 0x0F.UpdateBits(0xF0, 0xA0));
            // 16 bits is four hex digits, so 0xFF is padded to 0x00FF.
            Assert.Equal("0x00FF", SyntaxTool.HexStringPrefixed0x(-1 & 0xFF, 16));
            Assert.Equal("FG,fg", MyString.Format("{0:U},{0:L}", "Fg"));
        }

        [Fact]
        public void NearestLookUpFindsTheValueClosestToTheTargetInNarrowAndWideRanges()
        {
            // x = 5 returns null and is skipped; 10 - 2.5x gives 2.5 at x = 3, the value closest
            // to 2.6.
            Assert.Equal(3, SearchTool.LookUpNearest(2.6, 0, 10, _x => _x == 5 ? (double?)null : 10 - _x * 2.5));
            // Over the whole int range the identity function finds 1000 for 1000.4.
            Assert.Equal(1000, SearchTool.LookUpNearest(1000.4, 0, int.MaxValue, _x => _x));
            // -x * 2.5e7 reaches -1e9 at x = 40.
            Assert.Equal(40, SearchTool.LookUpNearest(-1e9, 0, int.MaxValue, _x => -_x * 2.5e7));
        }
    }
}
