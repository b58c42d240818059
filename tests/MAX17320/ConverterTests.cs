/*
 * Checks the register converters of the MAX17320 assembly, by reflection and on fixed words. It
 * tests that decoding a word into fields and compiling them again keeps the word. It also checks
 * that a few fields decode to, and encode from, the values the wizard shows.
 */
using System;
using System.Linq;
using System.Reflection;
using MAX17320;
using Xunit;

namespace Tests.MAX17320
{
    public class ConverterTests
    {
        /// <summary>
        /// Each converter's fields, read after Initialize(w) and written into a converter holding
        /// other bits, compile back to w on the bits the converter owns.
        /// </summary>
        [Fact]
        public void CompileOfInitializeGivesTheWordBackOnTheOwnedBits()
        {
            // Every RegisterConverter subclass is found, so adding or removing one changes the
            // count asserted next.
            Type[] converters = typeof(RegisterConverter).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(RegisterConverter))).ToArray();
            Assert.Equal(34, converters.Length);
            // A fixed seed makes the 200 words tried per converter the same on every run.
            Random random = new Random(17320);
            foreach (Type type in converters)
            {
                // DeclaredOnly copies just the properties a converter declares itself, not
                // inherited ones.
                PropertyInfo[] fields = type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                for (int n = 0; n < 200; n++)
                {
                    int word = random.Next(0x10000);
                    RegisterConverter read = (RegisterConverter)Activator.CreateInstance(type);
                    read.Initialize(word);
                    RegisterConverter zeros = (RegisterConverter)Activator.CreateInstance(type);
                    RegisterConverter ones = (RegisterConverter)Activator.CreateInstance(type);
                    ones.Initialize(0xFFFF);
                    foreach (PropertyInfo field in fields)
                    {
                        zeros.GetType().GetProperty(field.Name).SetValue(zeros, field.GetValue(read));
                        ones.GetType().GetProperty(field.Name).SetValue(ones, field.GetValue(read));
                    }
                    // Owned bits are those where the all-zero and all-one copies compile alike
                    // after the copy. If zeros compiles to 0x0034 and ones to 0xFF34, the XOR is
                    // 0xFF00 and owned is 0x00FF.
                    int owned = ~(zeros.Compile() ^ ones.Compile()) & 0xFFFF;
                    Assert.True(fields.Length == 0 || owned != 0, type.Name);
                    Assert.True((zeros.Compile() & owned) == (word & owned), type.Name + " " + word.ToString("X4"));
                    // Initialize followed by Compile must also keep the bits that no field covers.
                    Assert.Equal(word, read.Compile());
                }
            }
        }

        [Fact]
        public void FieldsDecodeInTheWizardsUnits()
        {
            nVprtTh1Class vprt = new nVprtTh1Class();
            vprt.Initialize(0x3D43);
            Assert.Equal(2.5, vprt.UVP, 6);
            Assert.Equal(2.9, vprt.UOCVP, 6);
            Assert.Equal(2.3, vprt.UVShdn, 6);
            nIAlrtThClass current = new nIAlrtThClass();
            current.IMIN = -0.002;
            Assert.Equal(0x00FB, current.Compile());
            nVEmptyClass empty = new nVEmptyClass();
            empty.Initialize(new AlternateClass().VEmpty);
            Assert.Equal(3.3, empty.VE, 6);
        }
    }
}
