namespace MAX17320
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using System.Runtime.CompilerServices;

    public partial class ConfigWizard : Form
    {
        /// <summary>
        /// Lays out DS2438 grid: DSBox&lt;page&gt;&lt;byte&gt;; columns 0–2 are read-only, pages
        /// 3–5 editable from "0x00".
        /// </summary>
        [DebuggerStepThrough()]
        private void InitializeComponentPart7()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigWizard));
            this.DSBox05.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox05.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox05.Location = new System.Drawing.Point(187, 234);
            this.DSBox05.Name = "DSBox05";
            this.DSBox05.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox05.TabIndex = 8;
            this.DSBox05.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox02.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox02.Enabled = false;
            this.DSBox02.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox02.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox02.Location = new System.Drawing.Point(187, 162);
            this.DSBox02.Name = "DSBox02";
            this.DSBox02.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox02.TabIndex = 5;
            this.DSBox02.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox04.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox04.Enabled = false;
            this.DSBox04.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox04.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox04.Location = new System.Drawing.Point(187, 210);
            this.DSBox04.Name = "DSBox04";
            this.DSBox04.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox04.TabIndex = 7;
            this.DSBox04.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox03.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox03.Enabled = false;
            this.DSBox03.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox03.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox03.Location = new System.Drawing.Point(187, 186);
            this.DSBox03.Name = "DSBox03";
            this.DSBox03.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox03.TabIndex = 6;
            this.DSBox03.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox57.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox57.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox57.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox57.Location = new System.Drawing.Point(447, 282);
            this.DSBox57.Name = "DSBox57";
            this.DSBox57.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox57.TabIndex = nMiscCfgAddress;
            this.DSBox57.Text = "0x00";
            this.DSBox57.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox47.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox47.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox47.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox47.Location = new System.Drawing.Point(395, 282);
            this.DSBox47.Name = "DSBox47";
            this.DSBox47.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox47.TabIndex = 42;
            this.DSBox47.Text = "0x00";
            this.DSBox47.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox37.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox37.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox37.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox37.Location = new System.Drawing.Point(343, 282);
            this.DSBox37.Name = "DSBox37";
            this.DSBox37.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox37.TabIndex = nQRTable20Address;
            this.DSBox37.Text = "0x00";
            this.DSBox37.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox50.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox50.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox50.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox50.Location = new System.Drawing.Point(447, 114);
            this.DSBox50.Name = "DSBox50";
            this.DSBox50.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox50.TabIndex = 43;
            this.DSBox50.Text = "0x00";
            this.DSBox50.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox27.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox27.Enabled = false;
            this.DSBox27.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox27.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox27.Location = new System.Drawing.Point(291, 282);
            this.DSBox27.Name = "DSBox27";
            this.DSBox27.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox27.TabIndex = 26;
            this.DSBox27.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox10.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox10.Enabled = false;
            this.DSBox10.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox10.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox10.Location = new System.Drawing.Point(239, 114);
            this.DSBox10.Name = "DSBox10";
            this.DSBox10.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox10.TabIndex = ConfigAddress;
            this.DSBox10.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label117.AutoSize = true;
            this.Label117.Location = new System.Drawing.Point(142, 284);
            this.Label117.Name = "Label117";
            this.Label117.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label117.TabIndex = 223;
            this.Label117.Text = "Byte 7";

            this.Label118.AutoSize = true;
            this.Label118.Location = new System.Drawing.Point(241, nProtCfg2Address);
            this.Label118.Name = "Label118";
            this.Label118.Size = new System.Drawing.Size(46, nSAlrtThAddress);
            this.Label118.TabIndex = 181;
            this.Label118.Text = "Page 1";

            this.DSBox17.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox17.Enabled = false;
            this.DSBox17.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox17.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox17.Location = new System.Drawing.Point(239, 282);
            this.DSBox17.Name = "DSBox17";
            this.DSBox17.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox17.TabIndex = 18;
            this.DSBox17.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label119.AutoSize = true;
            this.Label119.Location = new System.Drawing.Point(142, 116);
            this.Label119.Name = "Label119";
            this.Label119.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label119.TabIndex = 182;
            this.Label119.Text = "Byte 0";

            this.DSBox56.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox56.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox56.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox56.Location = new System.Drawing.Point(447, 258);
            this.DSBox56.Name = "DSBox56";
            this.DSBox56.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox56.TabIndex = 49;
            this.DSBox56.Text = "0x00";
            this.DSBox56.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox20.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox20.Enabled = false;
            this.DSBox20.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox20.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox20.Location = new System.Drawing.Point(291, 114);
            this.DSBox20.Name = "DSBox20";
            this.DSBox20.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox20.TabIndex = 19;
            this.DSBox20.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox46.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox46.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox46.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox46.Location = new System.Drawing.Point(395, 258);
            this.DSBox46.Name = "DSBox46";
            this.DSBox46.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox46.TabIndex = nFullCapRepAddress;
            this.DSBox46.Text = "0x00";
            this.DSBox46.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label120.AutoSize = true;
            this.Label120.Location = new System.Drawing.Point(293, nProtCfg2Address);
            this.Label120.Name = "Label120";
            this.Label120.Size = new System.Drawing.Size(46, nSAlrtThAddress);
            this.Label120.TabIndex = 185;
            this.Label120.Text = "Page 2";

            this.DSBox36.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox36.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox36.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox36.Location = new System.Drawing.Point(343, 258);
            this.DSBox36.Name = "DSBox36";
            this.DSBox36.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox36.TabIndex = 33;
            this.DSBox36.Text = "0x00";
            this.DSBox36.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox30.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox30.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox30.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox30.Location = new System.Drawing.Point(343, 114);
            this.DSBox30.Name = "DSBox30";
            this.DSBox30.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox30.TabIndex = 27;
            this.DSBox30.Text = "0x00";
            this.DSBox30.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox26.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox26.Enabled = false;
            this.DSBox26.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox26.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox26.Location = new System.Drawing.Point(291, 258);
            this.DSBox26.Name = "DSBox26";
            this.DSBox26.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox26.TabIndex = 25;
            this.DSBox26.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label121.AutoSize = true;
            this.Label121.Location = new System.Drawing.Point(345, nProtCfg2Address);
            this.Label121.Name = "Label121";
            this.Label121.Size = new System.Drawing.Size(46, nSAlrtThAddress);
            this.Label121.TabIndex = 188;
            this.Label121.Text = "Page 3";

            this.Label122.AutoSize = true;
            this.Label122.Location = new System.Drawing.Point(142, 260);
            this.Label122.Name = "Label122";
            this.Label122.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label122.TabIndex = 222;
            this.Label122.Text = "Byte 6";

            this.DSBox40.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox40.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox40.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox40.Location = new System.Drawing.Point(395, 114);
            this.DSBox40.Name = "DSBox40";
            this.DSBox40.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox40.TabIndex = nQRTable30Address;
            this.DSBox40.Text = "0x00";
            this.DSBox40.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox16.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox16.Enabled = false;
            this.DSBox16.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox16.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox16.Location = new System.Drawing.Point(239, 258);
            this.DSBox16.Name = "DSBox16";
            this.DSBox16.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox16.TabIndex = 17;
            this.DSBox16.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label123.AutoSize = true;
            this.Label123.Location = new System.Drawing.Point(397, nProtCfg2Address);
            this.Label123.Name = "Label123";
            this.Label123.Size = new System.Drawing.Size(46, nSAlrtThAddress);
            this.Label123.TabIndex = 191;
            this.Label123.Text = "Page 4";

            this.DSBox55.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox55.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox55.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox55.Location = new System.Drawing.Point(447, 234);
            this.DSBox55.Name = "DSBox55";
            this.DSBox55.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox55.TabIndex = nConfigAddress;
            this.DSBox55.Text = "0x00";
            this.DSBox55.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label124.AutoSize = true;
            this.Label124.Location = new System.Drawing.Point(449, nProtCfg2Address);
            this.Label124.Name = "Label124";
            this.Label124.Size = new System.Drawing.Size(46, nSAlrtThAddress);
            this.Label124.TabIndex = 194;
            this.Label124.Text = "Page 5";

            this.DSBox45.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox45.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox45.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox45.Location = new System.Drawing.Point(395, 234);
            this.DSBox45.Name = "DSBox45";
            this.DSBox45.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox45.TabIndex = nBattStatusAddress;
            this.DSBox45.Text = "0x00";
            this.DSBox45.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox11.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox11.Enabled = false;
            this.DSBox11.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox11.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox11.Location = new System.Drawing.Point(239, 138);
            this.DSBox11.Name = "DSBox11";
            this.DSBox11.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox11.TabIndex = nVAlrtThAddress;
            this.DSBox11.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox35.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox35.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox35.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox35.Location = new System.Drawing.Point(343, 234);
            this.DSBox35.Name = "DSBox35";
            this.DSBox35.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox35.TabIndex = nQRTable00Address;
            this.DSBox35.Text = "0x00";
            this.DSBox35.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label125.AutoSize = true;
            this.Label125.Location = new System.Drawing.Point(142, 140);
            this.Label125.Name = "Label125";
            this.Label125.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label125.TabIndex = 199;
            this.Label125.Text = "Byte 1";

            this.DSBox25.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox25.Enabled = false;
            this.DSBox25.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox25.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox25.Location = new System.Drawing.Point(291, 234);
            this.DSBox25.Name = "DSBox25";
            this.DSBox25.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox25.TabIndex = 24;
            this.DSBox25.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox21.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox21.Enabled = false;
            this.DSBox21.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox21.Location = new System.Drawing.Point(291, 138);
            this.DSBox21.Name = "DSBox21";
            this.DSBox21.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox21.TabIndex = 20;
            this.DSBox21.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label126.AutoSize = true;
            this.Label126.Location = new System.Drawing.Point(142, 236);
            this.Label126.Name = "Label126";
            this.Label126.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label126.TabIndex = 221;
            this.Label126.Text = "Byte 5";

            this.DSBox31.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox31.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox31.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox31.Location = new System.Drawing.Point(343, 138);
            this.DSBox31.Name = "DSBox31";
            this.DSBox31.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox31.TabIndex = nIChgTermAddress;
            this.DSBox31.Text = "0x00";
            this.DSBox31.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox15.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox15.Enabled = false;
            this.DSBox15.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox15.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox15.Location = new System.Drawing.Point(239, 234);
            this.DSBox15.Name = "DSBox15";
            this.DSBox15.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox15.TabIndex = 16;
            this.DSBox15.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox41.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox41.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox41.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox41.Location = new System.Drawing.Point(395, 138);
            this.DSBox41.Name = "DSBox41";
            this.DSBox41.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox41.TabIndex = 36;
            this.DSBox41.Text = "0x00";
            this.DSBox41.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox54.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox54.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox54.Location = new System.Drawing.Point(447, 210);
            this.DSBox54.Name = "DSBox54";
            this.DSBox54.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox54.TabIndex = 47;
            this.DSBox54.Text = "0x00";
            this.DSBox54.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox51.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox51.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox51.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox51.Location = new System.Drawing.Point(447, 138);
            this.DSBox51.Name = "DSBox51";
            this.DSBox51.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox51.TabIndex = 44;
            this.DSBox51.Text = "0x00";
            this.DSBox51.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox44.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox44.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox44.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox44.Location = new System.Drawing.Point(395, 210);
            this.DSBox44.Name = "DSBox44";
            this.DSBox44.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox44.TabIndex = 39;
            this.DSBox44.Text = "0x00";
            this.DSBox44.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox12.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox12.Enabled = false;
            this.DSBox12.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox12.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox12.Location = new System.Drawing.Point(239, 162);
            this.DSBox12.Name = "DSBox12";
            this.DSBox12.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox12.TabIndex = nTAlrtThAddress;
            this.DSBox12.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox34.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox34.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox34.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox34.Location = new System.Drawing.Point(343, 210);
            this.DSBox34.Name = "DSBox34";
            this.DSBox34.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox34.TabIndex = nLearnCfgAddress;
            this.DSBox34.Text = "0x00";
            this.DSBox34.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label127.AutoSize = true;
            this.Label127.Location = new System.Drawing.Point(142, 164);
            this.Label127.Name = "Label127";
            this.Label127.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label127.TabIndex = 208;
            this.Label127.Text = "Byte 2";

            this.DSBox24.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox24.Enabled = false;
            this.DSBox24.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox24.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox24.Location = new System.Drawing.Point(291, 210);
            this.DSBox24.Name = "DSBox24";
            this.DSBox24.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox24.TabIndex = 23;
            this.DSBox24.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox22.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox22.Enabled = false;
            this.DSBox22.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox22.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox22.Location = new System.Drawing.Point(291, 162);
            this.DSBox22.Name = "DSBox22";
            this.DSBox22.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox22.TabIndex = 21;
            this.DSBox22.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label128.AutoSize = true;
            this.Label128.Location = new System.Drawing.Point(142, 212);
            this.Label128.Name = "Label128";
            this.Label128.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label128.TabIndex = 220;
            this.Label128.Text = "Byte 4";

            this.DSBox32.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox32.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox32.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox32.Location = new System.Drawing.Point(343, 162);
            this.DSBox32.Name = "DSBox32";
            this.DSBox32.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox32.TabIndex = nFilterCfgAddress;
            this.DSBox32.Text = "0x00";
            this.DSBox32.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox14.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox14.Enabled = false;
            this.DSBox14.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox14.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox14.Location = new System.Drawing.Point(239, 210);
            this.DSBox14.Name = "DSBox14";
            this.DSBox14.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox14.TabIndex = nSAlrtThAddress;
            this.DSBox14.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox42.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox42.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox42.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox42.Location = new System.Drawing.Point(395, 162);
            this.DSBox42.Name = "DSBox42";
            this.DSBox42.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox42.TabIndex = nFullCapNomAddress;
            this.DSBox42.Text = "0x00";
            this.DSBox42.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox53.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox53.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox53.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox53.Location = new System.Drawing.Point(447, 186);
            this.DSBox53.Name = "DSBox53";
            this.DSBox53.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox53.TabIndex = 46;
            this.DSBox53.Text = "0x00";
            this.DSBox53.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox52.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox52.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox52.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox52.Location = new System.Drawing.Point(447, 162);
            this.DSBox52.Name = "DSBox52";
            this.DSBox52.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox52.TabIndex = 45;
            this.DSBox52.Text = "0x00";
            this.DSBox52.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox43.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox43.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox43.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox43.Location = new System.Drawing.Point(395, 186);
            this.DSBox43.Name = "DSBox43";
            this.DSBox43.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox43.TabIndex = 38;
            this.DSBox43.Text = "0x00";
            this.DSBox43.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox13.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox13.Enabled = false;
            this.DSBox13.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox13.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox13.Location = new System.Drawing.Point(239, 186);
            this.DSBox13.Name = "DSBox13";
            this.DSBox13.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox13.TabIndex = nIAlrtThAddress;
            this.DSBox13.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.DSBox33.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox33.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox33.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox33.Location = new System.Drawing.Point(343, 186);
            this.DSBox33.Name = "DSBox33";
            this.DSBox33.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox33.TabIndex = nVEmptyAddress;
            this.DSBox33.Text = "0x00";
            this.DSBox33.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label129.AutoSize = true;
            this.Label129.Location = new System.Drawing.Point(142, 188);
            this.Label129.Name = "Label129";
            this.Label129.Size = new System.Drawing.Size(nBattStatusAddress, nSAlrtThAddress);
            this.Label129.TabIndex = 216;
            this.Label129.Text = "Byte 3";

            this.DSBox23.BackColor = System.Drawing.SystemColors.Window;
            this.DSBox23.Enabled = false;
            this.DSBox23.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DSBox23.ForeColor = System.Drawing.SystemColors.ControlText;
            this.DSBox23.Location = new System.Drawing.Point(291, 186);
            this.DSBox23.Name = "DSBox23";
            this.DSBox23.Size = new System.Drawing.Size(nMiscCfgAddress, 22);
            this.DSBox23.TabIndex = 22;
            this.DSBox23.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.Label115.Location = new System.Drawing.Point(6, nQRTable00Address);
            this.Label115.Name = "Label115";
            this.Label115.Size = new System.Drawing.Size(843, nRelaxCfgAddress);
            this.Label115.TabIndex = 27;
            this.Label115.Text = resources.GetString("Label115.Text");

            this.MaximGroupBox19.BackgroundColor = System.Drawing.Color.White;
            this.MaximGroupBox19.Controls.Add(this.Label132);
            this.MaximGroupBox19.Controls.Add(this.ICAModeComboBox);
            this.MaximGroupBox19.Controls.Add(this.DSEnableCheckBox);
            this.MaximGroupBox19.Controls.Add(this.Label139);
            this.MaximGroupBox19.Location = new System.Drawing.Point(nSAlrtThAddress, nSAlrtThAddress);
            this.MaximGroupBox19.Name = "MaximGroupBox19";
            this.MaximGroupBox19.Size = new System.Drawing.Size(855, 119);
            this.MaximGroupBox19.TabIndex = nRFastVShdnAddress;
            this.MaximGroupBox19.TabStop = false;
            this.MaximGroupBox19.Text = "Step DS1: DS2438 Mode Settings";

            this.Label132.Location = new System.Drawing.Point(270, nTPrtTh1Address);
            this.Label132.Name = "Label132";
            this.Label132.Size = new System.Drawing.Size(nCGainAddress, 16);
            this.Label132.TabIndex = nVEmptyAddress;
            this.Label132.Text = "ICA Mode";
            this.Label132.TextAlign = System.Drawing.ContentAlignment.MiddleRight;

            this.ICAModeComboBox.BackColor = System.Drawing.Color.White;
            this.ICAModeComboBox.DropDownHeight = 200;
            this.ICAModeComboBox.DropDownWidth = 342;
            this.ICAModeComboBox.Items.AddRange(new object[] {
                "0. Pure coulomb counter",
                "1. Voltage adjusted coulomb counter",
                "2. Pure coulomb counter gated by Threshold register"});
            this.ICAModeComboBox.Location = new System.Drawing.Point(343, nRSenseAddress);
            this.ICAModeComboBox.Name = "ICAModeComboBox";
            this.ICAModeComboBox.Size = new System.Drawing.Size(342, 21);
            this.ICAModeComboBox.TabIndex = 2;
            this.ICAModeComboBox.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ICAModeComboBox.TextAlignDropDownList = System.Windows.Forms.HorizontalAlignment.Left;

            this.DSEnableCheckBox.AutoSize = true;
            this.DSEnableCheckBox.Checked = true;
            this.DSEnableCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.DSEnableCheckBox.Location = new System.Drawing.Point(62, nRSenseAddress);
            this.DSEnableCheckBox.Name = "DSEnableCheckBox";
            this.DSEnableCheckBox.Size = new System.Drawing.Size(146, 19);
            this.DSEnableCheckBox.TabIndex = 1;
            this.DSEnableCheckBox.Text = "Enable DS2438 Mode";
            this.DSEnableCheckBox.UseVisualStyleBackColor = true;

            this.Label139.Location = new System.Drawing.Point(6, nQRTable00Address);
            this.Label139.Name = "Label139";
            this.Label139.Size = new System.Drawing.Size(843, nQRTable30Address);
            this.Label139.TabIndex = 27;
            this.Label139.Text = resources.GetString("Label139.Text");

            this.ConfigurePreviousBtnDS.Location = new System.Drawing.Point(nSAlrtThAddress, 760);
            this.ConfigurePreviousBtnDS.Name = "ConfigurePreviousBtnDS";
            this.ConfigurePreviousBtnDS.Size = new System.Drawing.Size(nTOffAddress, 23);
            this.ConfigurePreviousBtnDS.TabIndex = 68;
            this.ConfigurePreviousBtnDS.Text = "Previous";
            this.ConfigurePreviousBtnDS.UseVisualStyleBackColor = true;
            this.ConfigurePreviousBtnDS.Click += new System.EventHandler(this.ConfigurePreviousBtn_Click);

            this.ConfigureNextBtnDS.Location = new System.Drawing.Point(787, 760);
            this.ConfigureNextBtnDS.Name = "ConfigureNextBtnDS";
            this.ConfigureNextBtnDS.Size = new System.Drawing.Size(nTOffAddress, 23);
            this.ConfigureNextBtnDS.TabIndex = 67;
            this.ConfigureNextBtnDS.Text = "Next";
            this.ConfigureNextBtnDS.UseVisualStyleBackColor = true;
            this.ConfigureNextBtnDS.Click += new System.EventHandler(this.ConfigureNextBtn_Click);

            this.TabPage11.AutoScroll = true;
            this.TabPage11.Controls.Add(this.MaximGroupBox10);
            this.TabPage11.Controls.Add(this.ConfigurePreviousBtn8);
            this.TabPage11.Controls.Add(this.ConfigureNextBtn8);
            this.TabPage11.Location = new System.Drawing.Point(4, 25);
            this.TabPage11.Name = "TabPage11";
            this.TabPage11.Size = new System.Drawing.Size(877, 797);
            this.TabPage11.TabIndex = 8;
            this.TabPage11.Text = "TabPage11";
            this.TabPage11.UseVisualStyleBackColor = true;

            this.MaximGroupBox10.BackgroundColor = System.Drawing.Color.White;
            this.MaximGroupBox10.Controls.Add(this.label179);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox69);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox68);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox6C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox63);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox62);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox61);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox60);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox67);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox66);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox65);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox64);
            this.MaximGroupBox10.Controls.Add(this.Label65);
            this.MaximGroupBox10.Controls.Add(this.Label71);
            this.MaximGroupBox10.Controls.Add(this.Label72);
            this.MaximGroupBox10.Controls.Add(this.Label73);
            this.MaximGroupBox10.Controls.Add(this.Label74);
            this.MaximGroupBox10.Controls.Add(this.Label75);
            this.MaximGroupBox10.Controls.Add(this.Label76);
            this.MaximGroupBox10.Controls.Add(this.Label77);
            this.MaximGroupBox10.Controls.Add(this.Label78);
            this.MaximGroupBox10.Controls.Add(this.Label66);
            this.MaximGroupBox10.Controls.Add(this.Label67);
            this.MaximGroupBox10.Controls.Add(this.Label68);
            this.MaximGroupBox10.Controls.Add(this.Label70);
            this.MaximGroupBox10.Controls.Add(this.Label61);
            this.MaximGroupBox10.Controls.Add(this.Label62);
            this.MaximGroupBox10.Controls.Add(this.Label60);
            this.MaximGroupBox10.Controls.Add(this.Label59);
            this.MaximGroupBox10.Controls.Add(this.Label58);
            this.MaximGroupBox10.Controls.Add(this.Label57);
            this.MaximGroupBox10.Controls.Add(this.Label56);
            this.MaximGroupBox10.Controls.Add(this.Label55);
            this.MaximGroupBox10.Controls.Add(this.Label9);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5B);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5A);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox09);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox19);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox29);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox39);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox49);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox59);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox08);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox18);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox28);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox38);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox48);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox58);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5F);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5E);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5D);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox0C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox1C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox2C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox3C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox4C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox5C);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox03);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox13);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox23);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox33);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox43);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox53);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox02);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox12);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox22);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox32);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox42);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox52);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox01);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox11);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox21);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox31);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox41);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox51);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox00);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox10);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox20);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox30);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox40);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox50);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox07);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox17);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox27);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox37);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox47);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox57);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox06);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox16);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox26);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox36);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox46);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox56);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox05);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox15);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox25);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox35);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox45);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox55);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox04);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox14);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox24);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox34);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox44);
            this.MaximGroupBox10.Controls.Add(this.Label63);
            this.MaximGroupBox10.Controls.Add(this.Label64);
            this.MaximGroupBox10.Controls.Add(this.MemoryBox54);
            this.MaximGroupBox10.Controls.Add(this.Label69);
            this.MaximGroupBox10.Location = new System.Drawing.Point(nSAlrtThAddress, nSAlrtThAddress);
            this.MaximGroupBox10.Name = "MaximGroupBox10";
            this.MaximGroupBox10.Size = new System.Drawing.Size(855, 560);
            this.MaximGroupBox10.TabIndex = 25;
            this.MaximGroupBox10.TabStop = false;
            this.MaximGroupBox10.Text = "Step 18 / 20: General Purpose Data Storage";

            this.label179.Font = new System.Drawing.Font("Arial", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label179.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.label179.Location = new System.Drawing.Point(430, nDesignVoltageAddress);
            this.label179.Name = "label179";
            this.label179.Size = new System.Drawing.Size(nSBSCfgAddress, 19);
            this.label179.TabIndex = 175;
            this.label179.Text = "0x1EX";
            this.label179.TextAlign = System.Drawing.ContentAlignment.BottomCenter;

            this.MemoryBox6B.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6B.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6B.Location = new System.Drawing.Point(430, 363);
            this.MemoryBox6B.Name = "MemoryBox6B";
            this.MemoryBox6B.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6B.TabIndex = 170;
            this.MemoryBox6B.Text = "0000";
            this.MemoryBox6B.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox6A.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6A.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6A.Location = new System.Drawing.Point(430, 341);
            this.MemoryBox6A.Name = "MemoryBox6A";
            this.MemoryBox6A.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6A.TabIndex = 169;
            this.MemoryBox6A.Text = "0000";
            this.MemoryBox6A.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox69.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox69.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox69.Location = new System.Drawing.Point(430, 319);
            this.MemoryBox69.Name = "MemoryBox69";
            this.MemoryBox69.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox69.TabIndex = 168;
            this.MemoryBox69.Text = "0000";
            this.MemoryBox69.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox68.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox68.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox68.Location = new System.Drawing.Point(430, 297);
            this.MemoryBox68.Name = "MemoryBox68";
            this.MemoryBox68.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox68.TabIndex = 167;
            this.MemoryBox68.Text = "0000";
            this.MemoryBox68.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox6F.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6F.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6F.Location = new System.Drawing.Point(430, 451);
            this.MemoryBox6F.Name = "MemoryBox6F";
            this.MemoryBox6F.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6F.TabIndex = 174;
            this.MemoryBox6F.Text = "0000";
            this.MemoryBox6F.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox6E.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6E.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6E.Location = new System.Drawing.Point(430, 429);
            this.MemoryBox6E.Name = "MemoryBox6E";
            this.MemoryBox6E.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6E.TabIndex = 173;
            this.MemoryBox6E.Text = "0000";
            this.MemoryBox6E.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox6D.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6D.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6D.Location = new System.Drawing.Point(430, 407);
            this.MemoryBox6D.Name = "MemoryBox6D";
            this.MemoryBox6D.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6D.TabIndex = 172;
            this.MemoryBox6D.Text = "0000";
            this.MemoryBox6D.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox6C.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox6C.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox6C.Location = new System.Drawing.Point(430, 385);
            this.MemoryBox6C.Name = "MemoryBox6C";
            this.MemoryBox6C.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox6C.TabIndex = 171;
            this.MemoryBox6C.Text = "0000";
            this.MemoryBox6C.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox63.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox63.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox63.Location = new System.Drawing.Point(430, 187);
            this.MemoryBox63.Name = "MemoryBox63";
            this.MemoryBox63.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox63.TabIndex = 162;
            this.MemoryBox63.Text = "0000";
            this.MemoryBox63.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox62.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox62.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox62.Location = new System.Drawing.Point(430, 165);
            this.MemoryBox62.Name = "MemoryBox62";
            this.MemoryBox62.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox62.TabIndex = 161;
            this.MemoryBox62.Text = "0000";
            this.MemoryBox62.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox61.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox61.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox61.Location = new System.Drawing.Point(430, 143);
            this.MemoryBox61.Name = "MemoryBox61";
            this.MemoryBox61.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox61.TabIndex = 160;
            this.MemoryBox61.Text = "0000";
            this.MemoryBox61.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox60.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox60.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox60.Location = new System.Drawing.Point(430, 121);
            this.MemoryBox60.Name = "MemoryBox60";
            this.MemoryBox60.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox60.TabIndex = 159;
            this.MemoryBox60.Text = "0000";
            this.MemoryBox60.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox67.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox67.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox67.Location = new System.Drawing.Point(430, 275);
            this.MemoryBox67.Name = "MemoryBox67";
            this.MemoryBox67.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox67.TabIndex = 166;
            this.MemoryBox67.Text = "0000";
            this.MemoryBox67.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;

            this.MemoryBox66.BackColor = System.Drawing.SystemColors.Window;
            this.MemoryBox66.Font = new System.Drawing.Font("Arial", 9f, System.Drawing.FontStyle.Bold);
            this.MemoryBox66.Location = new System.Drawing.Point(430, 253);
            this.MemoryBox66.Name = "MemoryBox66";
            this.MemoryBox66.Size = new System.Drawing.Size(nSBSCfgAddress, 21);
            this.MemoryBox66.TabIndex = 165;
            this.MemoryBox66.Text = "0000";
        }
    }
}
