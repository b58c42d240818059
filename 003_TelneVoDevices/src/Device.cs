/*
 * Maps compatible name strings to driver types and builds drivers from a parameter expression. The
 * static constructor fills one shared registry by calling RegisterDriver for each driver class
 * with its Compatibles list. Open parses the expression with ParseParameters, looks the leading
 * name up in that registry and instantiates the matching type by reflection, while GetName runs
 * the same parsing and returns only the name.
 */
using System;
using System.Linq;
using TelneVo.Library;
using TelneVo.Cmod;

namespace TelneVo.Devices
{
    public class Device
    {
        private static PublicStringIndexedDictionaryType<Type> s_RegisteredDrivers;

        static Device()
        {
            s_RegisteredDrivers = new PublicStringIndexedDictionaryType<Type>();

            RegisterDriver(typeof(MICROCHIP_24AA02_BE), MICROCHIP_24AA02_BE.Compatibles);
            RegisterDriver(typeof(MICROCHIP_24AA02_LE), MICROCHIP_24AA02_LE.Compatibles);
            RegisterDriver(typeof(MAX5815), MAX5815.Compatibles);
            RegisterDriver(typeof(MAX5805), MAX5805.Compatibles);
            RegisterDriver(typeof(MAX11615), MAX11615.Compatibles);
            RegisterDriver(typeof(MAX7320), MAX7320.Compatibles);
            RegisterDriver(typeof(SX1502), SX1502.Compatibles);
            RegisterDriver(typeof(SX1503), SX1503.Compatibles);
        }

        private static void RegisterDriver(Type driver, params string[] compatibles)
        {
            foreach (string name in compatibles)
            {
                s_RegisteredDrivers.SetValue(name, driver, true);
            }
        }




        /// <summary>
        /// The expression goes through TrimDoubleQutoes and NakedSplitByComma; element 0 becomes
        /// the name and each later element goes to NameableValue.Parse, so "X,A,B" gives name "X"
        /// with attributes from "A" and "B", and a bare "X" gives an empty array. ArgumentException
        /// is thrown when the split yields nothing.
        /// </summary>
        public static void ParseParameters(string paramExpr, out string name, out NameableValue[] attrs)
        {
            string[] splitted = paramExpr.TrimDoubleQutoes().NakedSplitByComma();

            if (splitted.NullOrEmpty())
                throw Exceptions.New<ArgumentException>();

            name = splitted[0];
            attrs = splitted.Length > 1 ?
                NameableValue.Parse(splitted.Skip(1)).ToArray() :
                new NameableValue[] { };
        }

        public static string GetName(string paramExpr)
        {
            string name;
            NameableValue[] attrs;

            ParseParameters(paramExpr, out name, out attrs);

            return name;
        }

        /// <summary>
        /// An unregistered name returns null instead of throwing. The instance is created with
        /// arguments (CmodComm, name, attribute dictionary), so every registered type needs a
        /// public constructor of that shape or CreateInstance fails at run time.
        /// </summary>
        public static Driver Open(CmodComm cmodcomm, string paramExpr)
        {
            string name;
            NameableValue[] attrs;

            ParseParameters(paramExpr, out name, out attrs);

            if (! s_RegisteredDrivers.ContainsKey(name))
                return null;

            return (Driver)Activator.CreateInstance(
                s_RegisteredDrivers[name],
                cmodcomm,
                name,
                attrs.NamedToDictionary()
                );
        }

        public static void Close(Driver driver)
        {
        }



    }
}
