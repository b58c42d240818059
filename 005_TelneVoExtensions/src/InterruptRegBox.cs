/*
 * Builds an interrupt bit panel by pairing each bit of the INTREG register with the MASKREG and
 * CLRREG bits at the same start index, then installs that panel.
 */
using System;
using System.Collections.Generic;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
	public class InterruptRegBox : InterruptTypeBitBox
	{
		public InterruptRegBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems) : base(property, extUIDataItems)
		{
		}

		protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
		{
			// Failures are gathered per bit, so every bit is attempted before ThrowIfNotEmpty
			// reports them together.
			List<Exception> exList = new List<Exception>();

			ExtUIDataItem intRegItem   = extUIDataItems.NamedSingle("INTREG");
			ExtUIDataItem maskRegItem  = extUIDataItems.NamedSingle("MASKREG");
			ExtUIDataItem clearRegItem = extUIDataItems.NamedSingle("CLRREG");

			foreach (var bit in intRegItem[0].ValueToRegister().Bits)
			{
				try
				{
					int intRegValue = intRegItem[1].Int32Value;
					// A null MASKREG or CLRREG item passes null bits and a value of 1.
					ConnectBits("$BITDESC", bit, maskRegItem?[0].ValueToRegister()[bit.StartBitIndex()], clearRegItem?[0].ValueToRegister()[bit.StartBitIndex()], intRegValue, maskRegItem?[1].Int32Value ?? 1, clearRegItem?[1].Int32Value ?? 1);
				}
				catch (Exception ex)
				{
					exList.Add(ex);
				}
			}

			exList.ThrowIfNotEmpty();

			InstallBitsPanel();
		}
	}
}
