using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AlraVio;
using QuasaTra;

namespace AlraVioExample
{
    /// <summary>
    /// Shows the register-map viewer DalvaTix on the description RegisterMap.xml, playing the
    /// host's part: it hands the viewer its callbacks and logs each call.
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// Stands in for a device: one value per register address. It starts with a fixed pattern
        /// so that Read shows values the viewer did not write.
        /// </summary>
        public readonly uint[] Device = new uint[256];

        public readonly DalvaTix Viewer = new DalvaTix();
        private readonly ListBox log = new ListBox();

        public ExampleForm(string descriptionFile)
        {
            for (int i = 0; i < Device.Length; i++)
                Device[i] = (uint)(0x11 * i);

            SuspendLayout();
            Text = "AlraVio example: DalvaTix";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(960, 700);
            Viewer.Dock = DockStyle.Fill;
            log.Dock = DockStyle.Bottom;
            log.Height = 100;
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Open...", null, (sender, e) => OpenOrSave(new OpenFileDialog()));
            file.DropDownItems.Add("Save...", null, (sender, e) => OpenOrSave(new SaveFileDialog()));
            menu.Items.Add(file);
            Controls.Add(Viewer);
            Controls.Add(log);
            Controls.Add(menu);
            ResumeLayout(false);

            Viewer.WriteRegisterCallback = Write;
            Viewer.ReadRegisterCallback = Read;
            Viewer.GetRegisterCallback = Read;
            Viewer.SendAllRegistersCallback = SendAll;
            Viewer.LoadDescriptionData(descriptionFile);
        }

        /// <summary>
        /// Loads a register description, or saves the shown one with the present values as resets.
        /// </summary>
        private void OpenOrSave(FileDialog dialog)
        {
            dialog.Filter = "Register description (*.xml)|*.xml";
            if (dialog.ShowDialog(this) != DialogResult.OK) return;
            if (dialog is SaveFileDialog)
                Viewer.Save(dialog.FileName);
            else
                Viewer.LoadDescriptionData(dialog.FileName);
            Log((dialog is SaveFileDialog ? "saved " : "loaded ") + dialog.FileName);
        }

        private void Log(string text)
        {
            log.Items.Add(text);
            log.TopIndex = log.Items.Count - 1;
        }

        private void Write(int registerIndex, ref uint value)
        {
            Device[registerIndex] = value;
            Log(string.Format("write 0x{0:X2} = 0x{1:X}", registerIndex, value));
        }

        private uint Read(int registerIndex)
        {
            Log(string.Format("read 0x{0:X2} -> 0x{1:X}", registerIndex, Device[registerIndex]));
            return Device[registerIndex];
        }

        private void SendAll(List<Register> registers)
        {
            foreach (Register register in registers)
                Device[ConvertRegIndex.Convert(register.RegIndex)] = register.GetValue();
            Log(string.Format("send all: {0} registers", registers.Count));
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            string file = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RegisterMap.xml");
            Application.Run(new ExampleForm(file));
        }
    }
}
