/*
 * A picture box that shows one of three resource images, grey, green or red, as a status light,
 * starting grey. Each setter swaps the image and updates a single flag, so isGreen reports only
 * whether the last call was setToGreen.
 */
using System.Drawing;
using Microsoft.VisualBasic;

namespace MAX17320
{
    public class StatusIndicator : System.Windows.Forms.PictureBox
    {
        /// <summary>
        /// True only after setToGreen; red and grey both clear it, so callers cannot tell those two
        /// states apart.
        /// </summary>
        private bool green;
        private System.ComponentModel.IContainer components = null;
        public StatusIndicator() : base()
        {
            InitializeComponent();
            this.Image = My.Resources.Resources.grey;
            green = false;
        }

        public StatusIndicator(System.ComponentModel.IContainer container)
        {
            // Registering with the container lets it be disposed along with its owner.
            container.Add(this);
            this.Image = My.Resources.Resources.grey;
            green = false;
            InitializeComponent();
        }

        public void setToGreen()
        {
            this.Image = My.Resources.Resources.green;
            green = true;
        }

        public void setToRed()
        {
            this.Image = My.Resources.Resources.red;
            green = false;
        }

        public void setToGrey()
        {
            this.Image = My.Resources.Resources.grey;
            green = false;
        }

        public bool isGreen()
        {
            return green;
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on explicit disposal, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
