namespace Welrizo
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.SHAChallengeGroupBox = new AlraVio.WelrevexGroupBox();
            this.Label105 = new System.Windows.Forms.Label();
            this.Label104 = new System.Windows.Forms.Label();
            this.Label103 = new System.Windows.Forms.Label();
            this.Label102 = new System.Windows.Forms.Label();
            this.Label101 = new System.Windows.Forms.Label();
            this.Label100 = new System.Windows.Forms.Label();
            this.Label99 = new System.Windows.Forms.Label();
            this.Label98 = new System.Windows.Forms.Label();
            this.Label97 = new System.Windows.Forms.Label();
            this.Label95 = new System.Windows.Forms.Label();
            this.Label93 = new System.Windows.Forms.Label();
            this.Label92 = new System.Windows.Forms.Label();
            this.Label91 = new System.Windows.Forms.Label();
            this.Label90 = new System.Windows.Forms.Label();
            this.Label88 = new System.Windows.Forms.Label();
            this.TextBox7 = new System.Windows.Forms.TextBox();
            this.TextBox3 = new System.Windows.Forms.TextBox();
            this.ShaRandomizeChallengeBtn = new AlraVio.WelrevexButton();
            this.ROMIDHexBox0 = new System.Windows.Forms.TextBox();
            this.ROMIDHexBox1 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox8 = new System.Windows.Forms.TextBox();
            this.ROMIDHexBox2 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox9 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox1 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox2 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox7 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox0 = new System.Windows.Forms.TextBox();
            this.ROMIDHexBox3 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox3 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox5 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox4 = new System.Windows.Forms.TextBox();
            this.ChallengeHexBox6 = new System.Windows.Forms.TextBox();
            this.TextBox28 = new System.Windows.Forms.TextBox();
            this.TextBox29 = new System.Windows.Forms.TextBox();
            this.TextBox30 = new System.Windows.Forms.TextBox();
            this.TextBox31 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox2 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox1 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox3 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox8 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox9 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox4 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox5 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox6 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox7 = new System.Windows.Forms.TextBox();
            this.SHAAddrBox0 = new System.Windows.Forms.TextBox();
            this.SHASecretGroupBox = new AlraVio.WelrevexGroupBox();
            this.Label106 = new System.Windows.Forms.Label();
            this.Label11 = new System.Windows.Forms.Label();
            this.Label107 = new System.Windows.Forms.Label();
            this.SecretChangesTextBox = new System.Windows.Forms.TextBox();
            this.Label108 = new System.Windows.Forms.Label();
            this.SecretHexBox8 = new System.Windows.Forms.TextBox();
            this.Label109 = new System.Windows.Forms.Label();
            this.SecretHexBox9 = new System.Windows.Forms.TextBox();
            this.Label110 = new System.Windows.Forms.Label();
            this.SecretAddrBox8 = new System.Windows.Forms.TextBox();
            this.Label111 = new System.Windows.Forms.Label();
            this.SecretAddrBox9 = new System.Windows.Forms.TextBox();
            this.Label112 = new System.Windows.Forms.Label();
            this.SecretHexBox6 = new System.Windows.Forms.TextBox();
            this.Label113 = new System.Windows.Forms.Label();
            this.SecretHexBox7 = new System.Windows.Forms.TextBox();
            this.Label114 = new System.Windows.Forms.Label();
            this.SecretAddrBox6 = new System.Windows.Forms.TextBox();
            this.Label115 = new System.Windows.Forms.Label();
            this.SecretAddrBox7 = new System.Windows.Forms.TextBox();
            this.SecretHexBox4 = new System.Windows.Forms.TextBox();
            this.SecretHexBox5 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox4 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox5 = new System.Windows.Forms.TextBox();
            this.Label59 = new System.Windows.Forms.Label();
            this.TextBox6 = new System.Windows.Forms.TextBox();
            this.TextBox8 = new System.Windows.Forms.TextBox();
            this.SHAClearSecretBtn = new AlraVio.WelrevexButton();
            this.SecretHexBox1 = new System.Windows.Forms.TextBox();
            this.SecretHexBox2 = new System.Windows.Forms.TextBox();
            this.SecretHexBox0 = new System.Windows.Forms.TextBox();
            this.SecretHexBox3 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox2 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox1 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox3 = new System.Windows.Forms.TextBox();
            this.SecretAddrBox0 = new System.Windows.Forms.TextBox();
            this.SHACommandGroupBox = new AlraVio.WelrevexGroupBox();
            this.Label126 = new System.Windows.Forms.Label();
            this.Label127 = new System.Windows.Forms.Label();
            this.Label128 = new System.Windows.Forms.Label();
            this.Label129 = new System.Windows.Forms.Label();
            this.Label130 = new System.Windows.Forms.Label();
            this.Label131 = new System.Windows.Forms.Label();
            this.Label116 = new System.Windows.Forms.Label();
            this.Label60 = new System.Windows.Forms.Label();
            this.Label117 = new System.Windows.Forms.Label();
            this.TextBox47 = new System.Windows.Forms.TextBox();
            this.Label118 = new System.Windows.Forms.Label();
            this.ExpectedMAC15 = new System.Windows.Forms.TextBox();
            this.Label119 = new System.Windows.Forms.Label();
            this.ExpectedMAC8 = new System.Windows.Forms.TextBox();
            this.Label120 = new System.Windows.Forms.Label();
            this.ExpectedMAC9 = new System.Windows.Forms.TextBox();
            this.Label121 = new System.Windows.Forms.Label();
            this.ExpectedMAC10 = new System.Windows.Forms.TextBox();
            this.Label122 = new System.Windows.Forms.Label();
            this.ExpectedMAC1 = new System.Windows.Forms.TextBox();
            this.Label123 = new System.Windows.Forms.Label();
            this.ExpectedMAC2 = new System.Windows.Forms.TextBox();
            this.Label124 = new System.Windows.Forms.Label();
            this.ExpectedMAC7 = new System.Windows.Forms.TextBox();
            this.Label125 = new System.Windows.Forms.Label();
            this.ExpectedMAC0 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC3 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC5 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC4 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC6 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC11 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC13 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC12 = new System.Windows.Forms.TextBox();
            this.ExpectedMAC14 = new System.Windows.Forms.TextBox();
            this.TextBox9 = new System.Windows.Forms.TextBox();
            this.TextBox10 = new System.Windows.Forms.TextBox();
            this.ReportedMAC15 = new System.Windows.Forms.TextBox();
            this.ReportedMAC8 = new System.Windows.Forms.TextBox();
            this.ReportedMAC9 = new System.Windows.Forms.TextBox();
            this.ReportedMAC10 = new System.Windows.Forms.TextBox();
            this.ReportedMAC1 = new System.Windows.Forms.TextBox();
            this.ReportedMAC2 = new System.Windows.Forms.TextBox();
            this.ReportedMAC7 = new System.Windows.Forms.TextBox();
            this.ReportedMAC0 = new System.Windows.Forms.TextBox();
            this.ReportedMAC3 = new System.Windows.Forms.TextBox();
            this.ReportedMAC5 = new System.Windows.Forms.TextBox();
            this.ReportedMAC4 = new System.Windows.Forms.TextBox();
            this.ReportedMAC6 = new System.Windows.Forms.TextBox();
            this.ReportedMAC11 = new System.Windows.Forms.TextBox();
            this.ReportedMAC13 = new System.Windows.Forms.TextBox();
            this.ReportedMAC12 = new System.Windows.Forms.TextBox();
            this.ReportedMAC14 = new System.Windows.Forms.TextBox();
            this.TextBox27 = new System.Windows.Forms.TextBox();
            this.TextBox32 = new System.Windows.Forms.TextBox();
            this.TextBox33 = new System.Windows.Forms.TextBox();
            this.TextBox34 = new System.Windows.Forms.TextBox();
            this.TextBox35 = new System.Windows.Forms.TextBox();
            this.TextBox36 = new System.Windows.Forms.TextBox();
            this.TextBox37 = new System.Windows.Forms.TextBox();
            this.TextBox38 = new System.Windows.Forms.TextBox();
            this.TextBox39 = new System.Windows.Forms.TextBox();
            this.TextBox40 = new System.Windows.Forms.TextBox();
            this.TextBox41 = new System.Windows.Forms.TextBox();
            this.TextBox42 = new System.Windows.Forms.TextBox();
            this.TextBox43 = new System.Windows.Forms.TextBox();
            this.TextBox44 = new System.Windows.Forms.TextBox();
            this.TextBox45 = new System.Windows.Forms.TextBox();
            this.TextBox46 = new System.Windows.Forms.TextBox();
            this.SHAResultLabel = new System.Windows.Forms.Label();
            this.SHAcnsworiBtn = new AlraVio.WelrevexButton();
            this.SHAcmwriBtn = new AlraVio.WelrevexButton();
            this.SHAcmworiBtn = new AlraVio.WelrevexButton();
            this.SHAcnswriBtn = new AlraVio.WelrevexButton();
            this.SHAChallengeGroupBox.SuspendLayout();
            this.SHASecretGroupBox.SuspendLayout();
            this.SHACommandGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // SHAChallengeGroupBox
            // 
            this.SHAChallengeGroupBox.BackgroundColor = System.Drawing.Color.White;
            this.SHAChallengeGroupBox.Controls.Add(this.Label105);
            this.SHAChallengeGroupBox.Controls.Add(this.Label104);
            this.SHAChallengeGroupBox.Controls.Add(this.Label103);
            this.SHAChallengeGroupBox.Controls.Add(this.Label102);
            this.SHAChallengeGroupBox.Controls.Add(this.Label101);
            this.SHAChallengeGroupBox.Controls.Add(this.Label100);
            this.SHAChallengeGroupBox.Controls.Add(this.Label99);
            this.SHAChallengeGroupBox.Controls.Add(this.Label98);
            this.SHAChallengeGroupBox.Controls.Add(this.Label97);
            this.SHAChallengeGroupBox.Controls.Add(this.Label95);
            this.SHAChallengeGroupBox.Controls.Add(this.Label93);
            this.SHAChallengeGroupBox.Controls.Add(this.Label92);
            this.SHAChallengeGroupBox.Controls.Add(this.Label91);
            this.SHAChallengeGroupBox.Controls.Add(this.Label90);
            this.SHAChallengeGroupBox.Controls.Add(this.Label88);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox7);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox3);
            this.SHAChallengeGroupBox.Controls.Add(this.ShaRandomizeChallengeBtn);
            this.SHAChallengeGroupBox.Controls.Add(this.ROMIDHexBox0);
            this.SHAChallengeGroupBox.Controls.Add(this.ROMIDHexBox1);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox8);
            this.SHAChallengeGroupBox.Controls.Add(this.ROMIDHexBox2);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox9);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox1);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox2);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox7);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox0);
            this.SHAChallengeGroupBox.Controls.Add(this.ROMIDHexBox3);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox3);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox5);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox4);
            this.SHAChallengeGroupBox.Controls.Add(this.ChallengeHexBox6);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox28);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox29);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox30);
            this.SHAChallengeGroupBox.Controls.Add(this.TextBox31);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox2);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox1);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox3);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox8);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox9);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox4);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox5);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox6);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox7);
            this.SHAChallengeGroupBox.Controls.Add(this.SHAAddrBox0);
            this.SHAChallengeGroupBox.Location = new System.Drawing.Point(25, 37);
            this.SHAChallengeGroupBox.Name = "SHAChallengeGroupBox";
            this.SHAChallengeGroupBox.Size = new System.Drawing.Size(580, 389);
            this.SHAChallengeGroupBox.TabIndex = 282;
            this.SHAChallengeGroupBox.TabStop = false;
            this.SHAChallengeGroupBox.Text = "SHA Challenge / ROM ID";
            // 
            // Label105
            // 
            this.Label105.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label105.Location = new System.Drawing.Point(328, 330);
            this.Label105.Name = "Label105";
            this.Label105.Size = new System.Drawing.Size(89, 16);
            this.Label105.TabIndex = 296;
            this.Label105.Text = "ROMID3";
            this.Label105.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label104
            // 
            this.Label104.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label104.Location = new System.Drawing.Point(328, 309);
            this.Label104.Name = "Label104";
            this.Label104.Size = new System.Drawing.Size(89, 16);
            this.Label104.TabIndex = 295;
            this.Label104.Text = "ROMID2";
            this.Label104.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label103
            // 
            this.Label103.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label103.Location = new System.Drawing.Point(328, 288);
            this.Label103.Name = "Label103";
            this.Label103.Size = new System.Drawing.Size(89, 16);
            this.Label103.TabIndex = 294;
            this.Label103.Text = "ROMID1";
            this.Label103.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label102
            // 
            this.Label102.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label102.Location = new System.Drawing.Point(328, 267);
            this.Label102.Name = "Label102";
            this.Label102.Size = new System.Drawing.Size(89, 16);
            this.Label102.TabIndex = 293;
            this.Label102.Text = "ROMID0";
            this.Label102.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label101
            // 
            this.Label101.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label101.Location = new System.Drawing.Point(69, 267);
            this.Label101.Name = "Label101";
            this.Label101.Size = new System.Drawing.Size(89, 16);
            this.Label101.TabIndex = 292;
            this.Label101.Text = "Challenge5";
            this.Label101.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label100
            // 
            this.Label100.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label100.Location = new System.Drawing.Point(69, 288);
            this.Label100.Name = "Label100";
            this.Label100.Size = new System.Drawing.Size(89, 16);
            this.Label100.TabIndex = 291;
            this.Label100.Text = "Challenge6";
            this.Label100.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label99
            // 
            this.Label99.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label99.Location = new System.Drawing.Point(69, 307);
            this.Label99.Name = "Label99";
            this.Label99.Size = new System.Drawing.Size(89, 16);
            this.Label99.TabIndex = 290;
            this.Label99.Text = "Challenge7";
            this.Label99.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label98
            // 
            this.Label98.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label98.Location = new System.Drawing.Point(69, 328);
            this.Label98.Name = "Label98";
            this.Label98.Size = new System.Drawing.Size(89, 16);
            this.Label98.TabIndex = 289;
            this.Label98.Text = "Challenge8";
            this.Label98.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label97
            // 
            this.Label97.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label97.Location = new System.Drawing.Point(69, 350);
            this.Label97.Name = "Label97";
            this.Label97.Size = new System.Drawing.Size(89, 16);
            this.Label97.TabIndex = 288;
            this.Label97.Text = "Challenge9";
            this.Label97.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label95
            // 
            this.Label95.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label95.Location = new System.Drawing.Point(69, 245);
            this.Label95.Name = "Label95";
            this.Label95.Size = new System.Drawing.Size(89, 16);
            this.Label95.TabIndex = 287;
            this.Label95.Text = "Challenge4";
            this.Label95.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label93
            // 
            this.Label93.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label93.Location = new System.Drawing.Point(69, 224);
            this.Label93.Name = "Label93";
            this.Label93.Size = new System.Drawing.Size(89, 16);
            this.Label93.TabIndex = 286;
            this.Label93.Text = "Challenge3";
            this.Label93.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label92
            // 
            this.Label92.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label92.Location = new System.Drawing.Point(69, 203);
            this.Label92.Name = "Label92";
            this.Label92.Size = new System.Drawing.Size(89, 16);
            this.Label92.TabIndex = 285;
            this.Label92.Text = "Challenge2";
            this.Label92.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label91
            // 
            this.Label91.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label91.Location = new System.Drawing.Point(69, 182);
            this.Label91.Name = "Label91";
            this.Label91.Size = new System.Drawing.Size(89, 16);
            this.Label91.TabIndex = 284;
            this.Label91.Text = "Challenge1";
            this.Label91.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label90
            // 
            this.Label90.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label90.Location = new System.Drawing.Point(69, 161);
            this.Label90.Name = "Label90";
            this.Label90.Size = new System.Drawing.Size(89, 16);
            this.Label90.TabIndex = 283;
            this.Label90.Text = "Challenge0";
            this.Label90.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label88
            // 
            this.Label88.Location = new System.Drawing.Point(6, 32);
            this.Label88.Name = "Label88";
            this.Label88.Size = new System.Drawing.Size(568, 89);
            this.Label88.TabIndex = 282;
            this.Label88.Text = resources.GetString("Label88.Text");
            // 
            // TextBox7
            // 
            this.TextBox7.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox7.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox7.ForeColor = System.Drawing.Color.White;
            this.TextBox7.Location = new System.Drawing.Point(206, 137);
            this.TextBox7.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox7.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox7.MinimumSize = new System.Drawing.Size(60, 22);
            this.TextBox7.Name = "TextBox7";
            this.TextBox7.ReadOnly = true;
            this.TextBox7.Size = new System.Drawing.Size(60, 22);
            this.TextBox7.TabIndex = 279;
            this.TextBox7.TabStop = false;
            this.TextBox7.Text = "Hex";
            this.TextBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox3
            // 
            this.TextBox3.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox3.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox3.ForeColor = System.Drawing.Color.White;
            this.TextBox3.Location = new System.Drawing.Point(161, 137);
            this.TextBox3.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox3.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox3.Name = "TextBox3";
            this.TextBox3.ReadOnly = true;
            this.TextBox3.Size = new System.Drawing.Size(46, 22);
            this.TextBox3.TabIndex = 277;
            this.TextBox3.TabStop = false;
            this.TextBox3.Text = "Addr";
            this.TextBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ShaRandomizeChallengeBtn
            // 
            this.ShaRandomizeChallengeBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ShaRandomizeChallengeBtn.Location = new System.Drawing.Point(360, 190);
            this.ShaRandomizeChallengeBtn.Name = "ShaRandomizeChallengeBtn";
            this.ShaRandomizeChallengeBtn.Size = new System.Drawing.Size(165, 29);
            this.ShaRandomizeChallengeBtn.TabIndex = 17;
            this.ShaRandomizeChallengeBtn.Text = "Randomize Challenge";
            this.ShaRandomizeChallengeBtn.UseVisualStyleBackColor = true;
            this.ShaRandomizeChallengeBtn.Click += new System.EventHandler(this.ShaRandomizeChallengeBtn_Click);
            // 
            // ROMIDHexBox0
            // 
            this.ROMIDHexBox0.BackColor = System.Drawing.SystemColors.Window;
            this.ROMIDHexBox0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ROMIDHexBox0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ROMIDHexBox0.Location = new System.Drawing.Point(465, 266);
            this.ROMIDHexBox0.Margin = new System.Windows.Forms.Padding(0);
            this.ROMIDHexBox0.MaximumSize = new System.Drawing.Size(50, 20);
            this.ROMIDHexBox0.MinimumSize = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox0.Name = "ROMIDHexBox0";
            this.ROMIDHexBox0.ReadOnly = false;
            this.ROMIDHexBox0.Size = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox0.TabIndex = 255;
            this.ROMIDHexBox0.TabStop = false;
            this.ROMIDHexBox0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ROMIDHexBox1
            // 
            this.ROMIDHexBox1.BackColor = System.Drawing.SystemColors.Window;
            this.ROMIDHexBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ROMIDHexBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ROMIDHexBox1.Location = new System.Drawing.Point(465, 287);
            this.ROMIDHexBox1.Margin = new System.Windows.Forms.Padding(0);
            this.ROMIDHexBox1.MaximumSize = new System.Drawing.Size(50, 20);
            this.ROMIDHexBox1.MinimumSize = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox1.Name = "ROMIDHexBox1";
            this.ROMIDHexBox1.ReadOnly = false;
            this.ROMIDHexBox1.Size = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox1.TabIndex = 258;
            this.ROMIDHexBox1.TabStop = false;
            this.ROMIDHexBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox8
            // 
            this.ChallengeHexBox8.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox8.Location = new System.Drawing.Point(206, 328);
            this.ChallengeHexBox8.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox8.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox8.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox8.Name = "ChallengeHexBox8";
            this.ChallengeHexBox8.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox8.TabIndex = 9;
            this.ChallengeHexBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ROMIDHexBox2
            // 
            this.ROMIDHexBox2.BackColor = System.Drawing.SystemColors.Window;
            this.ROMIDHexBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ROMIDHexBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ROMIDHexBox2.Location = new System.Drawing.Point(465, 308);
            this.ROMIDHexBox2.Margin = new System.Windows.Forms.Padding(0);
            this.ROMIDHexBox2.MaximumSize = new System.Drawing.Size(50, 20);
            this.ROMIDHexBox2.MinimumSize = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox2.Name = "ROMIDHexBox2";
            this.ROMIDHexBox2.ReadOnly = false;
            this.ROMIDHexBox2.Size = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox2.TabIndex = 261;
            this.ROMIDHexBox2.TabStop = false;
            this.ROMIDHexBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox9
            // 
            this.ChallengeHexBox9.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox9.Location = new System.Drawing.Point(206, 349);
            this.ChallengeHexBox9.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox9.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox9.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox9.Name = "ChallengeHexBox9";
            this.ChallengeHexBox9.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox9.TabIndex = 10;
            this.ChallengeHexBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox1
            // 
            this.ChallengeHexBox1.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox1.Location = new System.Drawing.Point(206, 181);
            this.ChallengeHexBox1.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox1.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox1.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox1.Name = "ChallengeHexBox1";
            this.ChallengeHexBox1.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox1.TabIndex = 2;
            this.ChallengeHexBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox2
            // 
            this.ChallengeHexBox2.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox2.Location = new System.Drawing.Point(206, 202);
            this.ChallengeHexBox2.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox2.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox2.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox2.Name = "ChallengeHexBox2";
            this.ChallengeHexBox2.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox2.TabIndex = 3;
            this.ChallengeHexBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox7
            // 
            this.ChallengeHexBox7.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox7.Location = new System.Drawing.Point(206, 307);
            this.ChallengeHexBox7.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox7.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox7.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox7.Name = "ChallengeHexBox7";
            this.ChallengeHexBox7.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox7.TabIndex = 8;
            this.ChallengeHexBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox0
            // 
            this.ChallengeHexBox0.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox0.Location = new System.Drawing.Point(206, 160);
            this.ChallengeHexBox0.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox0.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox0.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox0.Name = "ChallengeHexBox0";
            this.ChallengeHexBox0.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox0.TabIndex = 1;
            this.ChallengeHexBox0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ROMIDHexBox3
            // 
            this.ROMIDHexBox3.BackColor = System.Drawing.SystemColors.Window;
            this.ROMIDHexBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ROMIDHexBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ROMIDHexBox3.Location = new System.Drawing.Point(465, 329);
            this.ROMIDHexBox3.Margin = new System.Windows.Forms.Padding(0);
            this.ROMIDHexBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.ROMIDHexBox3.MinimumSize = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox3.Name = "ROMIDHexBox3";
            this.ROMIDHexBox3.ReadOnly = false;
            this.ROMIDHexBox3.Size = new System.Drawing.Size(60, 22);
            this.ROMIDHexBox3.TabIndex = 264;
            this.ROMIDHexBox3.TabStop = false;
            this.ROMIDHexBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox3
            // 
            this.ChallengeHexBox3.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox3.Location = new System.Drawing.Point(206, 223);
            this.ChallengeHexBox3.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox3.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox3.Name = "ChallengeHexBox3";
            this.ChallengeHexBox3.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox3.TabIndex = 4;
            this.ChallengeHexBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox5
            // 
            this.ChallengeHexBox5.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox5.Location = new System.Drawing.Point(206, 265);
            this.ChallengeHexBox5.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox5.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox5.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox5.Name = "ChallengeHexBox5";
            this.ChallengeHexBox5.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox5.TabIndex = 6;
            this.ChallengeHexBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox4
            // 
            this.ChallengeHexBox4.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox4.Location = new System.Drawing.Point(206, 244);
            this.ChallengeHexBox4.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox4.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox4.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox4.Name = "ChallengeHexBox4";
            this.ChallengeHexBox4.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox4.TabIndex = 5;
            this.ChallengeHexBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ChallengeHexBox6
            // 
            this.ChallengeHexBox6.BackColor = System.Drawing.SystemColors.Window;
            this.ChallengeHexBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ChallengeHexBox6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ChallengeHexBox6.Location = new System.Drawing.Point(206, 286);
            this.ChallengeHexBox6.Margin = new System.Windows.Forms.Padding(0);
            this.ChallengeHexBox6.MaximumSize = new System.Drawing.Size(50, 20);
            this.ChallengeHexBox6.MinimumSize = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox6.Name = "ChallengeHexBox6";
            this.ChallengeHexBox6.Size = new System.Drawing.Size(60, 22);
            this.ChallengeHexBox6.TabIndex = 7;
            this.ChallengeHexBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox28
            // 
            this.TextBox28.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox28.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox28.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox28.ForeColor = System.Drawing.Color.White;
            this.TextBox28.Location = new System.Drawing.Point(420, 266);
            this.TextBox28.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox28.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox28.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox28.Name = "TextBox28";
            this.TextBox28.ReadOnly = true;
            this.TextBox28.Size = new System.Drawing.Size(46, 22);
            this.TextBox28.TabIndex = 253;
            this.TextBox28.TabStop = false;
            this.TextBox28.Text = "N/A";
            this.TextBox28.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox29
            // 
            this.TextBox29.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox29.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox29.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox29.ForeColor = System.Drawing.Color.White;
            this.TextBox29.Location = new System.Drawing.Point(420, 308);
            this.TextBox29.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox29.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox29.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox29.Name = "TextBox29";
            this.TextBox29.ReadOnly = true;
            this.TextBox29.Size = new System.Drawing.Size(46, 22);
            this.TextBox29.TabIndex = 259;
            this.TextBox29.TabStop = false;
            this.TextBox29.Text = "N/A";
            this.TextBox29.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox30
            // 
            this.TextBox30.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox30.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox30.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox30.ForeColor = System.Drawing.Color.White;
            this.TextBox30.Location = new System.Drawing.Point(420, 287);
            this.TextBox30.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox30.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox30.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox30.Name = "TextBox30";
            this.TextBox30.ReadOnly = true;
            this.TextBox30.Size = new System.Drawing.Size(46, 22);
            this.TextBox30.TabIndex = 256;
            this.TextBox30.TabStop = false;
            this.TextBox30.Text = "N/A";
            this.TextBox30.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox31
            // 
            this.TextBox31.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox31.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox31.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox31.ForeColor = System.Drawing.Color.White;
            this.TextBox31.Location = new System.Drawing.Point(420, 329);
            this.TextBox31.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox31.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox31.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox31.Name = "TextBox31";
            this.TextBox31.ReadOnly = true;
            this.TextBox31.Size = new System.Drawing.Size(46, 22);
            this.TextBox31.TabIndex = 262;
            this.TextBox31.TabStop = false;
            this.TextBox31.Text = "N/A";
            this.TextBox31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox2
            // 
            this.SHAAddrBox2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox2.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox2.Location = new System.Drawing.Point(161, 202);
            this.SHAAddrBox2.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox2.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox2.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox2.Name = "SHAAddrBox2";
            this.SHAAddrBox2.ReadOnly = true;
            this.SHAAddrBox2.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox2.TabIndex = 235;
            this.SHAAddrBox2.TabStop = false;
            this.SHAAddrBox2.Text = "0x0C2";
            this.SHAAddrBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox1
            // 
            this.SHAAddrBox1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox1.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox1.Location = new System.Drawing.Point(161, 181);
            this.SHAAddrBox1.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox1.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox1.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox1.Name = "SHAAddrBox1";
            this.SHAAddrBox1.ReadOnly = true;
            this.SHAAddrBox1.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox1.TabIndex = 232;
            this.SHAAddrBox1.TabStop = false;
            this.SHAAddrBox1.Text = "0x0C1";
            this.SHAAddrBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox3
            // 
            this.SHAAddrBox3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox3.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox3.Location = new System.Drawing.Point(161, 223);
            this.SHAAddrBox3.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox3.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox3.Name = "SHAAddrBox3";
            this.SHAAddrBox3.ReadOnly = true;
            this.SHAAddrBox3.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox3.TabIndex = 238;
            this.SHAAddrBox3.TabStop = false;
            this.SHAAddrBox3.Text = "0x0C3";
            this.SHAAddrBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox8
            // 
            this.SHAAddrBox8.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox8.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox8.Location = new System.Drawing.Point(161, 328);
            this.SHAAddrBox8.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox8.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox8.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox8.Name = "SHAAddrBox8";
            this.SHAAddrBox8.ReadOnly = true;
            this.SHAAddrBox8.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox8.TabIndex = 253;
            this.SHAAddrBox8.TabStop = false;
            this.SHAAddrBox8.Text = "0x0C8";
            this.SHAAddrBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox9
            // 
            this.SHAAddrBox9.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox9.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox9.Location = new System.Drawing.Point(161, 349);
            this.SHAAddrBox9.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox9.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox9.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox9.Name = "SHAAddrBox9";
            this.SHAAddrBox9.ReadOnly = true;
            this.SHAAddrBox9.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox9.TabIndex = 256;
            this.SHAAddrBox9.TabStop = false;
            this.SHAAddrBox9.Text = "0x0C9";
            this.SHAAddrBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox4
            // 
            this.SHAAddrBox4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox4.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox4.Location = new System.Drawing.Point(161, 244);
            this.SHAAddrBox4.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox4.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox4.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox4.Name = "SHAAddrBox4";
            this.SHAAddrBox4.ReadOnly = true;
            this.SHAAddrBox4.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox4.TabIndex = 241;
            this.SHAAddrBox4.TabStop = false;
            this.SHAAddrBox4.Text = "0x0C4";
            this.SHAAddrBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox5
            // 
            this.SHAAddrBox5.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox5.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox5.Location = new System.Drawing.Point(161, 265);
            this.SHAAddrBox5.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox5.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox5.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox5.Name = "SHAAddrBox5";
            this.SHAAddrBox5.ReadOnly = true;
            this.SHAAddrBox5.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox5.TabIndex = 244;
            this.SHAAddrBox5.TabStop = false;
            this.SHAAddrBox5.Text = "0x0C5";
            this.SHAAddrBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox6
            // 
            this.SHAAddrBox6.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox6.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox6.Location = new System.Drawing.Point(161, 286);
            this.SHAAddrBox6.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox6.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox6.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox6.Name = "SHAAddrBox6";
            this.SHAAddrBox6.ReadOnly = true;
            this.SHAAddrBox6.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox6.TabIndex = 247;
            this.SHAAddrBox6.TabStop = false;
            this.SHAAddrBox6.Text = "0x0C6";
            this.SHAAddrBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox7
            // 
            this.SHAAddrBox7.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox7.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox7.Location = new System.Drawing.Point(161, 307);
            this.SHAAddrBox7.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox7.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox7.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox7.Name = "SHAAddrBox7";
            this.SHAAddrBox7.ReadOnly = true;
            this.SHAAddrBox7.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox7.TabIndex = 250;
            this.SHAAddrBox7.TabStop = false;
            this.SHAAddrBox7.Text = "0x0C7";
            this.SHAAddrBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAAddrBox0
            // 
            this.SHAAddrBox0.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SHAAddrBox0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SHAAddrBox0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAAddrBox0.ForeColor = System.Drawing.Color.White;
            this.SHAAddrBox0.Location = new System.Drawing.Point(161, 160);
            this.SHAAddrBox0.Margin = new System.Windows.Forms.Padding(0);
            this.SHAAddrBox0.MaximumSize = new System.Drawing.Size(50, 20);
            this.SHAAddrBox0.MinimumSize = new System.Drawing.Size(40, 22);
            this.SHAAddrBox0.Name = "SHAAddrBox0";
            this.SHAAddrBox0.ReadOnly = true;
            this.SHAAddrBox0.Size = new System.Drawing.Size(46, 22);
            this.SHAAddrBox0.TabIndex = 229;
            this.SHAAddrBox0.TabStop = false;
            this.SHAAddrBox0.Text = "0x0C0";
            this.SHAAddrBox0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHASecretGroupBox
            // 
            this.SHASecretGroupBox.BackgroundColor = System.Drawing.Color.White;
            this.SHASecretGroupBox.Controls.Add(this.Label106);
            this.SHASecretGroupBox.Controls.Add(this.Label11);
            this.SHASecretGroupBox.Controls.Add(this.Label107);
            this.SHASecretGroupBox.Controls.Add(this.SecretChangesTextBox);
            this.SHASecretGroupBox.Controls.Add(this.Label108);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox8);
            this.SHASecretGroupBox.Controls.Add(this.Label109);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox9);
            this.SHASecretGroupBox.Controls.Add(this.Label110);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox8);
            this.SHASecretGroupBox.Controls.Add(this.Label111);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox9);
            this.SHASecretGroupBox.Controls.Add(this.Label112);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox6);
            this.SHASecretGroupBox.Controls.Add(this.Label113);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox7);
            this.SHASecretGroupBox.Controls.Add(this.Label114);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox6);
            this.SHASecretGroupBox.Controls.Add(this.Label115);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox7);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox4);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox5);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox4);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox5);
            this.SHASecretGroupBox.Controls.Add(this.Label59);
            this.SHASecretGroupBox.Controls.Add(this.TextBox6);
            this.SHASecretGroupBox.Controls.Add(this.TextBox8);
            this.SHASecretGroupBox.Controls.Add(this.SHAClearSecretBtn);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox1);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox2);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox0);
            this.SHASecretGroupBox.Controls.Add(this.SecretHexBox3);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox2);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox1);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox3);
            this.SHASecretGroupBox.Controls.Add(this.SecretAddrBox0);
            this.SHASecretGroupBox.Location = new System.Drawing.Point(611, 37);
            this.SHASecretGroupBox.Name = "SHASecretGroupBox";
            this.SHASecretGroupBox.Size = new System.Drawing.Size(580, 389);
            this.SHASecretGroupBox.TabIndex = 283;
            this.SHASecretGroupBox.TabStop = false;
            this.SHASecretGroupBox.Text = "SHA Secret";
            // 
            // Label106
            // 
            this.Label106.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label106.Location = new System.Drawing.Point(68, 267);
            this.Label106.Name = "Label106";
            this.Label106.Size = new System.Drawing.Size(89, 16);
            this.Label106.TabIndex = 306;
            this.Label106.Text = "Secret5";
            this.Label106.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label11
            // 
            this.Label11.Location = new System.Drawing.Point(268, 302);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(306, 25);
            this.Label11.TabIndex = 351;
            this.Label11.Text = "Secret Changes Remaining";
            this.Label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // Label107
            // 
            this.Label107.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label107.Location = new System.Drawing.Point(68, 288);
            this.Label107.Name = "Label107";
            this.Label107.Size = new System.Drawing.Size(89, 16);
            this.Label107.TabIndex = 305;
            this.Label107.Text = "Secret6";
            this.Label107.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretChangesTextBox
            // 
            this.SecretChangesTextBox.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.SecretChangesTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretChangesTextBox.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretChangesTextBox.Location = new System.Drawing.Point(336, 327);
            this.SecretChangesTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.SecretChangesTextBox.MaximumSize = new System.Drawing.Size(300, 20);
            this.SecretChangesTextBox.MaxLength = 7;
            this.SecretChangesTextBox.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretChangesTextBox.Name = "SecretChangesTextBox";
            this.SecretChangesTextBox.Size = new System.Drawing.Size(169, 22);
            this.SecretChangesTextBox.TabIndex = 350;
            this.SecretChangesTextBox.Text = "6";
            this.SecretChangesTextBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label108
            // 
            this.Label108.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label108.Location = new System.Drawing.Point(68, 307);
            this.Label108.Name = "Label108";
            this.Label108.Size = new System.Drawing.Size(89, 16);
            this.Label108.TabIndex = 304;
            this.Label108.Text = "Secret7";
            this.Label108.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretHexBox8
            // 
            this.SecretHexBox8.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox8.Location = new System.Drawing.Point(205, 327);
            this.SecretHexBox8.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox8.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox8.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox8.Name = "SecretHexBox8";
            this.SecretHexBox8.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox8.TabIndex = 28;
            this.SecretHexBox8.Text = "0x0000";
            this.SecretHexBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label109
            // 
            this.Label109.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label109.Location = new System.Drawing.Point(68, 328);
            this.Label109.Name = "Label109";
            this.Label109.Size = new System.Drawing.Size(89, 16);
            this.Label109.TabIndex = 303;
            this.Label109.Text = "Secret8";
            this.Label109.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretHexBox9
            // 
            this.SecretHexBox9.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox9.Location = new System.Drawing.Point(205, 348);
            this.SecretHexBox9.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox9.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox9.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox9.Name = "SecretHexBox9";
            this.SecretHexBox9.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox9.TabIndex = 29;
            this.SecretHexBox9.Text = "0x0000";
            this.SecretHexBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label110
            // 
            this.Label110.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label110.Location = new System.Drawing.Point(68, 350);
            this.Label110.Name = "Label110";
            this.Label110.Size = new System.Drawing.Size(89, 16);
            this.Label110.TabIndex = 302;
            this.Label110.Text = "Secret9";
            this.Label110.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretAddrBox8
            // 
            this.SecretAddrBox8.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox8.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox8.Location = new System.Drawing.Point(160, 327);
            this.SecretAddrBox8.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox8.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox8.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox8.Name = "SecretAddrBox8";
            this.SecretAddrBox8.ReadOnly = true;
            this.SecretAddrBox8.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox8.TabIndex = 297;
            this.SecretAddrBox8.TabStop = false;
            this.SecretAddrBox8.Text = "N/A";
            this.SecretAddrBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label111
            // 
            this.Label111.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label111.Location = new System.Drawing.Point(68, 245);
            this.Label111.Name = "Label111";
            this.Label111.Size = new System.Drawing.Size(89, 16);
            this.Label111.TabIndex = 301;
            this.Label111.Text = "Secret4";
            this.Label111.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretAddrBox9
            // 
            this.SecretAddrBox9.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox9.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox9.Location = new System.Drawing.Point(160, 348);
            this.SecretAddrBox9.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox9.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox9.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox9.Name = "SecretAddrBox9";
            this.SecretAddrBox9.ReadOnly = true;
            this.SecretAddrBox9.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox9.TabIndex = 298;
            this.SecretAddrBox9.TabStop = false;
            this.SecretAddrBox9.Text = "N/A";
            this.SecretAddrBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label112
            // 
            this.Label112.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label112.Location = new System.Drawing.Point(68, 224);
            this.Label112.Name = "Label112";
            this.Label112.Size = new System.Drawing.Size(89, 16);
            this.Label112.TabIndex = 300;
            this.Label112.Text = "Secret3";
            this.Label112.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretHexBox6
            // 
            this.SecretHexBox6.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox6.Location = new System.Drawing.Point(205, 285);
            this.SecretHexBox6.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox6.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox6.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox6.Name = "SecretHexBox6";
            this.SecretHexBox6.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox6.TabIndex = 26;
            this.SecretHexBox6.Text = "0x0000";
            this.SecretHexBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label113
            // 
            this.Label113.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label113.Location = new System.Drawing.Point(68, 203);
            this.Label113.Name = "Label113";
            this.Label113.Size = new System.Drawing.Size(89, 16);
            this.Label113.TabIndex = 299;
            this.Label113.Text = "Secret2";
            this.Label113.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretHexBox7
            // 
            this.SecretHexBox7.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox7.Location = new System.Drawing.Point(205, 306);
            this.SecretHexBox7.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox7.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox7.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox7.Name = "SecretHexBox7";
            this.SecretHexBox7.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox7.TabIndex = 27;
            this.SecretHexBox7.Text = "0x0000";
            this.SecretHexBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label114
            // 
            this.Label114.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label114.Location = new System.Drawing.Point(68, 182);
            this.Label114.Name = "Label114";
            this.Label114.Size = new System.Drawing.Size(89, 16);
            this.Label114.TabIndex = 298;
            this.Label114.Text = "Secret1";
            this.Label114.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretAddrBox6
            // 
            this.SecretAddrBox6.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox6.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox6.Location = new System.Drawing.Point(160, 285);
            this.SecretAddrBox6.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox6.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox6.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox6.Name = "SecretAddrBox6";
            this.SecretAddrBox6.ReadOnly = true;
            this.SecretAddrBox6.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox6.TabIndex = 291;
            this.SecretAddrBox6.TabStop = false;
            this.SecretAddrBox6.Text = "N/A";
            this.SecretAddrBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label115
            // 
            this.Label115.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label115.Location = new System.Drawing.Point(68, 161);
            this.Label115.Name = "Label115";
            this.Label115.Size = new System.Drawing.Size(89, 16);
            this.Label115.TabIndex = 297;
            this.Label115.Text = "Secret0";
            this.Label115.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // SecretAddrBox7
            // 
            this.SecretAddrBox7.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox7.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox7.Location = new System.Drawing.Point(160, 306);
            this.SecretAddrBox7.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox7.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox7.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox7.Name = "SecretAddrBox7";
            this.SecretAddrBox7.ReadOnly = true;
            this.SecretAddrBox7.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox7.TabIndex = 292;
            this.SecretAddrBox7.TabStop = false;
            this.SecretAddrBox7.Text = "N/A";
            this.SecretAddrBox7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretHexBox4
            // 
            this.SecretHexBox4.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox4.Location = new System.Drawing.Point(205, 244);
            this.SecretHexBox4.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox4.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox4.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox4.Name = "SecretHexBox4";
            this.SecretHexBox4.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox4.TabIndex = 24;
            this.SecretHexBox4.Text = "0x0000";
            this.SecretHexBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretHexBox5
            // 
            this.SecretHexBox5.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox5.Location = new System.Drawing.Point(205, 265);
            this.SecretHexBox5.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox5.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox5.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox5.Name = "SecretHexBox5";
            this.SecretHexBox5.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox5.TabIndex = 25;
            this.SecretHexBox5.Text = "0x0000";
            this.SecretHexBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox4
            // 
            this.SecretAddrBox4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox4.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox4.Location = new System.Drawing.Point(160, 244);
            this.SecretAddrBox4.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox4.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox4.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox4.Name = "SecretAddrBox4";
            this.SecretAddrBox4.ReadOnly = true;
            this.SecretAddrBox4.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox4.TabIndex = 285;
            this.SecretAddrBox4.TabStop = false;
            this.SecretAddrBox4.Text = "N/A";
            this.SecretAddrBox4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox5
            // 
            this.SecretAddrBox5.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox5.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox5.Location = new System.Drawing.Point(160, 265);
            this.SecretAddrBox5.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox5.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox5.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox5.Name = "SecretAddrBox5";
            this.SecretAddrBox5.ReadOnly = true;
            this.SecretAddrBox5.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox5.TabIndex = 286;
            this.SecretAddrBox5.TabStop = false;
            this.SecretAddrBox5.Text = "N/A";
            this.SecretAddrBox5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label59
            // 
            this.Label59.Location = new System.Drawing.Point(6, 32);
            this.Label59.Name = "Label59";
            this.Label59.Size = new System.Drawing.Size(568, 89);
            this.Label59.TabIndex = 280;
            this.Label59.Text = resources.GetString("Label59.Text");
            // 
            // TextBox6
            // 
            this.TextBox6.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox6.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox6.ForeColor = System.Drawing.Color.White;
            this.TextBox6.Location = new System.Drawing.Point(205, 137);
            this.TextBox6.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox6.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox6.MinimumSize = new System.Drawing.Size(60, 22);
            this.TextBox6.Name = "TextBox6";
            this.TextBox6.ReadOnly = true;
            this.TextBox6.Size = new System.Drawing.Size(60, 22);
            this.TextBox6.TabIndex = 279;
            this.TextBox6.TabStop = false;
            this.TextBox6.Text = "Hex";
            this.TextBox6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox8
            // 
            this.TextBox8.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox8.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox8.ForeColor = System.Drawing.Color.White;
            this.TextBox8.Location = new System.Drawing.Point(160, 137);
            this.TextBox8.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox8.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox8.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox8.Name = "TextBox8";
            this.TextBox8.ReadOnly = true;
            this.TextBox8.Size = new System.Drawing.Size(46, 22);
            this.TextBox8.TabIndex = 277;
            this.TextBox8.TabStop = false;
            this.TextBox8.Text = "Addr";
            this.TextBox8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAClearSecretBtn
            // 
            this.SHAClearSecretBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAClearSecretBtn.Location = new System.Drawing.Point(335, 193);
            this.SHAClearSecretBtn.Name = "SHAClearSecretBtn";
            this.SHAClearSecretBtn.Size = new System.Drawing.Size(169, 30);
            this.SHAClearSecretBtn.TabIndex = 30;
            this.SHAClearSecretBtn.Text = "Clear Secret";
            this.SHAClearSecretBtn.UseVisualStyleBackColor = true;
            this.SHAClearSecretBtn.Click += new System.EventHandler(this.SHAClearSecretBtn_Click);
            // 
            // SecretHexBox1
            // 
            this.SecretHexBox1.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox1.Location = new System.Drawing.Point(205, 181);
            this.SecretHexBox1.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox1.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox1.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox1.Name = "SecretHexBox1";
            this.SecretHexBox1.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox1.TabIndex = 21;
            this.SecretHexBox1.Text = "0x0000";
            this.SecretHexBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretHexBox2
            // 
            this.SecretHexBox2.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox2.Location = new System.Drawing.Point(205, 202);
            this.SecretHexBox2.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox2.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox2.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox2.Name = "SecretHexBox2";
            this.SecretHexBox2.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox2.TabIndex = 22;
            this.SecretHexBox2.Text = "0x0000";
            this.SecretHexBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretHexBox0
            // 
            this.SecretHexBox0.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox0.Location = new System.Drawing.Point(205, 160);
            this.SecretHexBox0.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox0.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox0.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox0.Name = "SecretHexBox0";
            this.SecretHexBox0.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox0.TabIndex = 20;
            this.SecretHexBox0.Text = "0x0000";
            this.SecretHexBox0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretHexBox3
            // 
            this.SecretHexBox3.BackColor = System.Drawing.SystemColors.Window;
            this.SecretHexBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretHexBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretHexBox3.Location = new System.Drawing.Point(205, 223);
            this.SecretHexBox3.Margin = new System.Windows.Forms.Padding(0);
            this.SecretHexBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretHexBox3.MinimumSize = new System.Drawing.Size(60, 22);
            this.SecretHexBox3.Name = "SecretHexBox3";
            this.SecretHexBox3.Size = new System.Drawing.Size(60, 22);
            this.SecretHexBox3.TabIndex = 23;
            this.SecretHexBox3.Text = "0x0000";
            this.SecretHexBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox2
            // 
            this.SecretAddrBox2.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox2.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox2.Location = new System.Drawing.Point(160, 202);
            this.SecretAddrBox2.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox2.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox2.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox2.Name = "SecretAddrBox2";
            this.SecretAddrBox2.ReadOnly = true;
            this.SecretAddrBox2.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox2.TabIndex = 235;
            this.SecretAddrBox2.TabStop = false;
            this.SecretAddrBox2.Text = "N/A";
            this.SecretAddrBox2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox1
            // 
            this.SecretAddrBox1.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox1.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox1.Location = new System.Drawing.Point(160, 181);
            this.SecretAddrBox1.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox1.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox1.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox1.Name = "SecretAddrBox1";
            this.SecretAddrBox1.ReadOnly = true;
            this.SecretAddrBox1.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox1.TabIndex = 232;
            this.SecretAddrBox1.TabStop = false;
            this.SecretAddrBox1.Text = "N/A";
            this.SecretAddrBox1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox3
            // 
            this.SecretAddrBox3.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox3.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox3.Location = new System.Drawing.Point(160, 223);
            this.SecretAddrBox3.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox3.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox3.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox3.Name = "SecretAddrBox3";
            this.SecretAddrBox3.ReadOnly = true;
            this.SecretAddrBox3.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox3.TabIndex = 238;
            this.SecretAddrBox3.TabStop = false;
            this.SecretAddrBox3.Text = "N/A";
            this.SecretAddrBox3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SecretAddrBox0
            // 
            this.SecretAddrBox0.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.SecretAddrBox0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.SecretAddrBox0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SecretAddrBox0.ForeColor = System.Drawing.Color.White;
            this.SecretAddrBox0.Location = new System.Drawing.Point(160, 160);
            this.SecretAddrBox0.Margin = new System.Windows.Forms.Padding(0);
            this.SecretAddrBox0.MaximumSize = new System.Drawing.Size(50, 20);
            this.SecretAddrBox0.MinimumSize = new System.Drawing.Size(40, 22);
            this.SecretAddrBox0.Name = "SecretAddrBox0";
            this.SecretAddrBox0.ReadOnly = true;
            this.SecretAddrBox0.Size = new System.Drawing.Size(46, 22);
            this.SecretAddrBox0.TabIndex = 229;
            this.SecretAddrBox0.TabStop = false;
            this.SecretAddrBox0.Text = "N/A";
            this.SecretAddrBox0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHACommandGroupBox
            // 
            this.SHACommandGroupBox.BackgroundColor = System.Drawing.Color.White;
            this.SHACommandGroupBox.Controls.Add(this.Label126);
            this.SHACommandGroupBox.Controls.Add(this.Label127);
            this.SHACommandGroupBox.Controls.Add(this.Label128);
            this.SHACommandGroupBox.Controls.Add(this.Label129);
            this.SHACommandGroupBox.Controls.Add(this.Label130);
            this.SHACommandGroupBox.Controls.Add(this.Label131);
            this.SHACommandGroupBox.Controls.Add(this.Label116);
            this.SHACommandGroupBox.Controls.Add(this.Label60);
            this.SHACommandGroupBox.Controls.Add(this.Label117);
            this.SHACommandGroupBox.Controls.Add(this.TextBox47);
            this.SHACommandGroupBox.Controls.Add(this.Label118);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC15);
            this.SHACommandGroupBox.Controls.Add(this.Label119);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC8);
            this.SHACommandGroupBox.Controls.Add(this.Label120);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC9);
            this.SHACommandGroupBox.Controls.Add(this.Label121);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC10);
            this.SHACommandGroupBox.Controls.Add(this.Label122);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC1);
            this.SHACommandGroupBox.Controls.Add(this.Label123);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC2);
            this.SHACommandGroupBox.Controls.Add(this.Label124);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC7);
            this.SHACommandGroupBox.Controls.Add(this.Label125);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC0);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC3);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC5);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC4);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC6);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC11);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC13);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC12);
            this.SHACommandGroupBox.Controls.Add(this.ExpectedMAC14);
            this.SHACommandGroupBox.Controls.Add(this.TextBox9);
            this.SHACommandGroupBox.Controls.Add(this.TextBox10);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC15);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC8);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC9);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC10);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC1);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC2);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC7);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC0);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC3);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC5);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC4);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC6);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC11);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC13);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC12);
            this.SHACommandGroupBox.Controls.Add(this.ReportedMAC14);
            this.SHACommandGroupBox.Controls.Add(this.TextBox27);
            this.SHACommandGroupBox.Controls.Add(this.TextBox32);
            this.SHACommandGroupBox.Controls.Add(this.TextBox33);
            this.SHACommandGroupBox.Controls.Add(this.TextBox34);
            this.SHACommandGroupBox.Controls.Add(this.TextBox35);
            this.SHACommandGroupBox.Controls.Add(this.TextBox36);
            this.SHACommandGroupBox.Controls.Add(this.TextBox37);
            this.SHACommandGroupBox.Controls.Add(this.TextBox38);
            this.SHACommandGroupBox.Controls.Add(this.TextBox39);
            this.SHACommandGroupBox.Controls.Add(this.TextBox40);
            this.SHACommandGroupBox.Controls.Add(this.TextBox41);
            this.SHACommandGroupBox.Controls.Add(this.TextBox42);
            this.SHACommandGroupBox.Controls.Add(this.TextBox43);
            this.SHACommandGroupBox.Controls.Add(this.TextBox44);
            this.SHACommandGroupBox.Controls.Add(this.TextBox45);
            this.SHACommandGroupBox.Controls.Add(this.TextBox46);
            this.SHACommandGroupBox.Controls.Add(this.SHAResultLabel);
            this.SHACommandGroupBox.Controls.Add(this.SHAcnsworiBtn);
            this.SHACommandGroupBox.Controls.Add(this.SHAcmwriBtn);
            this.SHACommandGroupBox.Controls.Add(this.SHAcmworiBtn);
            this.SHACommandGroupBox.Controls.Add(this.SHAcnswriBtn);
            this.SHACommandGroupBox.Location = new System.Drawing.Point(25, 432);
            this.SHACommandGroupBox.Name = "SHACommandGroupBox";
            this.SHACommandGroupBox.Size = new System.Drawing.Size(769, 397);
            this.SHACommandGroupBox.TabIndex = 284;
            this.SHACommandGroupBox.TabStop = false;
            this.SHACommandGroupBox.Text = "SHA Authentication Results";
            // 
            // Label126
            // 
            this.Label126.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label126.Location = new System.Drawing.Point(50, 284);
            this.Label126.Name = "Label126";
            this.Label126.Size = new System.Drawing.Size(89, 16);
            this.Label126.TabIndex = 367;
            this.Label126.Text = "MAC11";
            this.Label126.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label127
            // 
            this.Label127.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label127.Location = new System.Drawing.Point(50, 305);
            this.Label127.Name = "Label127";
            this.Label127.Size = new System.Drawing.Size(89, 16);
            this.Label127.TabIndex = 366;
            this.Label127.Text = "MAC12";
            this.Label127.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label128
            // 
            this.Label128.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label128.Location = new System.Drawing.Point(50, 324);
            this.Label128.Name = "Label128";
            this.Label128.Size = new System.Drawing.Size(89, 16);
            this.Label128.TabIndex = 365;
            this.Label128.Text = "MAC13";
            this.Label128.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label129
            // 
            this.Label129.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label129.Location = new System.Drawing.Point(50, 345);
            this.Label129.Name = "Label129";
            this.Label129.Size = new System.Drawing.Size(89, 16);
            this.Label129.TabIndex = 364;
            this.Label129.Text = "MAC14";
            this.Label129.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label130
            // 
            this.Label130.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label130.Location = new System.Drawing.Point(50, 367);
            this.Label130.Name = "Label130";
            this.Label130.Size = new System.Drawing.Size(89, 16);
            this.Label130.TabIndex = 363;
            this.Label130.Text = "MAC15";
            this.Label130.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label131
            // 
            this.Label131.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label131.Location = new System.Drawing.Point(50, 262);
            this.Label131.Name = "Label131";
            this.Label131.Size = new System.Drawing.Size(89, 16);
            this.Label131.TabIndex = 362;
            this.Label131.Text = "MAC10";
            this.Label131.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label116
            // 
            this.Label116.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label116.Location = new System.Drawing.Point(50, 158);
            this.Label116.Name = "Label116";
            this.Label116.Size = new System.Drawing.Size(89, 16);
            this.Label116.TabIndex = 361;
            this.Label116.Text = "MAC5";
            this.Label116.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Label60
            // 
            this.Label60.Location = new System.Drawing.Point(404, 37);
            this.Label60.Name = "Label60";
            this.Label60.Size = new System.Drawing.Size(366, 87);
            this.Label60.TabIndex = 281;
            this.Label60.Text = resources.GetString("Label60.Text");
            // 
            // Label117
            // 
            this.Label117.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label117.Location = new System.Drawing.Point(50, 179);
            this.Label117.Name = "Label117";
            this.Label117.Size = new System.Drawing.Size(89, 16);
            this.Label117.TabIndex = 360;
            this.Label117.Text = "MAC6";
            this.Label117.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // TextBox47
            // 
            this.TextBox47.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox47.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox47.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox47.ForeColor = System.Drawing.Color.White;
            this.TextBox47.Location = new System.Drawing.Point(286, 28);
            this.TextBox47.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox47.MaximumSize = new System.Drawing.Size(200, 20);
            this.TextBox47.MinimumSize = new System.Drawing.Size(60, 22);
            this.TextBox47.Name = "TextBox47";
            this.TextBox47.ReadOnly = true;
            this.TextBox47.Size = new System.Drawing.Size(100, 22);
            this.TextBox47.TabIndex = 348;
            this.TextBox47.TabStop = false;
            this.TextBox47.Text = "Expected";
            this.TextBox47.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label118
            // 
            this.Label118.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label118.Location = new System.Drawing.Point(50, 198);
            this.Label118.Name = "Label118";
            this.Label118.Size = new System.Drawing.Size(89, 16);
            this.Label118.TabIndex = 359;
            this.Label118.Text = "MAC7";
            this.Label118.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC15
            // 
            this.ExpectedMAC15.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC15.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC15.Location = new System.Drawing.Point(286, 366);
            this.ExpectedMAC15.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC15.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC15.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC15.Name = "ExpectedMAC15";
            this.ExpectedMAC15.ReadOnly = true;
            this.ExpectedMAC15.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC15.TabIndex = 347;
            this.ExpectedMAC15.TabStop = false;
            this.ExpectedMAC15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label119
            // 
            this.Label119.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label119.Location = new System.Drawing.Point(50, 219);
            this.Label119.Name = "Label119";
            this.Label119.Size = new System.Drawing.Size(89, 16);
            this.Label119.TabIndex = 358;
            this.Label119.Text = "MAC8";
            this.Label119.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC8
            // 
            this.ExpectedMAC8.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC8.Location = new System.Drawing.Point(286, 219);
            this.ExpectedMAC8.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC8.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC8.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC8.Name = "ExpectedMAC8";
            this.ExpectedMAC8.ReadOnly = true;
            this.ExpectedMAC8.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC8.TabIndex = 340;
            this.ExpectedMAC8.TabStop = false;
            this.ExpectedMAC8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label120
            // 
            this.Label120.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label120.Location = new System.Drawing.Point(50, 241);
            this.Label120.Name = "Label120";
            this.Label120.Size = new System.Drawing.Size(89, 16);
            this.Label120.TabIndex = 357;
            this.Label120.Text = "MAC9";
            this.Label120.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC9
            // 
            this.ExpectedMAC9.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC9.Location = new System.Drawing.Point(286, 240);
            this.ExpectedMAC9.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC9.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC9.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC9.Name = "ExpectedMAC9";
            this.ExpectedMAC9.ReadOnly = true;
            this.ExpectedMAC9.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC9.TabIndex = 341;
            this.ExpectedMAC9.TabStop = false;
            this.ExpectedMAC9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label121
            // 
            this.Label121.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label121.Location = new System.Drawing.Point(50, 136);
            this.Label121.Name = "Label121";
            this.Label121.Size = new System.Drawing.Size(89, 16);
            this.Label121.TabIndex = 356;
            this.Label121.Text = "MAC4";
            this.Label121.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC10
            // 
            this.ExpectedMAC10.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC10.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC10.Location = new System.Drawing.Point(286, 261);
            this.ExpectedMAC10.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC10.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC10.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC10.Name = "ExpectedMAC10";
            this.ExpectedMAC10.ReadOnly = true;
            this.ExpectedMAC10.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC10.TabIndex = 342;
            this.ExpectedMAC10.TabStop = false;
            this.ExpectedMAC10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label122
            // 
            this.Label122.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label122.Location = new System.Drawing.Point(50, 115);
            this.Label122.Name = "Label122";
            this.Label122.Size = new System.Drawing.Size(89, 16);
            this.Label122.TabIndex = 355;
            this.Label122.Text = "MAC3";
            this.Label122.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC1
            // 
            this.ExpectedMAC1.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC1.Location = new System.Drawing.Point(286, 72);
            this.ExpectedMAC1.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC1.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC1.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC1.Name = "ExpectedMAC1";
            this.ExpectedMAC1.ReadOnly = true;
            this.ExpectedMAC1.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC1.TabIndex = 333;
            this.ExpectedMAC1.TabStop = false;
            this.ExpectedMAC1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label123
            // 
            this.Label123.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label123.Location = new System.Drawing.Point(50, 94);
            this.Label123.Name = "Label123";
            this.Label123.Size = new System.Drawing.Size(89, 16);
            this.Label123.TabIndex = 354;
            this.Label123.Text = "MAC2";
            this.Label123.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC2
            // 
            this.ExpectedMAC2.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC2.Location = new System.Drawing.Point(286, 93);
            this.ExpectedMAC2.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC2.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC2.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC2.Name = "ExpectedMAC2";
            this.ExpectedMAC2.ReadOnly = true;
            this.ExpectedMAC2.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC2.TabIndex = 334;
            this.ExpectedMAC2.TabStop = false;
            this.ExpectedMAC2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label124
            // 
            this.Label124.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label124.Location = new System.Drawing.Point(50, 73);
            this.Label124.Name = "Label124";
            this.Label124.Size = new System.Drawing.Size(89, 16);
            this.Label124.TabIndex = 353;
            this.Label124.Text = "MAC1";
            this.Label124.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC7
            // 
            this.ExpectedMAC7.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC7.Location = new System.Drawing.Point(286, 198);
            this.ExpectedMAC7.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC7.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC7.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC7.Name = "ExpectedMAC7";
            this.ExpectedMAC7.ReadOnly = true;
            this.ExpectedMAC7.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC7.TabIndex = 339;
            this.ExpectedMAC7.TabStop = false;
            this.ExpectedMAC7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // Label125
            // 
            this.Label125.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.Label125.Location = new System.Drawing.Point(50, 52);
            this.Label125.Name = "Label125";
            this.Label125.Size = new System.Drawing.Size(89, 16);
            this.Label125.TabIndex = 352;
            this.Label125.Text = "MAC0";
            this.Label125.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ExpectedMAC0
            // 
            this.ExpectedMAC0.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC0.Location = new System.Drawing.Point(286, 51);
            this.ExpectedMAC0.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC0.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC0.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC0.Name = "ExpectedMAC0";
            this.ExpectedMAC0.ReadOnly = true;
            this.ExpectedMAC0.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC0.TabIndex = 332;
            this.ExpectedMAC0.TabStop = false;
            this.ExpectedMAC0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC3
            // 
            this.ExpectedMAC3.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC3.Location = new System.Drawing.Point(286, 114);
            this.ExpectedMAC3.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC3.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC3.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC3.Name = "ExpectedMAC3";
            this.ExpectedMAC3.ReadOnly = true;
            this.ExpectedMAC3.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC3.TabIndex = 335;
            this.ExpectedMAC3.TabStop = false;
            this.ExpectedMAC3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC5
            // 
            this.ExpectedMAC5.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC5.Location = new System.Drawing.Point(286, 156);
            this.ExpectedMAC5.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC5.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC5.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC5.Name = "ExpectedMAC5";
            this.ExpectedMAC5.ReadOnly = true;
            this.ExpectedMAC5.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC5.TabIndex = 337;
            this.ExpectedMAC5.TabStop = false;
            this.ExpectedMAC5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC4
            // 
            this.ExpectedMAC4.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC4.Location = new System.Drawing.Point(286, 135);
            this.ExpectedMAC4.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC4.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC4.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC4.Name = "ExpectedMAC4";
            this.ExpectedMAC4.ReadOnly = true;
            this.ExpectedMAC4.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC4.TabIndex = 336;
            this.ExpectedMAC4.TabStop = false;
            this.ExpectedMAC4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC6
            // 
            this.ExpectedMAC6.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC6.Location = new System.Drawing.Point(286, 177);
            this.ExpectedMAC6.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC6.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC6.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC6.Name = "ExpectedMAC6";
            this.ExpectedMAC6.ReadOnly = true;
            this.ExpectedMAC6.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC6.TabIndex = 338;
            this.ExpectedMAC6.TabStop = false;
            this.ExpectedMAC6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC11
            // 
            this.ExpectedMAC11.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC11.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC11.Location = new System.Drawing.Point(286, 282);
            this.ExpectedMAC11.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC11.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC11.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC11.Name = "ExpectedMAC11";
            this.ExpectedMAC11.ReadOnly = true;
            this.ExpectedMAC11.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC11.TabIndex = 343;
            this.ExpectedMAC11.TabStop = false;
            this.ExpectedMAC11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC13
            // 
            this.ExpectedMAC13.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC13.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC13.Location = new System.Drawing.Point(286, 324);
            this.ExpectedMAC13.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC13.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC13.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC13.Name = "ExpectedMAC13";
            this.ExpectedMAC13.ReadOnly = true;
            this.ExpectedMAC13.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC13.TabIndex = 345;
            this.ExpectedMAC13.TabStop = false;
            this.ExpectedMAC13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC12
            // 
            this.ExpectedMAC12.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC12.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC12.Location = new System.Drawing.Point(286, 303);
            this.ExpectedMAC12.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC12.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC12.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC12.Name = "ExpectedMAC12";
            this.ExpectedMAC12.ReadOnly = true;
            this.ExpectedMAC12.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC12.TabIndex = 344;
            this.ExpectedMAC12.TabStop = false;
            this.ExpectedMAC12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ExpectedMAC14
            // 
            this.ExpectedMAC14.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ExpectedMAC14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ExpectedMAC14.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ExpectedMAC14.Location = new System.Drawing.Point(286, 345);
            this.ExpectedMAC14.Margin = new System.Windows.Forms.Padding(0);
            this.ExpectedMAC14.MaximumSize = new System.Drawing.Size(200, 20);
            this.ExpectedMAC14.MinimumSize = new System.Drawing.Size(60, 22);
            this.ExpectedMAC14.Name = "ExpectedMAC14";
            this.ExpectedMAC14.ReadOnly = true;
            this.ExpectedMAC14.Size = new System.Drawing.Size(100, 22);
            this.ExpectedMAC14.TabIndex = 346;
            this.ExpectedMAC14.TabStop = false;
            this.ExpectedMAC14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox9
            // 
            this.TextBox9.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox9.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox9.ForeColor = System.Drawing.Color.White;
            this.TextBox9.Location = new System.Drawing.Point(187, 28);
            this.TextBox9.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox9.MaximumSize = new System.Drawing.Size(200, 20);
            this.TextBox9.MinimumSize = new System.Drawing.Size(60, 22);
            this.TextBox9.Name = "TextBox9";
            this.TextBox9.ReadOnly = true;
            this.TextBox9.Size = new System.Drawing.Size(100, 22);
            this.TextBox9.TabIndex = 331;
            this.TextBox9.TabStop = false;
            this.TextBox9.Text = "Reported";
            this.TextBox9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox10
            // 
            this.TextBox10.BackColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.TextBox10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox10.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox10.ForeColor = System.Drawing.Color.White;
            this.TextBox10.Location = new System.Drawing.Point(142, 28);
            this.TextBox10.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox10.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox10.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox10.Name = "TextBox10";
            this.TextBox10.ReadOnly = true;
            this.TextBox10.Size = new System.Drawing.Size(46, 22);
            this.TextBox10.TabIndex = 330;
            this.TextBox10.TabStop = false;
            this.TextBox10.Text = "Addr";
            this.TextBox10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC15
            // 
            this.ReportedMAC15.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC15.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC15.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC15.Location = new System.Drawing.Point(187, 366);
            this.ReportedMAC15.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC15.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC15.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC15.Name = "ReportedMAC15";
            this.ReportedMAC15.ReadOnly = true;
            this.ReportedMAC15.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC15.TabIndex = 297;
            this.ReportedMAC15.TabStop = false;
            this.ReportedMAC15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC8
            // 
            this.ReportedMAC8.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC8.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC8.Location = new System.Drawing.Point(187, 219);
            this.ReportedMAC8.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC8.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC8.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC8.Name = "ReportedMAC8";
            this.ReportedMAC8.ReadOnly = true;
            this.ReportedMAC8.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC8.TabIndex = 290;
            this.ReportedMAC8.TabStop = false;
            this.ReportedMAC8.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC9
            // 
            this.ReportedMAC9.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC9.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC9.Location = new System.Drawing.Point(187, 240);
            this.ReportedMAC9.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC9.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC9.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC9.Name = "ReportedMAC9";
            this.ReportedMAC9.ReadOnly = true;
            this.ReportedMAC9.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC9.TabIndex = 291;
            this.ReportedMAC9.TabStop = false;
            this.ReportedMAC9.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC10
            // 
            this.ReportedMAC10.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC10.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC10.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC10.Location = new System.Drawing.Point(187, 261);
            this.ReportedMAC10.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC10.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC10.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC10.Name = "ReportedMAC10";
            this.ReportedMAC10.ReadOnly = true;
            this.ReportedMAC10.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC10.TabIndex = 292;
            this.ReportedMAC10.TabStop = false;
            this.ReportedMAC10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC1
            // 
            this.ReportedMAC1.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC1.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC1.Location = new System.Drawing.Point(187, 72);
            this.ReportedMAC1.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC1.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC1.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC1.Name = "ReportedMAC1";
            this.ReportedMAC1.ReadOnly = true;
            this.ReportedMAC1.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC1.TabIndex = 283;
            this.ReportedMAC1.TabStop = false;
            this.ReportedMAC1.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC2
            // 
            this.ReportedMAC2.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC2.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC2.Location = new System.Drawing.Point(187, 93);
            this.ReportedMAC2.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC2.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC2.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC2.Name = "ReportedMAC2";
            this.ReportedMAC2.ReadOnly = true;
            this.ReportedMAC2.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC2.TabIndex = 284;
            this.ReportedMAC2.TabStop = false;
            this.ReportedMAC2.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC7
            // 
            this.ReportedMAC7.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC7.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC7.Location = new System.Drawing.Point(187, 198);
            this.ReportedMAC7.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC7.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC7.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC7.Name = "ReportedMAC7";
            this.ReportedMAC7.ReadOnly = true;
            this.ReportedMAC7.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC7.TabIndex = 289;
            this.ReportedMAC7.TabStop = false;
            this.ReportedMAC7.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC0
            // 
            this.ReportedMAC0.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC0.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC0.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC0.Location = new System.Drawing.Point(187, 51);
            this.ReportedMAC0.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC0.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC0.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC0.Name = "ReportedMAC0";
            this.ReportedMAC0.ReadOnly = true;
            this.ReportedMAC0.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC0.TabIndex = 282;
            this.ReportedMAC0.TabStop = false;
            this.ReportedMAC0.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC3
            // 
            this.ReportedMAC3.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC3.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC3.Location = new System.Drawing.Point(187, 114);
            this.ReportedMAC3.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC3.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC3.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC3.Name = "ReportedMAC3";
            this.ReportedMAC3.ReadOnly = true;
            this.ReportedMAC3.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC3.TabIndex = 285;
            this.ReportedMAC3.TabStop = false;
            this.ReportedMAC3.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC5
            // 
            this.ReportedMAC5.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC5.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC5.Location = new System.Drawing.Point(187, 156);
            this.ReportedMAC5.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC5.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC5.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC5.Name = "ReportedMAC5";
            this.ReportedMAC5.ReadOnly = true;
            this.ReportedMAC5.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC5.TabIndex = 287;
            this.ReportedMAC5.TabStop = false;
            this.ReportedMAC5.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC4
            // 
            this.ReportedMAC4.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC4.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC4.Location = new System.Drawing.Point(187, 135);
            this.ReportedMAC4.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC4.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC4.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC4.Name = "ReportedMAC4";
            this.ReportedMAC4.ReadOnly = true;
            this.ReportedMAC4.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC4.TabIndex = 286;
            this.ReportedMAC4.TabStop = false;
            this.ReportedMAC4.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC6
            // 
            this.ReportedMAC6.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC6.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC6.Location = new System.Drawing.Point(187, 177);
            this.ReportedMAC6.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC6.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC6.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC6.Name = "ReportedMAC6";
            this.ReportedMAC6.ReadOnly = true;
            this.ReportedMAC6.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC6.TabIndex = 288;
            this.ReportedMAC6.TabStop = false;
            this.ReportedMAC6.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC11
            // 
            this.ReportedMAC11.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC11.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC11.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC11.Location = new System.Drawing.Point(187, 282);
            this.ReportedMAC11.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC11.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC11.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC11.Name = "ReportedMAC11";
            this.ReportedMAC11.ReadOnly = true;
            this.ReportedMAC11.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC11.TabIndex = 293;
            this.ReportedMAC11.TabStop = false;
            this.ReportedMAC11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC13
            // 
            this.ReportedMAC13.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC13.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC13.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC13.Location = new System.Drawing.Point(187, 324);
            this.ReportedMAC13.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC13.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC13.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC13.Name = "ReportedMAC13";
            this.ReportedMAC13.ReadOnly = true;
            this.ReportedMAC13.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC13.TabIndex = 295;
            this.ReportedMAC13.TabStop = false;
            this.ReportedMAC13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC12
            // 
            this.ReportedMAC12.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC12.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC12.Location = new System.Drawing.Point(187, 303);
            this.ReportedMAC12.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC12.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC12.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC12.Name = "ReportedMAC12";
            this.ReportedMAC12.ReadOnly = true;
            this.ReportedMAC12.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC12.TabIndex = 294;
            this.ReportedMAC12.TabStop = false;
            this.ReportedMAC12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ReportedMAC14
            // 
            this.ReportedMAC14.BackColor = System.Drawing.Color.FromArgb(235, 235, 235);
            this.ReportedMAC14.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ReportedMAC14.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.ReportedMAC14.Location = new System.Drawing.Point(187, 345);
            this.ReportedMAC14.Margin = new System.Windows.Forms.Padding(0);
            this.ReportedMAC14.MaximumSize = new System.Drawing.Size(200, 20);
            this.ReportedMAC14.MinimumSize = new System.Drawing.Size(60, 22);
            this.ReportedMAC14.Name = "ReportedMAC14";
            this.ReportedMAC14.ReadOnly = true;
            this.ReportedMAC14.Size = new System.Drawing.Size(100, 22);
            this.ReportedMAC14.TabIndex = 296;
            this.ReportedMAC14.TabStop = false;
            this.ReportedMAC14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox27
            // 
            this.TextBox27.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox27.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox27.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox27.ForeColor = System.Drawing.Color.White;
            this.TextBox27.Location = new System.Drawing.Point(142, 93);
            this.TextBox27.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox27.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox27.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox27.Name = "TextBox27";
            this.TextBox27.ReadOnly = true;
            this.TextBox27.Size = new System.Drawing.Size(46, 22);
            this.TextBox27.TabIndex = 316;
            this.TextBox27.TabStop = false;
            this.TextBox27.Text = "0x0C2";
            this.TextBox27.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox32
            // 
            this.TextBox32.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox32.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox32.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox32.ForeColor = System.Drawing.Color.White;
            this.TextBox32.Location = new System.Drawing.Point(142, 72);
            this.TextBox32.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox32.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox32.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox32.Name = "TextBox32";
            this.TextBox32.ReadOnly = true;
            this.TextBox32.Size = new System.Drawing.Size(46, 22);
            this.TextBox32.TabIndex = 315;
            this.TextBox32.TabStop = false;
            this.TextBox32.Text = "0x0C1";
            this.TextBox32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox33
            // 
            this.TextBox33.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox33.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox33.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox33.ForeColor = System.Drawing.Color.White;
            this.TextBox33.Location = new System.Drawing.Point(142, 114);
            this.TextBox33.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox33.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox33.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox33.Name = "TextBox33";
            this.TextBox33.ReadOnly = true;
            this.TextBox33.Size = new System.Drawing.Size(46, 22);
            this.TextBox33.TabIndex = 317;
            this.TextBox33.TabStop = false;
            this.TextBox33.Text = "0x0C3";
            this.TextBox33.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox34
            // 
            this.TextBox34.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox34.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox34.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox34.ForeColor = System.Drawing.Color.White;
            this.TextBox34.Location = new System.Drawing.Point(142, 219);
            this.TextBox34.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox34.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox34.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox34.Name = "TextBox34";
            this.TextBox34.ReadOnly = true;
            this.TextBox34.Size = new System.Drawing.Size(46, 22);
            this.TextBox34.TabIndex = 322;
            this.TextBox34.TabStop = false;
            this.TextBox34.Text = "0x0C8";
            this.TextBox34.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox35
            // 
            this.TextBox35.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox35.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox35.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox35.ForeColor = System.Drawing.Color.White;
            this.TextBox35.Location = new System.Drawing.Point(142, 261);
            this.TextBox35.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox35.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox35.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox35.Name = "TextBox35";
            this.TextBox35.ReadOnly = true;
            this.TextBox35.Size = new System.Drawing.Size(46, 22);
            this.TextBox35.TabIndex = 324;
            this.TextBox35.TabStop = false;
            this.TextBox35.Text = "0x0CA";
            this.TextBox35.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox36
            // 
            this.TextBox36.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox36.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox36.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox36.ForeColor = System.Drawing.Color.White;
            this.TextBox36.Location = new System.Drawing.Point(142, 240);
            this.TextBox36.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox36.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox36.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox36.Name = "TextBox36";
            this.TextBox36.ReadOnly = true;
            this.TextBox36.Size = new System.Drawing.Size(46, 22);
            this.TextBox36.TabIndex = 323;
            this.TextBox36.TabStop = false;
            this.TextBox36.Text = "0x0C9";
            this.TextBox36.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox37
            // 
            this.TextBox37.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox37.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox37.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox37.ForeColor = System.Drawing.Color.White;
            this.TextBox37.Location = new System.Drawing.Point(142, 282);
            this.TextBox37.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox37.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox37.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox37.Name = "TextBox37";
            this.TextBox37.ReadOnly = true;
            this.TextBox37.Size = new System.Drawing.Size(46, 22);
            this.TextBox37.TabIndex = 325;
            this.TextBox37.TabStop = false;
            this.TextBox37.Text = "0x0CB";
            this.TextBox37.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox38
            // 
            this.TextBox38.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox38.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox38.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox38.ForeColor = System.Drawing.Color.White;
            this.TextBox38.Location = new System.Drawing.Point(142, 135);
            this.TextBox38.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox38.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox38.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox38.Name = "TextBox38";
            this.TextBox38.ReadOnly = true;
            this.TextBox38.Size = new System.Drawing.Size(46, 22);
            this.TextBox38.TabIndex = 318;
            this.TextBox38.TabStop = false;
            this.TextBox38.Text = "0x0C4";
            this.TextBox38.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox39
            // 
            this.TextBox39.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox39.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox39.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox39.ForeColor = System.Drawing.Color.White;
            this.TextBox39.Location = new System.Drawing.Point(142, 156);
            this.TextBox39.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox39.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox39.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox39.Name = "TextBox39";
            this.TextBox39.ReadOnly = true;
            this.TextBox39.Size = new System.Drawing.Size(46, 22);
            this.TextBox39.TabIndex = 319;
            this.TextBox39.TabStop = false;
            this.TextBox39.Text = "0x0C5";
            this.TextBox39.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox40
            // 
            this.TextBox40.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox40.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox40.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox40.ForeColor = System.Drawing.Color.White;
            this.TextBox40.Location = new System.Drawing.Point(142, 177);
            this.TextBox40.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox40.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox40.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox40.Name = "TextBox40";
            this.TextBox40.ReadOnly = true;
            this.TextBox40.Size = new System.Drawing.Size(46, 22);
            this.TextBox40.TabIndex = 320;
            this.TextBox40.TabStop = false;
            this.TextBox40.Text = "0x0C6";
            this.TextBox40.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox41
            // 
            this.TextBox41.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox41.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox41.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox41.ForeColor = System.Drawing.Color.White;
            this.TextBox41.Location = new System.Drawing.Point(142, 198);
            this.TextBox41.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox41.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox41.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox41.Name = "TextBox41";
            this.TextBox41.ReadOnly = true;
            this.TextBox41.Size = new System.Drawing.Size(46, 22);
            this.TextBox41.TabIndex = 321;
            this.TextBox41.TabStop = false;
            this.TextBox41.Text = "0x0C7";
            this.TextBox41.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox42
            // 
            this.TextBox42.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox42.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox42.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox42.ForeColor = System.Drawing.Color.White;
            this.TextBox42.Location = new System.Drawing.Point(142, 303);
            this.TextBox42.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox42.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox42.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox42.Name = "TextBox42";
            this.TextBox42.ReadOnly = true;
            this.TextBox42.Size = new System.Drawing.Size(46, 22);
            this.TextBox42.TabIndex = 326;
            this.TextBox42.TabStop = false;
            this.TextBox42.Text = "0x0CC";
            this.TextBox42.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox43
            // 
            this.TextBox43.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox43.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox43.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox43.ForeColor = System.Drawing.Color.White;
            this.TextBox43.Location = new System.Drawing.Point(142, 324);
            this.TextBox43.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox43.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox43.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox43.Name = "TextBox43";
            this.TextBox43.ReadOnly = true;
            this.TextBox43.Size = new System.Drawing.Size(46, 22);
            this.TextBox43.TabIndex = 327;
            this.TextBox43.TabStop = false;
            this.TextBox43.Text = "0x0CD";
            this.TextBox43.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox44
            // 
            this.TextBox44.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox44.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox44.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox44.ForeColor = System.Drawing.Color.White;
            this.TextBox44.Location = new System.Drawing.Point(142, 345);
            this.TextBox44.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox44.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox44.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox44.Name = "TextBox44";
            this.TextBox44.ReadOnly = true;
            this.TextBox44.Size = new System.Drawing.Size(46, 22);
            this.TextBox44.TabIndex = 328;
            this.TextBox44.TabStop = false;
            this.TextBox44.Text = "0x0CE";
            this.TextBox44.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox45
            // 
            this.TextBox45.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox45.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox45.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox45.ForeColor = System.Drawing.Color.White;
            this.TextBox45.Location = new System.Drawing.Point(142, 366);
            this.TextBox45.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox45.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox45.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox45.Name = "TextBox45";
            this.TextBox45.ReadOnly = true;
            this.TextBox45.Size = new System.Drawing.Size(46, 22);
            this.TextBox45.TabIndex = 329;
            this.TextBox45.TabStop = false;
            this.TextBox45.Text = "0x0CF";
            this.TextBox45.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // TextBox46
            // 
            this.TextBox46.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.TextBox46.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TextBox46.Font = new System.Drawing.Font("Courier New", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.TextBox46.ForeColor = System.Drawing.Color.White;
            this.TextBox46.Location = new System.Drawing.Point(142, 51);
            this.TextBox46.Margin = new System.Windows.Forms.Padding(0);
            this.TextBox46.MaximumSize = new System.Drawing.Size(50, 20);
            this.TextBox46.MinimumSize = new System.Drawing.Size(40, 22);
            this.TextBox46.Name = "TextBox46";
            this.TextBox46.ReadOnly = true;
            this.TextBox46.Size = new System.Drawing.Size(46, 22);
            this.TextBox46.TabIndex = 314;
            this.TextBox46.TabStop = false;
            this.TextBox46.Text = "0x0C0";
            this.TextBox46.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // SHAResultLabel
            // 
            this.SHAResultLabel.Font = new System.Drawing.Font("Arial", 24F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAResultLabel.ForeColor = System.Drawing.Color.FromArgb(0, 174, 169);
            this.SHAResultLabel.Location = new System.Drawing.Point(411, 284);
            this.SHAResultLabel.Name = "SHAResultLabel";
            this.SHAResultLabel.Size = new System.Drawing.Size(329, 100);
            this.SHAResultLabel.TabIndex = 281;
            this.SHAResultLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SHAcnsworiBtn
            // 
            this.SHAcnsworiBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAcnsworiBtn.Location = new System.Drawing.Point(432, 245);
            this.SHAcnsworiBtn.Name = "SHAcnsworiBtn";
            this.SHAcnsworiBtn.Size = new System.Drawing.Size(286, 30);
            this.SHAcnsworiBtn.TabIndex = 35;
            this.SHAcnsworiBtn.Text = "Compute Next Secret without ROM ID";
            this.SHAcnsworiBtn.UseVisualStyleBackColor = true;
            this.SHAcnsworiBtn.Click += new System.EventHandler(this.SHAcnsworiBtn_Click);
            // 
            // SHAcmwriBtn
            // 
            this.SHAcmwriBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAcmwriBtn.Location = new System.Drawing.Point(432, 137);
            this.SHAcmwriBtn.Name = "SHAcmwriBtn";
            this.SHAcmwriBtn.Size = new System.Drawing.Size(286, 30);
            this.SHAcmwriBtn.TabIndex = 32;
            this.SHAcmwriBtn.Text = "Compute MAC with ROM ID";
            this.SHAcmwriBtn.UseVisualStyleBackColor = true;
            this.SHAcmwriBtn.Click += new System.EventHandler(this.SHAcmwriBtn_Click);
            // 
            // SHAcmworiBtn
            // 
            this.SHAcmworiBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAcmworiBtn.Location = new System.Drawing.Point(432, 173);
            this.SHAcmworiBtn.Name = "SHAcmworiBtn";
            this.SHAcmworiBtn.Size = new System.Drawing.Size(286, 30);
            this.SHAcmworiBtn.TabIndex = 33;
            this.SHAcmworiBtn.Text = "Compute MAC without ROM ID";
            this.SHAcmworiBtn.UseVisualStyleBackColor = true;
            this.SHAcmworiBtn.Click += new System.EventHandler(this.SHAcmworiBtn_Click);
            // 
            // SHAcnswriBtn
            // 
            this.SHAcnswriBtn.Font = new System.Drawing.Font("Arial", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.SHAcnswriBtn.Location = new System.Drawing.Point(432, 209);
            this.SHAcnswriBtn.Name = "SHAcnswriBtn";
            this.SHAcnswriBtn.Size = new System.Drawing.Size(286, 30);
            this.SHAcnswriBtn.TabIndex = 34;
            this.SHAcnswriBtn.Text = "Compute Next Secret with ROM ID";
            this.SHAcnswriBtn.UseVisualStyleBackColor = true;
            this.SHAcnswriBtn.Click += new System.EventHandler(this.SHAcnswriBtn_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1216, 853);
            this.Controls.Add(this.SHACommandGroupBox);
            this.Controls.Add(this.SHASecretGroupBox);
            this.Controls.Add(this.SHAChallengeGroupBox);
            this.Name = "Form1";
            this.Text = "Form1";
            this.SHAChallengeGroupBox.ResumeLayout(false);
            this.SHAChallengeGroupBox.PerformLayout();
            this.SHASecretGroupBox.ResumeLayout(false);
            this.SHASecretGroupBox.PerformLayout();
            this.SHACommandGroupBox.ResumeLayout(false);
            this.SHACommandGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        internal AlraVio.WelrevexGroupBox SHAChallengeGroupBox;
        internal System.Windows.Forms.Label Label105;
        internal System.Windows.Forms.Label Label104;
        internal System.Windows.Forms.Label Label103;
        internal System.Windows.Forms.Label Label102;
        internal System.Windows.Forms.Label Label101;
        internal System.Windows.Forms.Label Label100;
        internal System.Windows.Forms.Label Label99;
        internal System.Windows.Forms.Label Label98;
        internal System.Windows.Forms.Label Label97;
        internal System.Windows.Forms.Label Label95;
        internal System.Windows.Forms.Label Label93;
        internal System.Windows.Forms.Label Label92;
        internal System.Windows.Forms.Label Label91;
        internal System.Windows.Forms.Label Label90;
        internal System.Windows.Forms.Label Label88;
        internal System.Windows.Forms.TextBox TextBox7;
        internal System.Windows.Forms.TextBox TextBox3;
        internal AlraVio.WelrevexButton ShaRandomizeChallengeBtn;
        internal System.Windows.Forms.TextBox ROMIDHexBox0;
        internal System.Windows.Forms.TextBox ROMIDHexBox1;
        internal System.Windows.Forms.TextBox ChallengeHexBox8;
        internal System.Windows.Forms.TextBox ROMIDHexBox2;
        internal System.Windows.Forms.TextBox ChallengeHexBox9;
        internal System.Windows.Forms.TextBox ChallengeHexBox1;
        internal System.Windows.Forms.TextBox ChallengeHexBox2;
        internal System.Windows.Forms.TextBox ChallengeHexBox7;
        internal System.Windows.Forms.TextBox ChallengeHexBox0;
        internal System.Windows.Forms.TextBox ROMIDHexBox3;
        internal System.Windows.Forms.TextBox ChallengeHexBox3;
        internal System.Windows.Forms.TextBox ChallengeHexBox5;
        internal System.Windows.Forms.TextBox ChallengeHexBox4;
        internal System.Windows.Forms.TextBox ChallengeHexBox6;
        internal System.Windows.Forms.TextBox TextBox28;
        internal System.Windows.Forms.TextBox TextBox29;
        internal System.Windows.Forms.TextBox TextBox30;
        internal System.Windows.Forms.TextBox TextBox31;
        internal System.Windows.Forms.TextBox SHAAddrBox2;
        internal System.Windows.Forms.TextBox SHAAddrBox1;
        internal System.Windows.Forms.TextBox SHAAddrBox3;
        internal System.Windows.Forms.TextBox SHAAddrBox8;
        internal System.Windows.Forms.TextBox SHAAddrBox9;
        internal System.Windows.Forms.TextBox SHAAddrBox4;
        internal System.Windows.Forms.TextBox SHAAddrBox5;
        internal System.Windows.Forms.TextBox SHAAddrBox6;
        internal System.Windows.Forms.TextBox SHAAddrBox7;
        internal System.Windows.Forms.TextBox SHAAddrBox0;
        internal AlraVio.WelrevexGroupBox SHASecretGroupBox;
        internal System.Windows.Forms.Label Label106;
        internal System.Windows.Forms.Label Label11;
        internal System.Windows.Forms.Label Label107;
        internal System.Windows.Forms.TextBox SecretChangesTextBox;
        internal System.Windows.Forms.Label Label108;
        internal System.Windows.Forms.TextBox SecretHexBox8;
        internal System.Windows.Forms.Label Label109;
        internal System.Windows.Forms.TextBox SecretHexBox9;
        internal System.Windows.Forms.Label Label110;
        internal System.Windows.Forms.TextBox SecretAddrBox8;
        internal System.Windows.Forms.Label Label111;
        internal System.Windows.Forms.TextBox SecretAddrBox9;
        internal System.Windows.Forms.Label Label112;
        internal System.Windows.Forms.TextBox SecretHexBox6;
        internal System.Windows.Forms.Label Label113;
        internal System.Windows.Forms.TextBox SecretHexBox7;
        internal System.Windows.Forms.Label Label114;
        internal System.Windows.Forms.TextBox SecretAddrBox6;
        internal System.Windows.Forms.Label Label115;
        internal System.Windows.Forms.TextBox SecretAddrBox7;
        internal System.Windows.Forms.TextBox SecretHexBox4;
        internal System.Windows.Forms.TextBox SecretHexBox5;
        internal System.Windows.Forms.TextBox SecretAddrBox4;
        internal System.Windows.Forms.TextBox SecretAddrBox5;
        internal System.Windows.Forms.Label Label59;
        internal System.Windows.Forms.TextBox TextBox6;
        internal System.Windows.Forms.TextBox TextBox8;
        internal AlraVio.WelrevexButton SHAClearSecretBtn;
        internal System.Windows.Forms.TextBox SecretHexBox1;
        internal System.Windows.Forms.TextBox SecretHexBox2;
        internal System.Windows.Forms.TextBox SecretHexBox0;
        internal System.Windows.Forms.TextBox SecretHexBox3;
        internal System.Windows.Forms.TextBox SecretAddrBox2;
        internal System.Windows.Forms.TextBox SecretAddrBox1;
        internal System.Windows.Forms.TextBox SecretAddrBox3;
        internal System.Windows.Forms.TextBox SecretAddrBox0;
        internal AlraVio.WelrevexGroupBox SHACommandGroupBox;
        internal System.Windows.Forms.Label Label126;
        internal System.Windows.Forms.Label Label127;
        internal System.Windows.Forms.Label Label128;
        internal System.Windows.Forms.Label Label129;
        internal System.Windows.Forms.Label Label130;
        internal System.Windows.Forms.Label Label131;
        internal System.Windows.Forms.Label Label116;
        internal System.Windows.Forms.Label Label60;
        internal System.Windows.Forms.Label Label117;
        internal System.Windows.Forms.TextBox TextBox47;
        internal System.Windows.Forms.Label Label118;
        internal System.Windows.Forms.TextBox ExpectedMAC15;
        internal System.Windows.Forms.Label Label119;
        internal System.Windows.Forms.TextBox ExpectedMAC8;
        internal System.Windows.Forms.Label Label120;
        internal System.Windows.Forms.TextBox ExpectedMAC9;
        internal System.Windows.Forms.Label Label121;
        internal System.Windows.Forms.TextBox ExpectedMAC10;
        internal System.Windows.Forms.Label Label122;
        internal System.Windows.Forms.TextBox ExpectedMAC1;
        internal System.Windows.Forms.Label Label123;
        internal System.Windows.Forms.TextBox ExpectedMAC2;
        internal System.Windows.Forms.Label Label124;
        internal System.Windows.Forms.TextBox ExpectedMAC7;
        internal System.Windows.Forms.Label Label125;
        internal System.Windows.Forms.TextBox ExpectedMAC0;
        internal System.Windows.Forms.TextBox ExpectedMAC3;
        internal System.Windows.Forms.TextBox ExpectedMAC5;
        internal System.Windows.Forms.TextBox ExpectedMAC4;
        internal System.Windows.Forms.TextBox ExpectedMAC6;
        internal System.Windows.Forms.TextBox ExpectedMAC11;
        internal System.Windows.Forms.TextBox ExpectedMAC13;
        internal System.Windows.Forms.TextBox ExpectedMAC12;
        internal System.Windows.Forms.TextBox ExpectedMAC14;
        internal System.Windows.Forms.TextBox TextBox9;
        internal System.Windows.Forms.TextBox TextBox10;
        internal System.Windows.Forms.TextBox ReportedMAC15;
        internal System.Windows.Forms.TextBox ReportedMAC8;
        internal System.Windows.Forms.TextBox ReportedMAC9;
        internal System.Windows.Forms.TextBox ReportedMAC10;
        internal System.Windows.Forms.TextBox ReportedMAC1;
        internal System.Windows.Forms.TextBox ReportedMAC2;
        internal System.Windows.Forms.TextBox ReportedMAC7;
        internal System.Windows.Forms.TextBox ReportedMAC0;
        internal System.Windows.Forms.TextBox ReportedMAC3;
        internal System.Windows.Forms.TextBox ReportedMAC5;
        internal System.Windows.Forms.TextBox ReportedMAC4;
        internal System.Windows.Forms.TextBox ReportedMAC6;
        internal System.Windows.Forms.TextBox ReportedMAC11;
        internal System.Windows.Forms.TextBox ReportedMAC13;
        internal System.Windows.Forms.TextBox ReportedMAC12;
        internal System.Windows.Forms.TextBox ReportedMAC14;
        internal System.Windows.Forms.TextBox TextBox27;
        internal System.Windows.Forms.TextBox TextBox32;
        internal System.Windows.Forms.TextBox TextBox33;
        internal System.Windows.Forms.TextBox TextBox34;
        internal System.Windows.Forms.TextBox TextBox35;
        internal System.Windows.Forms.TextBox TextBox36;
        internal System.Windows.Forms.TextBox TextBox37;
        internal System.Windows.Forms.TextBox TextBox38;
        internal System.Windows.Forms.TextBox TextBox39;
        internal System.Windows.Forms.TextBox TextBox40;
        internal System.Windows.Forms.TextBox TextBox41;
        internal System.Windows.Forms.TextBox TextBox42;
        internal System.Windows.Forms.TextBox TextBox43;
        internal System.Windows.Forms.TextBox TextBox44;
        internal System.Windows.Forms.TextBox TextBox45;
        internal System.Windows.Forms.TextBox TextBox46;
        internal System.Windows.Forms.Label SHAResultLabel;
        internal AlraVio.WelrevexButton SHAcnsworiBtn;
        internal AlraVio.WelrevexButton SHAcmwriBtn;
        internal AlraVio.WelrevexButton SHAcmworiBtn;
        internal AlraVio.WelrevexButton SHAcnswriBtn;
    }
}
