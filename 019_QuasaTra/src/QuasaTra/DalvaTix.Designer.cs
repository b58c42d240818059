namespace QuasaTra
{
    partial class DalvaTix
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
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.register1 = new AlraVio.RegisterControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.cboHistory = new System.Windows.Forms.ComboBox();
            this.btnResendAll = new QuasaTra.GarmeRa();
            this.cboSearch = new System.Windows.Forms.ComboBox();
            this.btnRefresh = new QuasaTra.GarmeRa();
            this.btnSendRegister = new QuasaTra.GarmeRa();
            this.btnReadRegister = new QuasaTra.GarmeRa();
            this.label1 = new System.Windows.Forms.Label();
            this.rbDec = new System.Windows.Forms.RadioButton();
            this.rbHex = new System.Windows.Forms.RadioButton();
            this.udNewValue = new System.Windows.Forms.NumericUpDown();
            this.comboBox2 = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udNewValue)).BeginInit();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(3, 35);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(123, 506);
            this.treeView1.TabIndex = 1;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            this.treeView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboSearch_KeyPress);
            // 
            // register1
            // 
            this.register1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.register1.GetRegisterCallback = null;
            this.register1.Location = new System.Drawing.Point(3, 32);
            this.register1.DalvaTixParent = null;
            this.register1.Name = "register1";
            this.register1.ReadRegisterCallback = null;
            this.register1.SendAllRegisters = null;
            this.register1.Size = new System.Drawing.Size(813, 559);
            this.register1.TabIndex = 0;
            this.register1.WriteRegisterCallback = null;
            this.register1.Load += new System.EventHandler(this.register1_Load);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.cboHistory);
            this.splitContainer1.Panel1.Controls.Add(this.cboSearch);
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel1.Controls.Add(this.btnResendAll);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.btnRefresh);
            this.splitContainer1.Panel2.Controls.Add(this.btnSendRegister);
            this.splitContainer1.Panel2.Controls.Add(this.btnReadRegister);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Panel2.Controls.Add(this.rbDec);
            this.splitContainer1.Panel2.Controls.Add(this.rbHex);
            this.splitContainer1.Panel2.Controls.Add(this.udNewValue);
            this.splitContainer1.Panel2.Controls.Add(this.comboBox2);
            this.splitContainer1.Panel2.Controls.Add(this.register1);
            this.splitContainer1.Size = new System.Drawing.Size(957, 596);
            this.splitContainer1.SplitterDistance = 131;
            this.splitContainer1.TabIndex = 2;
            // 
            // cboHistory
            // 
            this.cboHistory.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboHistory.FormattingEnabled = true;
            this.cboHistory.Location = new System.Drawing.Point(3, 570);
            this.cboHistory.Name = "cboHistory";
            this.cboHistory.Size = new System.Drawing.Size(123, 21);
            this.cboHistory.TabIndex = 13;
            this.cboHistory.Text = "History";
            this.cboHistory.SelectedIndexChanged += new System.EventHandler(this.cboHistory_SelectedIndexChanged);
            // 
            // btnResendAll
            // 
            this.btnResendAll.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.btnResendAll.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnResendAll.Location = new System.Drawing.Point(5, 3);
            this.btnResendAll.Name = "btnResendAll";
            this.btnResendAll.Size = new System.Drawing.Size(119, 26);
            this.btnResendAll.TabIndex = 12;
            this.btnResendAll.Text = "Write All Registers";
            this.btnResendAll.UseVisualStyleBackColor = true;
            this.btnResendAll.Click += new System.EventHandler(this.btnResendAll_Click_1);
            // 
            // cboSearch
            // 
            this.cboSearch.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cboSearch.FormattingEnabled = true;
            this.cboSearch.Location = new System.Drawing.Point(3, 547);
            this.cboSearch.Name = "cboSearch";
            this.cboSearch.Size = new System.Drawing.Size(123, 21);
            this.cboSearch.TabIndex = 12;
            this.cboSearch.Text = "Find: Bit Fields";
            this.cboSearch.SelectedIndexChanged += new System.EventHandler(this.cboSearch_SelectedIndexChanged);
            this.cboSearch.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cboSearch_KeyPress);
            // 
            // btnRefresh
            // 
            this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefresh.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRefresh.Location = new System.Drawing.Point(279, 5);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new System.Drawing.Size(119, 20);
            this.btnRefresh.TabIndex = 13;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
            // 
            // btnSendRegister
            // 
            this.btnSendRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSendRegister.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSendRegister.Location = new System.Drawing.Point(663, 5);
            this.btnSendRegister.Name = "btnSendRegister";
            this.btnSendRegister.Size = new System.Drawing.Size(138, 22);
            this.btnSendRegister.TabIndex = 12;
            this.btnSendRegister.Text = "Write Register";
            this.btnSendRegister.UseVisualStyleBackColor = true;
            this.btnSendRegister.Click += new System.EventHandler(this.btnSendRegister_Click);
            // 
            // btnReadRegister
            // 
            this.btnReadRegister.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnReadRegister.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.btnReadRegister.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnReadRegister.Location = new System.Drawing.Point(519, 5);
            this.btnReadRegister.Name = "btnReadRegister";
            this.btnReadRegister.Size = new System.Drawing.Size(138, 22);
            this.btnReadRegister.TabIndex = 11;
            this.btnReadRegister.Text = "Read Register";
            this.btnReadRegister.UseVisualStyleBackColor = false;
            this.btnReadRegister.Click += new System.EventHandler(this.btnReadRegister_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(44, 16);
            this.label1.TabIndex = 9;
            this.label1.Text = "Value:";
            // 
            // rbDec
            // 
            this.rbDec.AutoSize = true;
            this.rbDec.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbDec.Location = new System.Drawing.Point(189, 6);
            this.rbDec.Name = "rbDec";
            this.rbDec.Size = new System.Drawing.Size(49, 20);
            this.rbDec.TabIndex = 8;
            this.rbDec.Text = "Dec";
            this.rbDec.UseVisualStyleBackColor = true;
            this.rbDec.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rbDec_MouseUp);
            // 
            // rbHex
            // 
            this.rbHex.AutoSize = true;
            this.rbHex.Checked = true;
            this.rbHex.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbHex.Location = new System.Drawing.Point(139, 6);
            this.rbHex.Name = "rbHex";
            this.rbHex.Size = new System.Drawing.Size(49, 20);
            this.rbHex.TabIndex = 7;
            this.rbHex.TabStop = true;
            this.rbHex.Text = "Hex";
            this.rbHex.UseVisualStyleBackColor = true;
            this.rbHex.CheckedChanged += new System.EventHandler(this.rbHex_CheckedChanged);
            this.rbHex.MouseUp += new System.Windows.Forms.MouseEventHandler(this.rbHex_MouseUp);
            // 
            // udNewValue
            // 
            this.udNewValue.Hexadecimal = true;
            this.udNewValue.Location = new System.Drawing.Point(52, 6);
            this.udNewValue.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.udNewValue.Name = "udNewValue";
            this.udNewValue.Size = new System.Drawing.Size(81, 20);
            this.udNewValue.TabIndex = 6;
            this.udNewValue.ValueChanged += new System.EventHandler(this.udNewValue_ValueChanged);
            // 
            // comboBox2
            // 
            this.comboBox2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Items.AddRange(new object[] {
            "Options"});
            this.comboBox2.Location = new System.Drawing.Point(404, 5);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new System.Drawing.Size(109, 21);
            this.comboBox2.TabIndex = 3;
            this.comboBox2.Visible = false;
            // 
            // DalvaTix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "DalvaTix";
            this.Size = new System.Drawing.Size(957, 596);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.udNewValue)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private AlraVio.RegisterControl register1;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ComboBox comboBox2;
        private System.Windows.Forms.NumericUpDown udNewValue;
        private System.Windows.Forms.RadioButton rbDec;
        private System.Windows.Forms.RadioButton rbHex;
        private System.Windows.Forms.Label label1;
        private GarmeRa btnReadRegister;
        private System.Windows.Forms.ComboBox cboSearch;
        private GarmeRa btnResendAll;
        private GarmeRa btnSendRegister;
        private GarmeRa btnRefresh;
        private System.Windows.Forms.ComboBox cboHistory;




    }
}
