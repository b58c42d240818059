/*
 * A caller fills the public text fields and config, calls setup to copy them onto the designer's
 * label and buttons and lay out zero to three buttons, then shows the form. Clicking a button
 * stores its number, 1 to 3, in result and closes the form. With config 0 every button is hidden
 * and a wait cursor is shown, so there is nothing to click and the form must be closed from code.
 */
using System;
using System.Windows.Forms;

namespace MAX17320
{
    public partial class MultiButtonForm : Form
    {
        public MultiButtonForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stays 0 unless a button was clicked, so 0 also means the form was closed from code.
        /// </summary>
        public int result = 0;
        public string formtext = "";
        public string messagetext = "";
        public string button1text = "";
        public string button2text = "";
        public string button3text = "";
        /// <summary>
        /// Selects the layout and is clamped to 0..3 by setup.
        /// </summary>
        public int config = 3;

        public void setup()
        {
            // Overrides the designer's CenterParent, so setup must run before the form is shown
            // for this to take effect.
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = formtext;
            MBFMessage.Text = messagetext;
            MBFButton1.Text = button1text;
            MBFButton2.Text = button2text;
            MBFButton3.Text = button3text;
            // Out-of-range values are clamped: -2 becomes 0 and 5 becomes 3.
            if(config<0){ config = 0; }
            if(config>3){ config = 3; }
            if(config==0)//no buttons with wait cursor
            {
                MBFButton1.Hide();
                MBFButton2.Hide();
                MBFButton3.Hide();
                // With the buttons hidden, the message moves down from 10 to 35 to sit nearer the
                // middle of the 117-pixel-high client area.
                MBFMessage.Top = 35;
                this.Cursor = Cursors.WaitCursor;
            }
            else if(config==1)//1 button Cancel
            {
                MBFButton1.Show();
                // 150 is the middle slot of the three-button layout, so a single button sits
                // centred.
                MBFButton1.Left = 150;
                MBFButton2.Hide();
                MBFButton3.Hide();
                MBFMessage.Top = 10;
                this.Cursor = Cursors.Default;
            }
            else if(config==2)//2 buttons
            {
                MBFButton1.Show();
                // Two 90-wide buttons at 85 and 205 leave a 30-pixel gap between them, roughly
                // centred in the 389-pixel client width.
                MBFButton1.Left = 85;
                MBFButton2.Show();
                MBFButton2.Left = 205;
                MBFButton3.Hide();
                MBFMessage.Top = 10;
                this.Cursor = Cursors.Default;
            }
            else if(config==3)//3 buttons
            {
                MBFButton1.Show();
                MBFButton1.Left = 30;
                MBFButton2.Show();
                MBFButton2.Left = 150;
                MBFButton3.Show();
                MBFButton3.Left = 270;
                MBFMessage.Top = 10;
                this.Cursor = Cursors.Default;
            }
        }

        private void Button1_Click(object sender, EventArgs e)
        {
            result = 1;
            Close();
        }

        private void Button2_Click(object sender, EventArgs e)
        {
            result = 2;
            Close();
        }

        private void Button3_Click(object sender, EventArgs e)
        {
            result = 3;
            Close();
        }
    }
}
