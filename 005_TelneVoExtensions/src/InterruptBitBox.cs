/*
 * Turns unnamed data items into interrupt entries, each holding up to three bits (interrupt, mask,
 * clear) plus the values that mean detected, masked and cleared. Errors are collected per item and
 * raised before the panel is built.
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
	public class InterruptBitBox : InterruptTypeBitBox
	{
		public InterruptBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems) : base(property, extUIDataItems)
		{
		}

		protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
		{
			var exceptions = new List<Exception>();

			foreach (var _dataItem in extUIDataItems.NoNamed())
			{
				// Items need at least the bit group and the three match values; shorter items are
				// skipped silently.
				if (_dataItem.NumberOfChildren < 4)
					continue;

				try
				{
					var _intBits = _dataItem[0].ValueToBitGroup();
					var _intVal = _dataItem[1].Int32Value;
					var _maskVal = _dataItem[2].Int32Value;
					var _clrVal = _dataItem[3].Int32Value;

					var _name = (_dataItem.Children.Count() > 4) ? _dataItem[4].Value : null;
					// ElementAtOrDefault yields null for missing positions, so a two-bit group has
					// no clear bit.
					var _intBit = _intBits.ElementAtOrDefault(0);
					var _maskBit = _intBits.ElementAtOrDefault(1);
					var _clrBit = _intBits.ElementAtOrDefault(2);

					ConnectBits(_name, _intBit, _maskBit, _clrBit, _intVal, _maskVal, _clrVal);
				}
				catch (Exception _e)
				{
					exceptions.Add(_e);
				}
			}

			exceptions.ThrowIfNotEmpty();
			InstallBitsPanel();
		}
	}
}
