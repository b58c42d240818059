using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using Microsoft.VisualBasic.CompilerServices;

namespace MAX17320
{
    [DesignerGenerated()]
    public class SplashScreen : Form
    {
        /// <summary>
        /// When true the form runs in timed mode: the OK button is hidden and the Shown handler
        /// starts the close timer.
        /// </summary>
        public bool startup;
        /// <summary>
        /// Close delay in milliseconds, passed as the System.Timers.Timer interval, which must be
        /// positive or the timer constructor throws.
        /// </summary>
        public int displaytime;
        internal Label ApplicationTitle;
        internal Label Version;
        internal Label CopyRight;
        internal PictureBox PictureBox1;
        internal LinkLabel LinkLabel1;
        internal Label Label1;
        internal Label Label2;
        internal LinkLabel LinkLabel2;
        internal PictureBox PictureBox2;
        internal AlraVio.MaximCheckBox SplashCheckBox;
        internal AlraVio.MaximButton SplashBtn;
        internal Label Label4;
        internal Label Label3;
        /// <summary>
        /// Two-way flag: read on Load to seed the checkbox, then rewritten by every checkbox
        /// change.
        /// </summary>
        public bool disable = false;
        private System.ComponentModel.Container components = null;

        public SplashScreen()
        {
            InitializeComponent();
        }

        private void SplashScreen_Load(object sender, EventArgs e)
        {
            // If the splash is disabled and this is the startup display, the form is closed during
            // Load, before it is shown.
            if (disable)
            {
                if (startup == true)
                {
                    this.Close();
                }
            }

            // Making these controls children of the background picture lets their transparent
            // backgrounds show the image instead of the form's white background; the checkbox and
            // button stay on the form.
            ApplicationTitle.Parent = PictureBox1;
            PictureBox2.Parent = PictureBox1;
            CopyRight.Parent = PictureBox1;
            Version.Parent = PictureBox1;
            Label1.Parent = PictureBox1;
            Label2.Parent = PictureBox1;
            LinkLabel1.Parent = PictureBox1;
            LinkLabel2.Parent = PictureBox1;

            // Setting Checked raises CheckedChanged, which writes the same value back into
            // disable.
            if (disable == true)
            {
                SplashCheckBox.Checked = true;
            }

            else
            {
                SplashCheckBox.Checked = false;
            }

            if (startup)
            {
                SplashBtn.Hide();
            }

            else
            {
                SplashBtn.Show();
            }

            // ProductVersion comes from the assembly's version information and replaces the
            // designer's placeholder text.
            Version.Text = "Version: " + ProductVersion;

            CopyRight.Text = "Sample Semiconductor Corp.";
        }

        private void SplashScreen_Display(object sender, EventArgs e)
        {
            System.Timers.Timer closeTimer = null;
            if (startup)
            {
                closeTimer = new System.Timers.Timer(displaytime);
                // Marshals Elapsed onto the form's UI thread, so Close runs on the thread that
                // owns the form.
                closeTimer.SynchronizingObject = this;
                // The click handler's EventArgs parameter also accepts ElapsedEventArgs, so one
                // handler serves both the OK button and the timer.
                closeTimer.Elapsed += SplashBtn_Click;
                closeTimer.Start();
            }
        }

        private void SplashBtn_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void SplashCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            disable = SplashCheckBox.Checked;
        }

        private void LinkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("mailto:support@vendor.example");
        }

        private void LinkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://vendor.example");
        }

        [DebuggerNonUserCode()]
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

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(SplashScreen));
            ApplicationTitle = new Label();
            CopyRight = new Label();
            Version = new Label();
            PictureBox1 = new PictureBox();
            LinkLabel1 = new LinkLabel();
            Label1 = new Label();
            Label2 = new Label();
            LinkLabel2 = new LinkLabel();
            PictureBox2 = new PictureBox();
            SplashCheckBox = new AlraVio.MaximCheckBox();
            SplashBtn = new AlraVio.MaximButton();
            Label4 = new Label();
            Label3 = new Label();
            ((ISupportInitialize)PictureBox1).BeginInit();
            ((ISupportInitialize)PictureBox2).BeginInit();
            SuspendLayout();
            //
            // ApplicationTitle
            //
            ApplicationTitle.Anchor = AnchorStyles.None;
            ApplicationTitle.BackColor = Color.Transparent;
            ApplicationTitle.Font = new Font("Arial", 15.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            ApplicationTitle.ForeColor = Color.FromArgb(108, 111, 112);
            ApplicationTitle.ImageAlign = ContentAlignment.TopCenter;
            ApplicationTitle.Location = new Point(80, 43);
            ApplicationTitle.Name = "ApplicationTitle";
            ApplicationTitle.Size = new Size(311, 44);
            ApplicationTitle.TabIndex = 0;
            ApplicationTitle.Text = "ModelGauge m5 Fuel Gauge";
            ApplicationTitle.TextAlign = ContentAlignment.MiddleLeft;
            //
            // CopyRight
            //
            CopyRight.Anchor = AnchorStyles.None;
            CopyRight.BackColor = Color.Transparent;
            CopyRight.Font = new Font("Arial", 9.75F);
            CopyRight.Location = new Point(34, 151);
            CopyRight.Name = "CopyRight";
            CopyRight.Size = new Size(338, 21);
            CopyRight.TabIndex = 7;
            CopyRight.Text = "Copyright";
            //
            // Version
            //
            Version.Anchor = AnchorStyles.None;
            Version.BackColor = Color.Transparent;
            Version.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Version.Location = new Point(34, 130);
            Version.Name = "Version";
            Version.Size = new Size(352, 21);
            Version.TabIndex = 4;
            Version.Text = "MAXREFDES179 Battery Fuel Gauge, Version {0}.{1:00}";
            //
            // PictureBox1
            //
            PictureBox1.Image = (Image)resources.GetObject("PictureBox1.Image");
            PictureBox1.Location = new Point(0, 0);
            PictureBox1.Name = "PictureBox1";
            PictureBox1.Size = new Size(398, 320);
            PictureBox1.TabIndex = 8;
            PictureBox1.TabStop = false;
            //
            // LinkLabel1
            //
            LinkLabel1.AutoSize = true;
            LinkLabel1.BackColor = Color.Transparent;
            LinkLabel1.Font = new Font("Arial", 9.75F);
            LinkLabel1.LinkColor = Color.FromArgb(0, 174, 169);
            LinkLabel1.Location = new Point(100, 201);
            LinkLabel1.Name = "LinkLabel1";
            LinkLabel1.Size = new Size(163, 16);
            LinkLabel1.TabIndex = 9;
            LinkLabel1.TabStop = true;
            LinkLabel1.Text = "www.vendor.example";
            LinkLabel1.LinkClicked += LinkLabel1_LinkClicked;
            //
            // Label1
            //
            Label1.AutoSize = true;
            Label1.BackColor = Color.Transparent;
            Label1.Font = new Font("Arial", 9.75F);
            Label1.Location = new Point(34, 201);
            Label1.Name = "Label1";
            Label1.Size = new Size(60, 16);
            Label1.TabIndex = 10;
            Label1.Text = "Website:";
            //
            // Label2
            //
            Label2.AutoSize = true;
            Label2.BackColor = Color.Transparent;
            Label2.Font = new Font("Arial", 9.75F);
            Label2.Location = new Point(34, 235);
            Label2.Name = "Label2";
            Label2.Size = new Size(57, 16);
            Label2.TabIndex = 11;
            Label2.Text = "Support:";
            //
            // LinkLabel2
            //
            LinkLabel2.AutoSize = true;
            LinkLabel2.BackColor = Color.Transparent;
            LinkLabel2.Font = new Font("Arial", 9.75F);
            LinkLabel2.LinkColor = Color.FromArgb(0, 174, 169);
            LinkLabel2.Location = new Point(97, 235);
            LinkLabel2.Name = "LinkLabel2";
            LinkLabel2.Size = new Size(189, 16);
            LinkLabel2.TabIndex = 12;
            LinkLabel2.TabStop = true;
            LinkLabel2.Text = "support@vendor.example";
            LinkLabel2.LinkClicked += LinkLabel2_LinkClicked;
            //
            // PictureBox2
            //
            PictureBox2.BackColor = Color.Transparent;
            PictureBox2.Image = (Image)resources.GetObject("PictureBox2.Image");
            PictureBox2.Location = new Point(34, 46);
            PictureBox2.Name = "PictureBox2";
            PictureBox2.Size = new Size(38, 38);
            PictureBox2.SizeMode = PictureBoxSizeMode.CenterImage;
            PictureBox2.TabIndex = 13;
            PictureBox2.TabStop = false;
            //
            // SplashCheckBox
            //
            SplashCheckBox.AutoSize = true;
            SplashCheckBox.Font = new Font("Arial", 9.75F);
            SplashCheckBox.Location = new Point(34, 282);
            SplashCheckBox.Name = "SplashCheckBox";
            SplashCheckBox.Size = new Size(159, 20);
            SplashCheckBox.TabIndex = 14;
            SplashCheckBox.Text = "Disable Splash Screen";
            SplashCheckBox.UseVisualStyleBackColor = true;
            SplashCheckBox.CheckedChanged += SplashCheckBox_CheckedChanged;
            //
            // SplashBtn
            //
            SplashBtn.Location = new Point(297, 280);
            SplashBtn.Name = "SplashBtn";
            SplashBtn.Size = new Size(75, 23);
            SplashBtn.TabIndex = 15;
            SplashBtn.Text = "OK";
            SplashBtn.UseVisualStyleBackColor = true;
            SplashBtn.Click += SplashBtn_Click;
            //
            // Label4
            //
            Label4.Anchor = AnchorStyles.None;
            Label4.BackColor = Color.Transparent;
            Label4.Font = new Font("Arial", 9.75F);
            Label4.Location = new Point(34, 172);
            Label4.Name = "Label4";
            Label4.Size = new Size(338, 21);
            Label4.TabIndex = 17;
            Label4.Text = "All rights reserved.";
            //
            // Label3
            //
            Label3.Anchor = AnchorStyles.None;
            Label3.BackColor = Color.Transparent;
            Label3.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            Label3.Location = new Point(34, 100);
            Label3.Name = "Label3";
            Label3.Size = new Size(328, 19);
            Label3.TabIndex = 18;
            Label3.Text = "MAXREFDES179 Battery Fuel Gauge";
            //
            // SplashScreen
            //
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            ClientSize = new Size(398, 318);
            ControlBox = false;
            Controls.Add(Label3);
            Controls.Add(Label4);
            Controls.Add(SplashBtn);
            Controls.Add(SplashCheckBox);
            Controls.Add(ApplicationTitle);
            Controls.Add(PictureBox2);
            Controls.Add(LinkLabel2);
            Controls.Add(Label2);
            Controls.Add(Label1);
            Controls.Add(LinkLabel1);
            Controls.Add(CopyRight);
            Controls.Add(Version);
            Controls.Add(PictureBox1);
            Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "SplashScreen";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Load += SplashScreen_Load;
            Shown += SplashScreen_Display;
            ((ISupportInitialize)PictureBox1).EndInit();
            ((ISupportInitialize)PictureBox2).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
