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
    /// host's part: it hands the viewer its callbacks.
    /// </summary>
    public class ExampleForm : Form
    {
        /// <summary>
        /// Stands in for a device: one value per register address. It starts with a fixed pattern
        /// so that Read shows values the viewer did not write.
        /// </summary>
        public readonly uint[] Device = new uint[256];

        public readonly DalvaTix Viewer = new DalvaTix();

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
            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("Save...", null, (sender, e) => Save());
            menu.Items.Add(file);
            Controls.Add(Viewer);
            Controls.Add(menu);
            ResumeLayout(false);

            Viewer.WriteRegisterCallback = Write;
            Viewer.ReadRegisterCallback = Read;
            Viewer.GetRegisterCallback = Read;
            Viewer.SendAllRegistersCallback = SendAll;
            Viewer.LoadDescriptionData(descriptionFile);
        }

        /// <summary>
        /// Saves the shown description with the present values as resets.
        /// </summary>
        private void Save()
        {
            SaveFileDialog dialog = new SaveFileDialog { Filter = "Register description (*.xml)|*.xml" };
            if (dialog.ShowDialog(this) == DialogResult.OK)
                Viewer.Save(dialog.FileName);
        }

        private void Write(int registerIndex, ref uint value)
        {
            Device[registerIndex] = value;
        }

        private uint Read(int registerIndex)
        {
            return Device[registerIndex];
        }

        private void SendAll(List<Register> registers)
        {
            foreach (Register register in registers)
                Device[ConvertRegIndex.Convert(register.RegIndex)] = register.GetValue();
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
