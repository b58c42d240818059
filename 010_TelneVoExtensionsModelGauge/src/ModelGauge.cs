using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

[assembly: TelneVo.Extensions.ExtensionAssemblyAttributes("PRODUCT=MAX17260")]

namespace TelneVo.Extensions.ModelGauge
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// The ModelGauge page: loads a model INI file into the fuel gauge (Load INI) or checks the
    /// gauge against it (Verify INI) through IniFile, on the EXT table that holds LDMDL_CONFIG.
    /// The file's title and device, the registers written and the outcome are shown.
    /// </summary>
    public class ModelGauge : ExtClientExtUIDataBased
    {
        private Button m_LoadButton = new Button() { Text = "Load INI", AutoSize = true };
        private Button m_VerifyButton = new Button() { Text = "Verify INI", AutoSize = true };
        private Label m_TitleLabel = new Label() { AutoSize = true };
        private Label m_DeviceLabel = new Label() { AutoSize = true };
        private ListBox m_ReportList = new ListBox() { Dock = DockStyle.Fill, IntegralHeight = false };

        public ModelGauge()
        {
            FlowLayoutPanel top = new FlowLayoutPanel() { Dock = DockStyle.Top, AutoSize = true, FlowDirection = FlowDirection.TopDown };
            FlowLayoutPanel buttons = new FlowLayoutPanel() { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { m_LoadButton, m_VerifyButton });
            top.Controls.AddRange(new Control[] { buttons, m_TitleLabel, m_DeviceLabel });
            Controls.Add(m_ReportList);
            Controls.Add(top);
            m_LoadButton.Click += (_sender, _e) => pickAndRun(false);
            m_VerifyButton.Click += (_sender, _e) => pickAndRun(true);
            showFile(null);
        }

        public override bool Prereq(string id)
        {
            return base.Prereq(id) && ExtUIData.ContainsKey("LDMDL_CONFIG");
        }

        public override void Initialize()
        {
            base.Initialize();
            HAL.Initialize(ExtUIData);
            ModelData.Initialize(ExtUIData);
        }

        /// <summary>
        /// Parses the INI file, then writes and verifies it (or only verifies it) on the gauge
        /// behind a progress box; what IniFile and HAL report, and any refusal, go to the list.
        /// </summary>
        public void RunIniFile(string path, bool verifyOnly)
        {
            m_ReportList.Items.Clear();
            showFile(null);
            try
            {
                IniFile iniFile = new IniFile(path);
                showFile(iniFile);
                iniFile.IniRegisterWritten += (_sender, _e) =>
                    report(_e.Register.Name + " = " + _e.Register.IntValue.HexStringPrefixed0x(16));
                iniFile.WriteAndVerify(ParentForm, verifyOnly);
                report((verifyOnly ? "Verified " : "Loaded ") + Path.GetFileName(path));
                if (!verifyOnly && HAL.IsBitDeasserted(HAL.PORBitItemName))
                    report("POR cleared");
            }
            catch (Exception ex)
            {
                report("Failed: " + ex.Message);
            }
        }

        protected override void HandleCmodCommConnected()
        {
            m_LoadButton.Enabled = m_VerifyButton.Enabled = true;
        }

        protected override void HandleCmodCommDisconnected()
        {
            m_LoadButton.Enabled = m_VerifyButton.Enabled = false;
        }

        private void pickAndRun(bool verifyOnly)
        {
            using (OpenFileDialog dialog = new OpenFileDialog() { Filter = "INI files (*.ini)|*.ini|All files (*.*)|*.*" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    RunIniFile(dialog.FileName, verifyOnly);
            }
        }

        private void showFile(IniFile iniFile)
        {
            m_TitleLabel.Text = "Title: " + (iniFile == null ? "" : iniFile.Title);
            m_DeviceLabel.Text = "Device: " + (iniFile == null ? "" : iniFile.Device);
        }

        private void report(string text)
        {
            foreach (string line in text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None))
                GUIThreading.BestInvokeAsync(m_ReportList, () => m_ReportList.TopIndex = m_ReportList.Items.Add(line));
        }
    }
}
