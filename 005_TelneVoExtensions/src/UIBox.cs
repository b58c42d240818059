using System;
using System.Linq;
using System.Windows.Forms;

using AlraVio;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Setup;

namespace TelneVo.Extensions
{
	/// <summary>
	/// The page of the UI boxes of the EXT@UIBOX table: each box is placed by its TAB and CELL
	/// properties into a tab, a row and a cell.
	/// </summary>
	public class UIBox : ExtClientExtUIDataBased
	{
		public class Tab : UIBoxLayout<Tab, Row, BitBox>.Tab
		{
			public Tab() : base(null) { }
		}

		public class Row : UIBoxLayout<Tab, Row, BitBox>.Row
		{
		}

		private MaximTabControl m_TabControl = new MaximTabControl();

		protected override MaximTabControl TabControlOfSubPages { get { return m_TabControl; } }

		public UIBox()
		{
			m_TabControl.Dock = DockStyle.Fill;
			Controls.Add(m_TabControl);
			AddSelectedSubPageChangedListener(m_TabControl);
		}

		/// <summary>
		/// Only a table that holds UI boxes makes this page.
		/// </summary>
		public override bool Prereq(string id)
		{
			return base.Prereq(id) && ExtUIData.Keys.Any(UIBoxFactory.IsUIBoxKey);
		}

		/// <summary>
		/// A box that cannot be made is logged and left out; the others still show.
		/// </summary>
		public override void Initialize()
		{
			var _layout = new UIBoxLayout<Tab, Row, BitBox>();
			foreach (var _entry in ExtUIData.Where(_entry => UIBoxFactory.IsUIBoxKey(_entry.Key)))
			{
				try
				{
					var _box = UIBoxFactory.Create(_entry.Key, _entry.Value);
					_layout.AddUIBox(_box.Property, _box);
				}
				catch (Exception _e)
				{
					AppData.DataLoadLog.ErrorLine(_e, "Failed to create UI box \"{0}\" of \"{1}\".", _entry.Key, ID);
				}
			}

			m_TabControl.SuspendLayout();
			foreach (var _tab in _layout.Tabs.Visible())
			{
				var _tabPanel = _tab.CreateTabPanel();
				_tabPanel.AutoSize = true;
				_tabPanel.Dock = DockStyle.Top;
				var _tabPage = new TabPage(_tab.Name ?? "") { AutoScroll = true };
				_tabPage.Controls.Add(_tabPanel);
				m_TabControl.TabPages.Add(_tabPage);
			}
			m_TabControl.ResumeLayout(false);
			m_TabControl.PerformLayout();
		}
	}
}
