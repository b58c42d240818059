using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TelneVo.Data;
using Xunit;
using static Tests.Data.SampleData;

namespace Tests.Data
{
    /// <summary>
    /// Reference expressions, inline functions and value descriptors on the loaded sample data.
    /// </summary>
    public class ExpressionTests
    {
        public ExpressionTests() { Load(SamplePath("MAX17260.xls")); }

        private static string translate(string expr) => InlineFunction.Translate(expr).ToString();

        [Fact]
        public void ReferenceExpressionsResolve()
        {
            var fg = Slave("FG");
            var por = ProgramData.ParseBitExpression("Status.POR@FG");
            Assert.Same(fg["Status"]["POR"], por);
            Assert.Same(por, ProgramData.ParseBitExpression("Status.1@FG"));
            Assert.Equal("Status.POR@FG", ProgramData.GetBitExpression(por));

            // Without "@SLAVE" the aux slave is needed; a slave may be named by its hex address.
            Assert.False(ProgramData.TryParseBitExpression("Config.Ten", out ProgramData.Bit bit));
            Assert.True(ProgramData.TryParseBitExpression("Config.Ten", out bit, fg));
            Assert.Same(fg["Config"], ProgramData.ParseRegisterExpression("0x1D@FG"));
            Assert.Same(fg["VCell"], ProgramData.ParseRegisterExpression("VCell@6C"));

            // Ranges: A--B from A to B, A++n n registers from A, stepping by the word length.
            Assert.Equal(new[] { "RepCap", "RepSOC", "Age", "Temp" }, ProgramData.ParseRegisterRangeExpression("RepCap--Temp", fg).Select(_r => _r.Name));
            Assert.Equal(new[] { "VCell", "Current", "AvgCurrent" }, ProgramData.ParseRegisterRangeExpression("VCell@FG++3").Select(_r => _r.Name));
            Assert.Equal(new[] { 0x61, 0x63, 0x65 }, ProgramData.ParseRegisterRangeExpression("AIN0@ADC--AIN2@ADC").Select(_r => _r.Address));

            Assert.Throws<KeyNotFoundException>(() => ProgramData.ParseBitExpression("Status.NOPE@FG"));
            Assert.Throws<ArgumentNullException>(() => ProgramData.ParseRegisterExpression(" "));
            Assert.False(ProgramData.TryParseRegisterExpression("Status@NOSLAVE", out ProgramData.Register register));
            Assert.Throws<ArgumentException>(() => ProgramData.ParseRegisterRangeExpression("Status@FG--NOPE@FG"));
        }

        [Fact]
        public void InlineFunctionsEvaluate()
        {
            Assert.Equal("7", translate("({_let(1 + 2 * 3)})"));
            Assert.Equal("0xFF", translate("({_printf(\"0x{0:X2}\", _value(byte, 255))})"));
            Assert.Equal("-2", translate("({_value(half, 0xC000)})"));
            Assert.Equal("on", translate("({_if(_devval(Config.Ten@FG)==1, on, off)})"));
            Assert.Equal("on", translate("({_if(1==2 && 1==1 || 2==2, on, off)})"));
            Assert.Equal("16", translate("({_lsh(1, 4)})"));
            Assert.Equal("16", translate("({_rsh(0x80, 3)})"));
            Assert.Equal("1", translate("({_mod(10, 3)})"));
            Assert.Equal("1024", translate("({_pow(2, 10)})"));
            // Offline the buffers hold the reset values; DECODED applies the sign bit.
            Assert.Equal("16435", translate("({_devval(DevName@FG)})"));
            Assert.Equal("-128", translate("({_devval(TAlrtTh.TMIN@FG, DECODED)})"));

            // Substitution, plain text passing through, and errors reported as text.
            var expr = "({_let($A * $B)})";
            InlineFunction.Substitute(ref expr, new Dictionary<string, object> { { "A", 6 }, { "B", "7" } });
            Assert.Equal("42", translate(expr));
            // A variable that comes back to itself is left as its word.
            expr = "$A";
            InlineFunction.Substitute(ref expr, new Dictionary<string, object> { { "A", "$B" }, { "B", "$A+1" } });
            Assert.Equal("$A+1", expr);
            Assert.Equal("plain", translate("plain"));
            Assert.StartsWith("(error:", translate("({_nosuch(1)})"));
            Assert.StartsWith("(error:", translate("({_devval(NOPE@FG)})"));
        }

        [Fact]
        public void ValueDescriptorsConvertBothWays()
        {
            var fg = Slave("FG");
            Assert.Equal("4000mV", fg["VCell"]["VCell"].BitValueToHumanValueString(51200));
            var vmax = fg["VAlrtTh"]["VMAX"];
            Assert.Equal(210, vmax.HumanValueStringToBitValue("4200mV"));
            Assert.Equal(210, vmax.StringToBitValue("=4210"));
            Assert.Equal("0x80 = -128degC", fg["TAlrtTh"]["TMIN"].GetBitValueDisplayString(0x80));
            Assert.Equal("Thermistor", fg["Config"]["TSel"].BitValueToHumanValueString(1));
            Assert.Null(fg["Config"]["TSel"].HumanValueStringToBitValue("Thermistor"));

            // Limits on the bit value, a clamp on the human value.
            var limited = ValueDescriptor.Create("VALUE(V)=[*=({_let($V / 10)}),min=10,max=50,clampmax=4]");
            Assert.Null(limited.BitValueToHumanValueString(60));
            Assert.Null(limited.BitValueToHumanValueString(5));
            Assert.Equal("4V", limited.BitValueToHumanValueString(45));
            Assert.Equal("2V", limited.BitValueToHumanValueString(20));
            Assert.Null(ValueDescriptor.Create("plain text"));

            // Among descriptors whose conditions all fail, the bit's own one is shown.
            var tSel = fg["Config"]["TSel"];
            var unmet = new[] { ValueDescriptor.Create("VALUE=[0=A,if=1==2]"), ValueDescriptor.Create("VALUE=[0=B,if=1==3]") };
            Assert.Same(tSel.ValueDescriptor, new BitTuple("TSel", unmet, tSel).ValueDescriptor);

            // For the MAX77958 the upper limit is not enforced.
            var dir = TempDir();
            Load(MakeWorkbook(dir, "garda.xls", "TELNEVOGUI", "KEY\tVALUE\nFORMAT VERSION\tALPHA;1\nMAXIM PRODUCT NAME\tMAX77958"));
            Directory.Delete(dir, true);
            Assert.True(limited.IsBitValueInRange(60));
        }
    }
}
