/*
 * Adds a "USB-C PD" tab to the MICOM extension control and fills it with a page built from the
 * extension's UI data.
 */
using System.Windows.Forms;
using System.ComponentModel;

using TelneVo.Library;
using ExtensionBase;
using ExtensionBase.UIData;
using TelneVo.Extensions.UIC_MICOM;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions.MQ81_UIC
{
    [ToolboxItem(false)]
    public class MQ81_UIC : UIC_MICOM.UIC_MICOM
  {
    private TabPage m_TabPageUSBCPD = new TabPage("USB-C PD");
    public MQ81_UIC()
    {
      // The tab is registered empty here; its content is only added later, in Initialize.
      this.ExTabPages.Add(this.m_TabPageUSBCPD);
    }

    public override void Initialize()
    {
      // Layout is suspended on this control, the tab collection and the page, then resumed
      // innermost first, so everything lays out once at the end.
      this.SuspendLayout();
      ExTabPages.SuspendLayout();
      base.Initialize();
      USBCPDPage page_USBCPD = new USBCPDPage(base.ExtUIData);
      page_USBCPD.SuspendLayout();
      page_USBCPD.AutoSize = true;
      page_USBCPD.Dock = DockStyle.Fill;
      this.m_TabPageUSBCPD.Controls.Add(page_USBCPD);
      page_USBCPD.ResumeLayout(false);
      page_USBCPD.PerformLayout();
      ExTabPages.ResumeLayout(false);
      ExTabPages.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }
  }
}
