/*
 * Concrete collection that pairs UIData with UIDataItem and passes names or tables to the generic
 * base.
 */
using System.Data;
using TelneVo.Library;

namespace TelneVo.Data
{
	public class UIData : UIData<UIData, UIDataItem>
	{
		public UIData(string name)
			: base(name)
		{
		}

		public UIData(DataTable dataTable)
			: base(dataTable)
		{
		}
	}
}
