using QuasaTra;
namespace AlraVio
{
    partial class RegisterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip2 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.hexMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.BinaryMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.decimalMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStrip2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip2
            // 
            this.contextMenuStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.hexMenuItem,
            this.BinaryMenuItem,
            this.decimalMenuItem});
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Size = new System.Drawing.Size(118, 70);
            // 
            // hexMenuItem
            // 
            this.hexMenuItem.Name = "hexMenuItem";
            this.hexMenuItem.Size = new System.Drawing.Size(117, 22);
            this.hexMenuItem.Text = "Hex";
            this.hexMenuItem.Click += new System.EventHandler(this.hexMenuItem_Click);
            // 
            // BinaryMenuItem
            // 
            this.BinaryMenuItem.Name = "BinaryMenuItem";
            this.BinaryMenuItem.Size = new System.Drawing.Size(117, 22);
            this.BinaryMenuItem.Text = "Binary";
            this.BinaryMenuItem.Click += new System.EventHandler(this.BinaryMenuItem_Click);
            // 
            // decimalMenuItem
            // 
            this.decimalMenuItem.Name = "decimalMenuItem";
            this.decimalMenuItem.Size = new System.Drawing.Size(117, 22);
            this.decimalMenuItem.Text = "Decimal";
            this.decimalMenuItem.Click += new System.EventHandler(this.decimalMenuItem_Click);
            // 
            // RegisterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "RegisterControl";
            this.Size = new System.Drawing.Size(650, 484);
            this.Load += new System.EventHandler(this.RegisterControl_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.MegaCellRegister_MouseClick);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.UserControl1_MouseMove);
            this.contextMenuStrip2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem hexMenuItem;
        private System.Windows.Forms.ToolStripMenuItem BinaryMenuItem;
        private System.Windows.Forms.ToolStripMenuItem decimalMenuItem;
        private System.Drawing.Bitmap memBitmap;
        public System.Windows.Forms.VScrollBar scrollBar;
        private int SCROLLBAR_WIDTH;
        private System.Drawing.Font bitNumberFont;
        private System.Drawing.Font bitValueFont;
        private System.Drawing.Font bitNameFont;
        private System.Drawing.Font bitDescFont;
        private System.Drawing.Font bitFormatHintFont;
        private System.Drawing.SolidBrush brushText;
        private System.Drawing.SolidBrush brushDescBackground;
        private System.Drawing.SolidBrush brushFullBackground;
        private System.Drawing.SolidBrush valueFormatHintBrush;
        private int totalHeight;
        private int scrollYOffset;
        private System.Drawing.Font largeFont;
        private System.Drawing.Font mediumFont;
        private System.Drawing.Color frameColor;
        private System.Drawing.Pen framePen;
        private System.Drawing.SolidBrush valueNormalBackground;
        private System.Drawing.SolidBrush valueSelectedBackground;
        private System.Drawing.Color titleBackgroundColor;
        private System.Drawing.SolidBrush titleBackgroundBrush;
        private System.Drawing.SolidBrush bitNumberBackgroundBrush;
        private System.Drawing.Color mouseHoverColor;
        private WriteRegisterCB _WriteRegister = null;
        private GetRegisterCB _GetRegister = null;
        private ReadRegisterCB _ReadRegister = null;
        private SendAllRegistersCB _SendAllRegisters = null;
        private Register currentRegister = null;
        private System.Windows.Forms.TextBox textBox = null;
        private BitInfo bitInfoEditing = null;
        private BitInfo bitInfoRightClick = null;
    }
}
