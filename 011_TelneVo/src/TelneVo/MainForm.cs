using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using AlraVio;
using TelneVo.Extensions;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using TelneVo.Setup;
using TelneVo.User;

namespace TelneVo
{
    /// <summary>
    /// The host window: one page for each extension client found for the loaded product, their
    /// toolbar buttons, and the status strip of ExtServerForm.
    /// </summary>
    public class MainForm : ExtServerForm
    {
        private MaximTabControl m_TabControl = new MaximTabControl();
        private ScriptConsoleForm m_ScriptConsole;

        public MainForm()
        {
            SuspendLayout();
            Text = AppData.DisplayFullName;
            StartPosition = FormStartPosition.CenterScreen;

            var product = ProgramData.Header.MaximProductName;
            var clients = Program.CreateClients(UserConfigs.ExecParams.RegExplorerMode ? new[] { typeof(RegisterExplorerView) } : Program.FindExtClientTypes(AppDomain.CurrentDomain.BaseDirectory, product));
            if (clients.Any())
                AddClients(clients);
            AttachClients();
            GetReadyClients();

            m_TabControl.Dock = DockStyle.Fill;
            foreach (IPage page in Clients)
            {
                var tabPage = new TabPage(page.PageTitle);
                page.PageControl.Dock = DockStyle.Fill;
                tabPage.Controls.Add(page.PageControl);
                m_TabControl.TabPages.Add(tabPage);
            }
            Controls.Add(m_TabControl);
            InstallToolbarIfAvailable(this);
            // The script console opens from the toolbar, added here when no client gave one.
            var toolbar = Controls.OfType<ToolStrip>().FirstOrDefault(_strip => !(_strip is StatusStrip));
            if (toolbar == null) Controls.Add(toolbar = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top });
            toolbar.Items.Add("Script Console", null, (_sender, _e) => showScriptConsole());
            StatusStripVisible = IsStatusStripVisible();
            // Docking runs from the back: status strip, toolbar, then the pages fill the rest.
            SendStatusStripToBack();
            m_TabControl.BringToFront();

            ResumeLayout(false);
            PerformLayout();
        }

        private void showScriptConsole()
        {
            if (m_ScriptConsole == null) m_ScriptConsole = new ScriptConsoleForm { Owner = this };
            m_ScriptConsole.Show();
            m_ScriptConsole.Activate();
        }

        /// <summary>
        /// Errors and warnings of the start (data load, extensions) are shown once the window is up.
        /// </summary>
        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            if (AppData.DataLoadLog.ErrorCount + AppData.DataLoadLog.WarningCount > 0)
                InfoMsgBox.Show(this, string.Join(Environment.NewLine, AppData.DataLoadLog.Lines(DataLoadLogType.ERROR, DataLoadLogType.WARN)), "Data Load", "Warning", TelneVoFontType.Message);
        }
    }
}
