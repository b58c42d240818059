/*
 * Builds a bit box from unnamed data items, each naming a register whose bits become individual
 * entries. Bit order comes from an optional LSBFIRST child, and per-item failures are gathered so
 * one bad item does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using static TelneVo.Data.ProgramData;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using AlraVio;

namespace TelneVo.Extensions
{
	public class GeneralTypeRegBox : GeneralTypeBitBox
	{
		protected GeneralTypeRegBox(bool? supportsRead, bool? supportsWrite, bool? supportsReset, UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems) :
			base(supportsRead, supportsWrite, supportsReset, property, extUIDataItems)
		{
		}

		protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
		{
			var exceptions = new List<Exception>();

			foreach (var _dataItem in extUIDataItems.NoNamed())
			{
				try
				{
					var _childDataItems = _dataItem.Children;
					// The first child's value names the register; every item needs at least one
					// child.
					var _register = _childDataItems.ElementAt(0).ValueToRegister();

					if (_register == null)
						throw Exceptions.New<FormatException>("\"{0}\" register is not found.", _childDataItems.ElementAt(0).Value);

					IEnumerable<Bit> _orderedBits;
					// SingleOrDefault gives null when there is no LSBFIRST child, and throws when
					// there is more than one, which is then recorded as that item's error.
					var _lsbfirst = _childDataItems.Named(new string[] { "LSBFIRST" }).SingleOrDefault();

					// No LSBFIRST keeps the register's own bit order; a true value lists bits from
					// the lowest address up, anything else from the highest down.
					if (_lsbfirst == null)
						_orderedBits = _register.Bits;
					else if (_lsbfirst.Value.StringToBool(false))
						_orderedBits = _register.Bits.OrderBy(_bit => _bit.Address);
					else
						_orderedBits = _register.Bits.OrderByDescending(_bit => _bit.Address);

					foreach (var _bit in _orderedBits)
					{
						ConnectBit(_bit, "$BITDESC");
					}
				}
				catch (Exception _e)
				{
					exceptions.Add(_e);
				}
			}

			// The panel is installed only when no item failed.
			exceptions.ThrowIfNotEmpty();
			InstallBitsPanel();
		}
	}
}
