/*
 * A general-type bit box built from a box property and UI data items, whose read button is
 * labelled Refresh.
 */
using System.Collections.Generic;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions
{
	public class StatusBitBox : GeneralTypeBitBox
	{
		public StatusBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems): base(null, false, false, property, extUIDataItems)
		{
			this.ReadButtonText = "Refresh";
		}
	}
}
