namespace MAX17320
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class MultiButtonForm : global::System.Windows.Forms.Form
    {
        [global::System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }

            finally
            {
                base.Dispose(disposing);
            }
        }

        private global::System.ComponentModel.Container components = null;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [global::System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(MultiButtonForm));
            MBFMessage = new global::System.Windows.Forms.Label();
            MBFButton1 = new AlraVio.MaximButton();
            MBFButton2 = new AlraVio.MaximButton();
            MBFButton3 = new AlraVio.MaximButton();
            SuspendLayout();
            // 
            // MBFMessage
            // 
            MBFMessage.Font = new global::System.Drawing.Font("Arial", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            MBFMessage.Location = new global::System.Drawing.Point(12, 10);
            MBFMessage.Name = "MBFMessage";
            MBFMessage.Size = new global::System.Drawing.Size(365, 34);
            MBFMessage.TabIndex = 17;
            MBFMessage.Text = "MultiButton Form Message";
            MBFMessage.TextAlign = global::System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MBFButton1
            // 
            this.MBFButton1.Font = new global::System.Drawing.Font("Arial", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.MBFButton1.Location = new global::System.Drawing.Point(30, 61);
            this.MBFButton1.Margin = new global::System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MBFButton1.Name = "MBFButton1";
            this.MBFButton1.Size = new global::System.Drawing.Size(90, 32);
            this.MBFButton1.TabIndex = 16;
            this.MBFButton1.Text = "Button1";
            this.MBFButton1.UseVisualStyleBackColor = true;
            this.MBFButton1.Click += new global::System.EventHandler(this.Button1_Click);
            // 
            // MBFButton2
            // 
            this.MBFButton2.Font = new global::System.Drawing.Font("Arial", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.MBFButton2.Location = new global::System.Drawing.Point(150, 61);
            this.MBFButton2.Margin = new global::System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MBFButton2.Name = "MBFButton2";
            this.MBFButton2.Size = new global::System.Drawing.Size(90, 32);
            this.MBFButton2.TabIndex = 18;
            this.MBFButton2.Text = "Button2";
            this.MBFButton2.UseVisualStyleBackColor = true;
            this.MBFButton2.Click += new global::System.EventHandler(this.Button2_Click);
            // 
            // MBFButton3
            // 
            this.MBFButton3.Font = new global::System.Drawing.Font("Arial", 11.25f, global::System.Drawing.FontStyle.Regular, global::System.Drawing.GraphicsUnit.Point, (byte)0);
            this.MBFButton3.Location = new global::System.Drawing.Point(270, 61);
            this.MBFButton3.Margin = new global::System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MBFButton3.Name = "MBFButton3";
            this.MBFButton3.Size = new global::System.Drawing.Size(90, 32);
            this.MBFButton3.TabIndex = 19;
            this.MBFButton3.Text = "Button3";
            this.MBFButton3.UseVisualStyleBackColor = true;
            this.MBFButton3.Click += new global::System.EventHandler(this.Button3_Click);
            // 
            // MultiButtonForm
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = global::System.Drawing.Color.White;
            this.ClientSize = new global::System.Drawing.Size(389, 117);
            this.ControlBox = false;
            this.Controls.Add(this.MBFButton3);
            this.Controls.Add(this.MBFButton2);
            this.Controls.Add(this.MBFMessage);
            this.Controls.Add(this.MBFButton1);
            this.Icon = (global::System.Drawing.Icon)resources.GetObject("$this.Icon");
            this.Name = "MultiButtonForm";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "MultiButton Form";
            this.ResumeLayout(false);
        }

        internal global::System.Windows.Forms.Label MBFMessage;
        internal AlraVio.MaximButton MBFButton1;
        internal AlraVio.MaximButton MBFButton2;
        internal AlraVio.MaximButton MBFButton3;
    }
}
