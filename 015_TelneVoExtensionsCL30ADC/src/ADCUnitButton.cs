/*
 * Holds unit names with their factors and shows the selected name on a button. Each click moves to
 * the next unit and wraps from the last back to the first. A change of selection updates the text
 * and raises SelectedMemberChanged. Until a unit is selected, the name is empty and the factor is
 * 1.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;


namespace TelneVo.Extensions.ADC
{
	/// <summary>
	/// A button showing the selected unit of an ADC row; each click selects the next unit. Every
	/// unit (member) carries the factor its values are multiplied by.
	/// </summary>
	[ToolboxItem(false)]
	public class ADCUnitButton : UserControl
	{
		private List<KeyValuePair<string, double>> m_Members = new List<KeyValuePair<string, double>>();
		/// <summary>
		/// -1 means nothing is selected. DefaultMemberName must be set after AddMembers, because a
		/// name not in the list finds -1 and is ignored.
		/// </summary>
		private int m_SelectedIndex = -1;
		private Button m_Button = new Button();

		public event EventHandler SelectedMemberChanged;

		[Browsable(false)] public string DefaultMemberName
		{
			set { select(m_Members.FindIndex(_member => _member.Key == value)); }
		}

		[Browsable(false)] public string SelectedMemberName
		{
			get { return m_SelectedIndex < 0 ? string.Empty : m_Members[m_SelectedIndex].Key; }
		}

		[Browsable(false)] public double SelectedMemberValue
		{
			get { return m_SelectedIndex < 0 ? 1 : m_Members[m_SelectedIndex].Value; }
		}

		public ADCUnitButton()
		{
			m_Button.Dock = DockStyle.Fill;
			// With three members at index 2, the next index is (2+1)%3 = 0. From -1, the first
			// click selects index 0.
			m_Button.Click += (_sender, _e) => select(m_Members.Count == 0 ? -1 : (m_SelectedIndex + 1) % m_Members.Count);
			Controls.Add(m_Button);
		}

		public void AddMembers(params KeyValuePair<string, double>[] members)
		{
			m_Members.AddRange(members);
		}

		private void select(int index)
		{
			// Reselecting the current index raises no event.
			if (index < 0 || index == m_SelectedIndex)
				return;
			m_SelectedIndex = index;
			m_Button.Text = SelectedMemberName;
			SelectedMemberChanged?.Invoke(this, EventArgs.Empty);
		}
	}
}
