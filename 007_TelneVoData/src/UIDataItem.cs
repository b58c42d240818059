/*
 * Concrete item type bound to UIData; it forwards the four-argument constructor that Create calls.
 */
using TelneVo.Library;

namespace TelneVo.Data
{
	public class UIDataItem : UIDataItem<UIData, UIDataItem>
	{
		public UIDataItem(UIData site, UIDataItem parent, string name, string value)
			: base(site, parent, name, value)
		{
		}
	}
}
