using System;
using System.Collections.Generic;
using System.Linq;

using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
	/// <summary>
	/// Creates the UI box that an entry of an EXT table describes. The entry's key names the kind
	/// of box (STATUSBIT_#, CONTROLREG_#, ...; the number tells entries of one kind apart), its
	/// PROP item the box's properties and its other items the bits.
	/// </summary>
	public static class UIBoxFactory
	{
		private static readonly Dictionary<string, Func<UIBoxProperty, IEnumerable<ExtUIDataItem>, BitBox>> s_Creators =
			new Dictionary<string, Func<UIBoxProperty, IEnumerable<ExtUIDataItem>, BitBox>>(StringComparer.OrdinalIgnoreCase)
			{
				{ "STATUSBIT", (_prop, _items) => new StatusBitBox(_prop, _items) },
				{ "STATUSREG", (_prop, _items) => new StatusRegBox(_prop, _items) },
				{ "CONTROLBIT", (_prop, _items) => new ControlBitBox(_prop, _items) },
				{ "CONTROLREG", (_prop, _items) => new ControlRegBox(_prop, _items) },
				{ "VERSIONBIT", (_prop, _items) => new VersionBitBox(_prop, _items) },
				{ "INTERRUPTBIT", (_prop, _items) => new InterruptBitBox(_prop, _items) },
				{ "INTERRUPTREG", (_prop, _items) => new InterruptRegBox(_prop, _items) },
				{ "EMPTYBIT", (_prop, _items) => new EmptyBitBox(_prop, _items) },
			};

		/// <summary>
		/// "CONTROLBIT_3" gives "CONTROLBIT".
		/// </summary>
		private static string kindOf(string key)
		{
			return key.RegexReplace(@"_\d+$", "");
		}

		public static bool IsUIBoxKey(string key)
		{
			return s_Creators.ContainsKey(kindOf(key));
		}

		/// <summary>
		/// Throws when the key names no kind of box or the items do not make one.
		/// </summary>
		public static BitBox Create(string key, IEnumerable<ExtUIDataItem> items)
		{
			if (!IsUIBoxKey(key))
				throw Exceptions.New<KeyNotFoundException>("\"{0}\" is not a kind of UI box.", key);

			var _property = new UIBoxProperty(items.Named(UIBoxProperty.Key).SingleOrDefault());
			return s_Creators[kindOf(key)](_property, items.Where(_item => !_item.MatchName(UIBoxProperty.Key)).ToArray());
		}
	}
}
