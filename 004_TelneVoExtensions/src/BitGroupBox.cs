/*
 * A group box that holds at most one BitTableLayoutPanel as its only child and shows that panel's
 * table name as its caption. Assigning a panel unhooks and removes the previous one, then docks
 * and subscribes the new one. The caption is refreshed right away and again on every later
 * TableNameChanged event.
 */
using TelneVo.Library.GUI;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;


namespace TelneVo.Extensions
{
  [ToolboxBitmap(typeof(System.Windows.Forms.GroupBox))]
  public class BitGroupBox : TelneVo.Library.GUI.GroupBox
  {
    #region

    // 속성 은닉
    private new ControlCollection Controls
    {
      get { return base.Controls; }
    }

    #endregion

    #region 속성

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public BitTableLayoutPanel BitTableLayoutPanel
    {
      get
      {
        if (this.Controls.Count <= 0)
        {
          return null;
        }

        // The cast relies on the setter, which only ever adds a BitTableLayoutPanel here.
        return (BitTableLayoutPanel)this.Controls[0];
      }
      set
      {
        this.SuspendLayout();

        // Unsubscribing before clearing stops a removed panel from still rewriting this caption.
        if (this.Controls.Count > 0)
        {
          ((BitTableLayoutPanel)this.Controls[0]).TableNameChanged -= this.onBitTableLayoutPanelTableNameChanged;
          this.Controls.Clear();
        }

        // 새 소자를 영역에 추가함...
        if (value != null)
        {
          value.SuspendLayout();
          value.AutoSize = true;
          value.Dock = DockStyle.Fill;
          value.Margin = Padding.Empty;

          value.TableNameChanged += this.onBitTableLayoutPanelTableNameChanged;

          this.Controls.Add(value);

          value.ResumeLayout(false);
          value.PerformLayout();
        }

        // 테이블 이름 설정을 위해 강제적으로 이름 다시 설정...
        this.handleBitTableLayoutPanelTableNameChanged();

        this.ResumeLayout(false);
        this.PerformLayout();
      }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public new string Text
    {
      get { return base.Text; }
      // The setter is private, so only the panel's table name can set the caption.
      private set { base.Text = value; }
    }

    #endregion

    private void handleBitTableLayoutPanelTableNameChanged()
    {
      // Without a panel, for example after assigning null, the caption becomes null.
      this.Text =
        this.BitTableLayoutPanel != null ?
        this.BitTableLayoutPanel.TableName : null;
    }

    private void onBitTableLayoutPanelTableNameChanged(object sender, System.EventArgs e)
    {
      this.handleBitTableLayoutPanelTableNameChanged();
    }
  }
}
