using AlraVio;
using System.ComponentModel;
using System.Threading;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace MAX17320
{
	[DesignerGenerated()]
	public partial class ConfigWizard : Form
	{
		private BC15Class BC15;

		private nODSCThClass nODSCTh;

		private nODSCCfgClass nODSCCfg;

		private nConfigClass nConfig;

		private nPackCfgClass nPackCfg;

		private nMiscCfgClass nMiscCfg;

		private nNVCfg0Class nNVCfg0;

		private nNVCfg1Class nNVCfg1;

		private nNVCfg2Class nNVCfg2;

		private nVAlrtThClass nVAlrtTh;

		private nIAlrtThClass nIAlrtTh;

		private nSAlrtThClass nSAlrtTh;

		private nTAlrtThClass nTAlrtTh;

		private nVEmptyClass nVEmpty;

		private nSBSCfgClass nSBSCfg;

		private nBalThClass nBalTh;

		private nAgeFcCfgClass nAgeFcCfg;

		private nDesignVoltageClass nDesignVoltage;

		private nVprtTh1Class nVprtTh1;

		private nIPrtTh1Class nIPrtTh1;

		private nProtMiscThClass nProtMiscTh;

		private nDelayCfgClass nDelayCfg;

		private ConfigClass Config;

		private nProtCfgClass nProtCfg;

		private nJEITAVClass nJEITAV;

		private nJEITACClass nJEITAC;

		private nOVPCfgClass nOVPCfg;

		private nChgCfgClass nChgCfg;

		private nTPrtTh1Class nTPrtTh1;

		private nTPrtTh2Class nTPrtTh2;

		private nTPrtTh3Class nTPrtTh3;

		private nHibCfgClass nHibCfg;

		private nBattStatusClass nBattStatus;

		private ProtStatusClass ProtStatus;

		private nThermCfgClass nThermCfg;

		private nProtCfg2Class nProtCfg2;

		private nTCurveClass nTCurve;

		private AlternateClass Alternate;

		private TextBox[] MemBox;

		private TextBox[] Status;

		private TextBox[] DSBox;

		private const int UNUSED = -1;

		private const int DevNameAddress = 0x21;

		private const int nODSCThAddress = 0x5D;

		private const int nODSCCfgAddress = 0x5E;

		private const int nIChgTermAddress = 28;

		private const int nFilterCfgAddress = 29;

		private const int nVEmptyAddress = 30;

		private const int nLearnCfgAddress = 31;

		private const int nQRTable00Address = 32;

		private const int nQRTable10Address = 33;

		private const int nQRTable20Address = 34;

		private const int nQRTable30Address = 35;

		private const int nFullCapNomAddress = 0x25;

		private const int nBattStatusAddress = 40;

		private const int nFullCapRepAddress = 0x29;

		private const int nConfigAddress = 0x30;

		private const int nMiscCfgAddress = 50;

		private const int nDesignCapAddress = 0x33;

		private const int nHibCfgAddress = 0x3B;

		private const int nPackCfgAddress = 0x35;

		private const int nRelaxCfgAddress = 0x36;

		private const int nConvCfgAddress = 0x37;

		private const int nNVCfg0Address = 0x38;

		private const int nNVCfg1Address = 0x39;

		private const int nNVCfg2Address = 0x3A;

		private const int nSBSCfgAddress = 0x34;

		private const int nVAlrtThAddress = 12;

		private const int nTAlrtThAddress = 13;

		private const int nIAlrtThAddress = 14;

		private const int nSAlrtThAddress = 15;

		private const int nFullSOCThrAddress = 70;

		private const int nCGainAddress = 72;

		private const int nCGTempCoAddress = 73;

		private const int nTcurveAddress = 73;

		private const int nThermCfgAddress = 74;

		private const int nTOffAddress = 75;

		private const int nManfctrName0Address = 76;

		private const int nManfctrName1Address = 77;

		private const int nManfctrName2Address = 78;

		private const int nRSenseAddress = 79;

		private const int nProtCfg2Address = 95;

		private const int nBalThAddress = 84;

		private const int nAgeFcCfgAddress = 0x62;

		private const int nDesignVoltageAddress = 0x63;

		private const int nRFastVShdnAddress = 0x65;

		private const int nManfctrDateAddress = 0x66;

		private const int nFirstUsedAddress = 0x67;

		private const int nSerialNumber0Address = 0x68;

		private const int nSerialNumber1Address = 0x69;

		private const int nSerialNumber2Address = 0x6A;

		private const int nDeviceName0Address = 0x6B;

		private const int nDeviceName1Address = 0x6C;

		private const int nDeviceName2Address = 0x6D;

		private const int nDeviceName3Address = 0x6E;

		private const int nDeviceName4Address = 0x6F;

		private const int nVprtTh1Address = 80;

		private const int nIPrtTh1Address = 0x53;

		private const int nProtMiscThAddress = 0x56;

		private const int nDelayCfgAddress = 0x5C;

		private const int ConfigAddress = 11;

		private const int nProtCfgAddress = 0x57;

		private const int nJEITAVAddress = 0x59;

		private const int nJEITACAddress = 0x58;

		private const int nOVPCfgAddress = 0x5A;

		private const int nChgCfgAddress = 0x42;

		private const int nTPrtTh1Address = 0x51;

		private const int nTPrtTh2Address = 0x55;

		private const int nTPrtTh3Address = 0x52;

		private const int ProtStatusAddress = 0xD9;

		private const int nVPrtTh1BakAddress = 0xD6;

		private const int arraysize = 112;

		private double ModelCellSize;

		private double IChgTermValue;

		private string ModelINIFileTitle;

		private string ModelINILoadResult;

		private string ConfigINIFileTitle;

		private string ConfigINILoadResult;

		private string OldINITitle;

		private int OldStartRadio;

		private int OldModelRadio;

		private int OldModelIDSelection;

		private int nFirstUsed;

		private int nManfctrDate;

		private int t1Val;

		private int t2Val;

		private int t3Val;

		private int t4Val;

		private int tPermFailHotVal;

		private int tWarmVal;
		private int dieHotVal;
		private int tooHotDischargeVal;

		private double permOVPFailVal;

		private double chargingVoltageColdVal;

		private double chargingVoltageRoomVal;

		private double chargingVoltageWarmVal;

		private double chargingVoltageHotVal;

		private double chargingCurrentRoomVal;

		private double overchargeCurrentRoomVal;

		private double qovflwThVal;

		private int overchargeCurrentColdVal;

		private int overchargeCurrentWarmVal;

		private int overchargeCurrentHotVal;

		private int warmCOEFVal;

		private int coldCOEFVal;

		private int hotCOEFVal;

		private double deltatoOVPVal;

		private double deltatoOVPRVal;

		private double deltatoPermFailVal;

		private double ovpVal;

		private double ovprVal;

		private double overChargeCurrentVal;

		private double emptyVoltageVal;

		private double uvpVal;

		private double prequalVoltageVal;

		private double uvShdnVal;

		private double uOCVPVal;

		private double odcpVal;

		private double scthVal;

		private double odthVal;

		private double currDetVal;

		private int nRSense;

		private int nCGain;

		private int nCGTempCo;

		private double CurrentGain;

		private int CurrentDefaultGain;

		private double CalculatedAvgCurrent;

		private System.Timers.Timer CalTimer;

		private int LastPage;

		private int commStat;

		private string LastBoxValue;

		internal MaximTabControl ConfigureTabControl;

		internal TabPage TabPage1;

		internal MaximButton ConfigureNextBtn1;

		internal TabPage TabPage6;

		internal TabPage TabPage7;

		internal TabPage TabPage8;

		internal TabPage TabPage9;

		internal TabPage TabPage10;

		internal TabPage TabPage11;

		internal TabPage TabPage12;

		internal MaximButton ConfigurePreviousBtn3;

		internal MaximButton ConfigureNextBtn3;

		internal MaximButton ConfigurePreviousBtn4;

		internal MaximButton ConfigureNextBtn4;

		internal MaximButton ConfigurePreviousBtn5;

		internal MaximButton ConfigureNextBtn5;

		internal MaximButton ConfigurePreviousBtn6;

		internal MaximButton ConfigureNextBtn6;

		internal MaximButton ConfigurePreviousBtn7;

		internal MaximButton ConfigureNextBtn7;

		internal MaximButton ConfigurePreviousBtn8;

		internal MaximButton ConfigureNextBtn8;

		internal MaximButton ConfigurePreviousBtn9;

		internal MaximButton ConfigureDoneBtn10;

		internal Label Label14;

		internal Label Label15;

		internal MaximRadioButton StartRadio1;

		internal MaximRadioButton StartRadio2;

		internal Label Label1;

		internal MaximGroupBox MaximGroupBox3;

		internal Label Label18;

		internal MaximRadioButton DoneRadio4;

		internal TextBox SaveFilePathBox;

		internal Label Label19;

		internal MaximRadioButton DoneRadio1;

		internal MaximCheckBox SaveFileCheckBox;

		internal MaximButton SelectPathBtn;

		internal MaximGroupBox MaximGroupBox5;

		internal Label Label22;

		internal Label Label23;

		internal MaximComboBox ThermistorTypeBox;

		internal Label Label24;

		internal MaximGroupBox MaximGroupBox7;

		internal TextBox CurrentReferenceBox;

		internal Label Label30;

		internal MaximGroupBox MaximGroupBox8;

		internal Label Label33;

		internal TextBox TempCoBox;

		internal Label Label31;

		internal TextBox CurrentGainBox;

		internal MaximButton CalibrateGainBtn;

		internal Label Label29;

		internal Label Label28;

		internal Label Label40;

		internal Label Label36;

		internal MaximGroupBox MaximGroupBox9;

		internal Label Label46;

		internal Label Label8;

		internal TextBox sManfctrNameBox;

		internal Label Label41;

		internal TextBox sFirstUsedBox;

		internal Label Label42;

		internal TextBox sManfctrDateBox;

		internal Label Label43;

		internal MaximRadioButton SBSRadio2;

		internal MaximRadioButton SBSRadio1;

		internal Label Label45;

		internal MaximComboBox MaxErrorBox;

		internal MaximCheckBox SBSEnableCheckBox;

		internal Label Label53;

		internal TextBox sDeviceNameBox;

		internal Label Label54;

		internal Label Label51;

		internal TextBox sSerialNumberBox;

		internal Label Label52;

		internal Label Label50;

		internal Label Label49;

		internal Label Label44;

		internal Label Label48;

		internal Label Label47;

		internal MaximGroupBox MaximGroupBox10;

		internal Label Label65;

		internal Label Label71;

		internal Label Label72;

		internal Label Label73;

		internal Label Label74;

		internal Label Label75;

		internal Label Label76;

		internal Label Label77;

		internal Label Label78;

		internal Label Label66;

		internal Label Label67;

		internal Label Label68;

		internal Label Label70;

		internal Label Label61;

		internal Label Label62;

		internal Label Label60;

		internal Label Label59;

		internal Label Label58;

		internal Label Label57;

		internal Label Label56;

		internal Label Label55;

		internal Label Label9;

		internal TextBox MemoryBox0B;

		internal TextBox MemoryBox1B;

		internal TextBox MemoryBox2B;

		internal TextBox MemoryBox3B;

		internal TextBox MemoryBox4B;

		internal TextBox MemoryBox5B;

		internal TextBox MemoryBox0A;

		internal TextBox MemoryBox1A;

		internal TextBox MemoryBox2A;

		internal TextBox MemoryBox3A;

		internal TextBox MemoryBox4A;

		internal TextBox MemoryBox5A;

		internal TextBox MemoryBox09;

		internal TextBox MemoryBox19;

		internal TextBox MemoryBox29;

		internal TextBox MemoryBox39;

		internal TextBox MemoryBox49;

		internal TextBox MemoryBox59;

		internal TextBox MemoryBox08;

		internal TextBox MemoryBox18;

		internal TextBox MemoryBox28;

		internal TextBox MemoryBox38;

		internal TextBox MemoryBox48;

		internal TextBox MemoryBox58;

		internal TextBox MemoryBox0F;

		internal TextBox MemoryBox1F;

		internal TextBox MemoryBox2F;

		internal TextBox MemoryBox3F;

		internal TextBox MemoryBox4F;

		internal TextBox MemoryBox5F;

		internal TextBox MemoryBox0E;

		internal TextBox MemoryBox1E;

		internal TextBox MemoryBox2E;

		internal TextBox MemoryBox3E;

		internal TextBox MemoryBox4E;

		internal TextBox MemoryBox5E;

		internal TextBox MemoryBox0D;

		internal TextBox MemoryBox1D;

		internal TextBox MemoryBox2D;

		internal TextBox MemoryBox3D;

		internal TextBox MemoryBox4D;

		internal TextBox MemoryBox5D;

		internal TextBox MemoryBox0C;

		internal TextBox MemoryBox1C;

		internal TextBox MemoryBox2C;

		internal TextBox MemoryBox3C;

		internal TextBox MemoryBox4C;

		internal TextBox MemoryBox5C;

		internal TextBox MemoryBox03;

		internal TextBox MemoryBox13;

		internal TextBox MemoryBox23;

		internal TextBox MemoryBox33;

		internal TextBox MemoryBox43;

		internal TextBox MemoryBox53;

		internal TextBox MemoryBox02;

		internal TextBox MemoryBox12;

		internal TextBox MemoryBox22;

		internal TextBox MemoryBox32;

		internal TextBox MemoryBox42;

		internal TextBox MemoryBox52;

		internal TextBox MemoryBox01;

		internal TextBox MemoryBox11;

		internal TextBox MemoryBox21;

		internal TextBox MemoryBox31;

		internal TextBox MemoryBox41;

		internal TextBox MemoryBox51;

		internal TextBox MemoryBox00;

		internal TextBox MemoryBox10;

		internal TextBox MemoryBox20;

		internal TextBox MemoryBox30;

		internal TextBox MemoryBox40;

		internal TextBox MemoryBox50;

		internal TextBox MemoryBox07;

		internal TextBox MemoryBox17;

		internal TextBox MemoryBox27;

		internal TextBox MemoryBox37;

		internal TextBox MemoryBox47;

		internal TextBox MemoryBox57;

		internal TextBox MemoryBox06;

		internal TextBox MemoryBox16;

		internal TextBox MemoryBox26;

		internal TextBox MemoryBox36;

		internal TextBox MemoryBox46;

		internal TextBox MemoryBox56;

		internal TextBox MemoryBox05;

		internal TextBox MemoryBox15;

		internal TextBox MemoryBox25;

		internal TextBox MemoryBox35;

		internal TextBox MemoryBox45;

		internal TextBox MemoryBox55;

		internal TextBox MemoryBox04;

		internal TextBox MemoryBox14;

		internal TextBox MemoryBox24;

		internal TextBox MemoryBox34;

		internal TextBox MemoryBox44;

		internal Label Label63;

		internal Label Label64;

		internal TextBox MemoryBox54;

		internal Label Label69;

		internal MaximGroupBox MaximGroupBox12;

		internal Label Label85;

		internal MaximGroupBox MaximGroupBox13;

		internal Label Label79;

		internal Label CycleStartBoxLabel;

		internal MaximNumericUpDown CycleStartBox;

		internal MaximNumericUpDown DeadTargetRatioBox;

		internal Label Label82;

		internal MaximCheckBox EnableAgeForecastingCheckBox;

		internal MaximCheckBox EnableTimeLoggingCheckBox;

		internal MaximCheckBox EnableTMaxMinLoggingCheckBox;

		internal MaximCheckBox EnableVMaxMinLoggingCheckBox;

		internal MaximCheckBox EnableIMaxMinLoggingCheckBox;

		internal MaximCheckBox EnableVoltTempLoggingCheckBox;

		internal MaximCheckBox EnableFullCapRepLoggingCheckBox;

		internal MaximGroupBox MaximGroupBox14;

		internal Label VMAXThresholdBoxLabel;

		internal MaximNumericUpDown VMINThresholdBox;

		internal MaximNumericUpDown VMAXThresholdBox;

		internal Label Label100;

		internal MaximCheckBox VALRTStickyCheckBox;

		internal MaximNumericUpDown IMINThresholdBox;

		internal Label IMINThresholdBoxLabel;

		internal Label IMAXThresholdBoxLabel;

		internal MaximNumericUpDown IMAXThresholdBox;

		internal MaximNumericUpDown SMINThresholdBox;

		internal MaximNumericUpDown SMAXThresholdBox;

		internal Label SMINThresholdBoxLabel;

		internal Label SMAXThresholdBoxLabel;

		internal MaximNumericUpDown TMINThresholdBox;

		internal Label TMINThresholdBoxLabel;

		internal Label TMAXThresholdBoxLabel;

		internal MaximNumericUpDown TMAXThresholdBox;

		internal Label VMINThresholdBoxLabel;

		internal MaximCheckBox EnableSOCChangeAlertsCheckBox;

		internal MaximCheckBox EnableAlertsCheckBox;

		internal MaximCheckBox SALRTStickyCheckBox;

		internal MaximCheckBox TALRTStickyCheckBox;

		internal Label Label84;

		internal MaximGroupBox MaximGroupBox16;

		internal MaximComboBox ModelEmptyVoltageBox;

		internal Label Label89;

		internal TextBox ModelCellSizeBox;

		internal Label Label90;

		internal Label Label91;

		internal MaximRadioButton ModelRadio3;

		internal MaximRadioButton ModelRadio1;

		internal MaximRadioButton ModelRadio2;

		internal MaximButton ModelSelectBtn;

		internal TextBox ModelPathBox;

		internal TextBox ModelTitleBox;

		internal Label Label92;

		internal Label Label93;

		internal MaximCheckBox EZChargeVoltageEnableBox;

		internal MaximRadioButton ResistorRadio3;

		internal MaximRadioButton ResistorRadio2;

		internal MaximRadioButton ResistorRadio1;

		internal MaximGroupBox MaximGroupBox18;

		internal Label Label113;

		internal Label Label112;

		internal Label Label111;

		internal Label Label110;

		internal Label Label109;

		internal Label Label108;

		internal TextBox TextBox97;

		internal TextBox TextBox98;

		internal TextBox TextBox99;

		internal TextBox TextBox100;

		internal TextBox TextBox101;

		internal TextBox TextBox102;

		internal Label Label7;

		internal Label Label11;

		internal Label Label12;

		internal Label Label13;

		internal Label Label32;

		internal Label Label34;

		internal Label Label38;

		internal Label Label39;

		internal Label Label80;

		internal Label Label81;

		internal Label Label83;

		internal Label Label88;

		internal Label Label94;

		internal Label Label95;

		internal Label Label96;

		internal Label Label97;

		internal Label Label98;

		internal Label Label99;

		internal Label Label101;

		internal Label Label102;

		internal Label Label103;

		internal Label Label104;

		internal TextBox Status0B;

		internal TextBox Status1B;

		internal TextBox Status2B;

		internal TextBox Status3B;

		internal TextBox Status4B;

		internal TextBox Status5B;

		internal TextBox Status0A;

		internal TextBox Status1A;

		internal TextBox Status2A;

		internal TextBox Status3A;

		internal TextBox Status4A;

		internal TextBox Status5A;

		internal TextBox Status09;

		internal TextBox Status19;

		internal TextBox Status29;

		internal TextBox Status39;

		internal TextBox Status49;

		internal TextBox Status59;

		internal TextBox Status08;

		internal TextBox Status18;

		internal TextBox Status28;

		internal TextBox Status38;

		internal TextBox Status48;

		internal TextBox Status58;

		internal TextBox Status0F;

		internal TextBox Status1F;

		internal TextBox Status2F;

		internal TextBox Status3F;

		internal TextBox Status4F;

		internal TextBox Status5F;

		internal TextBox Status0E;

		internal TextBox Status1E;

		internal TextBox Status2E;

		internal TextBox Status3E;

		internal TextBox Status4E;

		internal TextBox Status5E;

		internal TextBox Status0D;

		internal TextBox Status1D;

		internal TextBox Status2D;

		internal TextBox Status3D;

		internal TextBox Status4D;

		internal TextBox Status5D;

		internal TextBox Status0C;

		internal TextBox Status1C;

		internal TextBox Status2C;

		internal TextBox Status3C;

		internal TextBox Status4C;

		internal TextBox Status5C;

		internal TextBox Status03;

		internal TextBox Status13;

		internal TextBox Status23;

		internal TextBox Status33;

		internal TextBox Status43;

		internal TextBox Status53;

		internal TextBox Status02;

		internal TextBox Status12;

		internal TextBox Status22;

		internal TextBox Status32;

		internal TextBox Status42;

		internal TextBox Status52;

		internal TextBox Status01;

		internal TextBox Status11;

		internal TextBox Status21;

		internal TextBox Status31;

		internal TextBox Status41;

		internal TextBox Status51;

		internal TextBox Status00;

		internal TextBox Status10;

		internal TextBox Status20;

		internal TextBox Status30;

		internal TextBox Status40;

		internal TextBox Status50;

		internal TextBox Status07;

		internal TextBox Status17;

		internal TextBox Status27;

		internal TextBox Status37;

		internal TextBox Status47;

		internal TextBox Status57;

		internal TextBox Status06;

		internal TextBox Status16;

		internal TextBox Status26;

		internal TextBox Status36;

		internal TextBox Status46;

		internal TextBox Status56;

		internal TextBox Status05;

		internal TextBox Status15;

		internal TextBox Status25;

		internal TextBox Status35;

		internal TextBox Status45;

		internal TextBox Status55;

		internal TextBox Status04;

		internal TextBox Status14;

		internal TextBox Status24;

		internal TextBox Status34;

		internal TextBox Status44;

		internal Label Label105;

		internal Label Label106;

		internal TextBox Status54;

		internal Label Label107;

		internal MaximButton ConfigureNextBtn9;

		internal TabPage TabPage13;

		internal MaximButton ConfigurePreviousBtn10;

		internal MaximCheckBox EnableTemperatureAlertsCheckBox;

		internal Label Label114;

		internal Label ContactMaximLabel;

		internal SaveFileDialog ExportFileDialog;

		internal TabPage TabPageDS;

		internal MaximButton ConfigurePreviousBtnDS;

		internal MaximButton ConfigureNextBtnDS;

		internal Label DS2438Label;

		internal TextBox DS2438ColorBox;

		internal MaximGroupBox MaximGroupBox20;

		internal Label Label115;

		internal MaximGroupBox MaximGroupBox19;

		internal Label Label139;

		internal TextBox DSBox77;

		internal TextBox DSBox67;

		internal TextBox DSBox70;

		internal TextBox DSBox76;

		internal TextBox DSBox66;

		internal TextBox DSBox60;

		internal Label Label130;

		internal TextBox DSBox75;

		internal Label Label131;

		internal TextBox DSBox65;

		internal TextBox DSBox61;

		internal TextBox DSBox74;

		internal TextBox DSBox71;

		internal TextBox DSBox64;

		internal TextBox DSBox62;

		internal TextBox DSBox73;

		internal TextBox DSBox72;

		internal TextBox DSBox63;

		internal TextBox DSBox00;

		internal Label Label116;

		internal TextBox DSBox07;

		internal TextBox DSBox06;

		internal TextBox DSBox01;

		internal TextBox DSBox05;

		internal TextBox DSBox02;

		internal TextBox DSBox04;

		internal TextBox DSBox03;

		internal TextBox DSBox57;

		internal TextBox DSBox47;

		internal TextBox DSBox37;

		internal TextBox DSBox50;

		internal TextBox DSBox27;

		internal TextBox DSBox10;

		internal Label Label117;

		internal Label Label118;

		internal TextBox DSBox17;

		internal Label Label119;

		internal TextBox DSBox56;

		internal TextBox DSBox20;

		internal TextBox DSBox46;

		internal Label Label120;

		internal TextBox DSBox36;

		internal TextBox DSBox30;

		internal TextBox DSBox26;

		internal Label Label121;

		internal Label Label122;

		internal TextBox DSBox40;

		internal TextBox DSBox16;

		internal Label Label123;

		internal TextBox DSBox55;

		internal Label Label124;

		internal TextBox DSBox45;

		internal TextBox DSBox11;

		internal TextBox DSBox35;

		internal Label Label125;

		internal TextBox DSBox25;

		internal TextBox DSBox21;

		internal Label Label126;

		internal TextBox DSBox31;

		internal TextBox DSBox15;

		internal TextBox DSBox41;

		internal TextBox DSBox54;

		internal TextBox DSBox51;

		internal TextBox DSBox44;

		internal TextBox DSBox12;

		internal TextBox DSBox34;

		internal Label Label127;

		internal TextBox DSBox24;

		internal TextBox DSBox22;

		internal Label Label128;

		internal TextBox DSBox32;

		internal TextBox DSBox14;

		internal TextBox DSBox42;

		internal TextBox DSBox53;

		internal TextBox DSBox52;

		internal TextBox DSBox43;

		internal TextBox DSBox13;

		internal TextBox DSBox33;

		internal Label Label129;

		internal TextBox DSBox23;

		internal Label Label132;

		internal MaximComboBox ICAModeComboBox;

		internal MaximCheckBox DSEnableCheckBox;

		internal MaximRadioButton DoneRadio3;

		internal Label Label137;

		internal MaximButton ConfigureUpdateICBtn10;

		internal TabPage TabPage14;

		internal MaximButton ProgramDoneBtn11;

		internal MaximButton ProgramProgramBtn11;

		internal MaximGroupBox MaximGroupBox17;

		internal MaximButton ProgramSelectINIBtn11;

		internal TextBox ConfigPathBox;

		internal TextBox ConfigTitleBox;

		internal Label Label142;

		internal Label Label143;

		internal Label ProgramFileStatusLBL11;

		internal MaximGroupBox MaximGroupBox21;

		internal Label ProgramStatusLBL11;

		internal MaximGroupBox MaximGroupBox1;

		internal MaximButton ConfigureNextBtn11;

		internal Label ConfigureResultLbl10;

		internal GroupBox WriteVerifyTestGroupBox;

		internal MaximCheckBox SkipBurnCheckBox;

		internal MaximCheckBox WriteVerifyCheckToStopCheckBox;

		internal MaximButton MaximButton1;

		internal TextBox IChgTermBox;

		internal Label Label6;

		internal MaximComboBox ModelIDBox;

		internal Label Label141;

		internal Label Label144;

		internal MaximCheckBox cbEnableProtectionAlert;

        private TableLayoutPanel tlpThermistor;
        private MaximRadioButton rb10K;
        private MaximRadioButton rb100K;
        internal Label Label35;
        internal TextBox ResistorBox;

        private TabPage TabPage3;
        internal MaximButton maximButton3;
        internal MaximButton maximButton2;
        internal MaximGroupBox maximGroupBox2;

        private TabPage TabPage4;
        internal MaximButton maximButton5;
        internal MaximButton maximButton4;

        private TabPage TabPage5;
        internal MaximButton maximButton6;
        internal MaximGroupBox maximGroupBox23;
        internal MaximGroupBox maximGroupBox22;
        internal MaximGroupBox maximGroupBox6;
        internal MaximButton maximButton7;
        private Label label148;
        private MaximCheckBox cbEnFETFailDetection;
        private MaximCheckBox cbEnPermFailFault;
        private MaximCheckBox cbEnFETsOObyI2C1W;
        private MaximCheckBox cbEnFETbsOObyALRT;
        private Label label149;
        private Label label151;
        private MaximCheckBox cbPushbuttonWakeup;
        private MaximCheckBox cbBatteryOut;
        private TableLayoutPanel tlpWholeGraph;
        private Panel pnlPermOVPFail;
        private TableLayoutPanel tlpBars;
        private Panel pnlTPermFailHot;
        private Panel pnlDieHot;
        private Panel pnlTooHotDischarge;
        private TableLayoutPanel tlpCold;
        private Panel pnlColdWhite;
        private Panel pnlColdTeal;
        private Panel pnlColdGreen;
        private TableLayoutPanel tlpHot;
        private Panel pnlHotWhite;
        private Panel pnlHotTeal;
        private Panel pnlHotGreen;
        private TableLayoutPanel tlpWarm;
        private Panel pnlWarmWhite;
        private Panel pnlWarmTeal;
        private Panel pnlWarmGreen;
        private TableLayoutPanel tlpRoom;
        private Panel pnlRoomWhite;
        private Panel pnlRoomTeal;
        private Panel pnlRoomGreen;
        private Panel pnlEmpty1;
        private Panel pnlEmpty3;
        private Panel pnlEmpty4;
        private Panel pnlEmpty2;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private Label label154;
        private Label label153;
        private Label label152;
        private Label label156;
        private Label label155;
        private Label label158;
        private Label label157;
        private Label label159;
        private TextBox tbT1;
        private TextBox tbT2;
        private TextBox tbTwarm;
        private TextBox tbT3;
        private TextBox tbT4;
        private TextBox tbTpermFailHot;
        private TextBox tbDieHot;
        private TextBox tbTooHotDischarge;
        private Label label163;
        private Label label162;
        private Label label161;
        private Label label160;
        private Label label164;
        private Label label165;
        private MaximComboBox cboChargingCurrentCold;
        private Label label169;
        private Label label168;
        private Label label167;
        private Label label166;
        private MaximComboBox cboChargingCurrentHot;
        private MaximComboBox cboChargingCurrentWarm;
        private MaximComboBox cboFBCTimer;
        private Label label171;
        private MaximCheckBox cbFullBlocksCharging;
        private MaximComboBox cboCWTTimer;
        private Label label170;
        private MaximCheckBox cbChargerWatchdogTimeout;
        private MaximNumericUpDown nudChargingCurrentRoom;
        private TextBox tbOverchargeCurrentHot;
        private TextBox tbOverchargeCurrentWarm;
        private TextBox tbOverchargeCurrentCold;
        private MaximNumericUpDown nudOverchargeCurrentRoom;
        private MaximComboBox cboOverchargeCurrentSlowTimer;
        private Label label172;
        private Label label176;
        private Label label175;
        private Label label174;
        private MaximComboBox cboOVPTimer;
        private Label label177;
        private Label lblChargingCurrentHot;
        private Label lblChargingCurrentWarm;
        private Label lblChargingCurrentRoom;
        private Label lblChargingCurrentCold;
        private Label lblChargingVoltageCold;
        private Label lblOVPHot;
        private Label lblChargingVoltageHot;
        private Label lblOVPWarm;
        private Label lblChargingVoltageWarm;
        private Label lblOVPRoom;
        private Label lblChargingVoltageRoom;
        private Label lblOVPCold;
        private Label lblPermOVPFail;
        private Label label178;
		private Panel panel2;
		internal TextBox MemoryBox6B;
		internal TextBox MemoryBox6A;
		internal TextBox MemoryBox69;
		internal TextBox MemoryBox68;
		internal TextBox MemoryBox6F;
		internal TextBox MemoryBox6E;
		internal TextBox MemoryBox6D;
		internal TextBox MemoryBox6C;
		internal TextBox MemoryBox63;
		internal TextBox MemoryBox62;
		internal TextBox MemoryBox61;
		internal TextBox MemoryBox60;
		internal TextBox MemoryBox67;
		internal TextBox MemoryBox66;
		internal TextBox MemoryBox65;
		internal TextBox MemoryBox64;
		internal Label label179;
		internal Label label180;
		internal TextBox Status6B;
		internal TextBox Status6A;
		internal TextBox Status69;
		internal TextBox Status68;
		internal TextBox Status6F;
		internal TextBox Status6E;
		internal TextBox Status6D;
		internal TextBox Status6C;
		internal TextBox Status63;
		internal TextBox Status62;
		internal TextBox Status61;
		internal TextBox Status60;
		internal TextBox Status67;
		internal TextBox Status66;
		internal TextBox Status65;
		internal TextBox Status64;
		private Label ConfigRsenseWarningLBL4;
		private MaximComboBox cboHibScalar;
		private MaximComboBox cboPermFailTimer;
		private Label lblClearPermFailWarning;
		private MaximButton btnClearPermFail;
		private MaximNumericUpDown nudPermOVPFail;
		private MaximNumericUpDown nudOverChargeCurrentFast;
		private MaximNumericUpDown nudChargingVoltageRoom;
		private MaximNumericUpDown nudChargingVoltageHot;
		private MaximNumericUpDown nudChargingVoltageWarm;
		private MaximNumericUpDown nudChargingVoltageCold;
		private MaximComboBox cboPreChargeCurrent;
		private Label label5;
		private Label label150;
		private TextBox tbOVPReleaseHot;
		private TextBox tbOVPReleaseWarm;
		private TextBox tbOVPHot;
		private TextBox tbOVPWarm;
		private TextBox tbOVPCold;
		private TextBox tbOVPReleaseCold;
		private MaximNumericUpDown nudOVPReleaseRoom;
		private MaximNumericUpDown nudOVPRoom;
		private MaximCheckBox cbEnableProtection;
		private MaximCheckBox cbEnableJeitaProtection;
		private MaximCheckBox cbEnableJeita;
		private TableLayoutPanel tlpLegend;
		private Panel pnlLegendWhite;
		private Label label183;
		private Panel pnlLegendTeal;
		private Label label184;
		private Panel pnlLegendGreen;
		private Label label186;
		internal MaximGroupBox maximGroupBox4;
		private TableLayoutPanel tableLayoutPanel1;
		private Label label17;
		private Label label86;
		private Label label4;
		private Label label16;
		private Label label20;
		private Label label21;
		private Label label26;
		private Label label37;
		private Label label136;
		private MaximCheckBox cbLoadRemovalDetection;
		private TextBox tbMinimumOperatingVoltage;
		private Label label138;
		private MaximCheckBox cbUVReadyBit;
		private Label label145;
		private Label label146;
		private Label label147;
		private MaximComboBox cboUVPTimer;
		private MaximComboBox cboOverCurrTimer;
		private MaximNumericUpDown nudOverDishargeTimer;
		private MaximNumericUpDown nudShortCircuitTimer;
		private MaximNumericUpDown nudFaultReleaseCurrent;
		private MaximNumericUpDown nudShortCircuitCurrent;
		private MaximNumericUpDown nudOverdischargeCurrFast;
		private MaximNumericUpDown nudOverdischargeCurrSlow;
		private MaximNumericUpDown nudUnderVoltageShutdown;
		private MaximNumericUpDown nudUnderVoltageProtection;
		private MaximNumericUpDown nudUnderOCVProtection;
		private MaximNumericUpDown nudQovflwTh;
		private Label label10;
		private TextBox tbEmptyVoltage;
		private Label label2;
		private MaximComboBox cboTempTimer;
		private Label label87;
		private MaximComboBox cboFibMax;
		private MaximComboBox cboFibScl;
		private Label label173;
		private MaximCheckBox cbEnDP;
		internal TextBox tbAvgCurrent;
		internal TextBox tbCurrent;
		public TextBox tbMemoryWritesRemaining;
		private TableLayoutPanel tableLayoutPanel3;
		private MaximRadioButton rbEnShip;
		private MaximRadioButton rbEnDeepShip;
		private TableLayoutPanel tableLayoutPanel2;
		private MaximRadioButton rbDisHib;
		private MaximRadioButton rbEnHib;
		private Label label133;
		private MaximCheckBox cbEnProtectorChecksum;
		private MaximButton btnSkipOptionalConfiguration;
		private MaximCheckBox cbPermFailStatus;
		private TabPage TabPage2;
		private MaximGroupBox maximGroupBox11;
		private TableLayoutPanel tableLayoutPanel4;
		private MaximNumericUpDown nudThermistorCount;
		private TableLayoutPanel tableLayoutPanel5;
		private MaximRadioButton rbGateDriverVolt1;
		private MaximRadioButton rbGateDriverVolt2;
		private MaximRadioButton rbGateDriverVolt3;
		private TableLayoutPanel tableLayoutPanel6;
		private MaximRadioButton rbLDO2;
		private MaximRadioButton rbLDO3;
		private MaximRadioButton rbLDO1;
		private MaximNumericUpDown nudCellCount;
		private Label label134;
		private Label label182;
		private Label label181;
		private Label label135;
		internal MaximButton maximButton8;
		internal MaximButton maximButton9;
		private Label label185;
		private MaximNumericUpDown nudPreQualVoltage;
		private MaximCheckBox cbEnPreQual;
		private MaximGroupBox maximGroupBox15;
		private TableLayoutPanel tableLayoutPanel7;
		private MaximComboBox cboRmismatch;
		private Label label188;
		private Label label187;
		private MaximComboBox cboBalancingConfiguration;
		private MaximCheckBox cbEnZenerBal;
		private MaximComboBox cboImbalance;
		private Label label189;
		private TextBox tbBeta;
		private Label label25;
		private Label label3;
		private Label label192;
		private Label label191;
		private Label label190;
		private MaximNumericUpDown nudDesignVoltage;
		private MaximNumericUpDown nudMinSysVlotage;
		internal Label label194;
		private MaximComboBox cboChgDetTh;
		private Label label195;
		private MaximComboBox cboSACFG;
		private Label label196;
		internal Label lblSBSRSense;
		internal TextBox nCGainBox;
		internal Label Label140;
		internal MaximCheckBox EnableFaultLoggingCheckBox;
		private MaximGroupBox maximGroupBox24;
		private MaximComboBox cboLeakCurrThr;
		private MaximComboBox cboLeakFaultCfg;
		private Label label27;
		private Label label193;
		private MaximCheckBox cbEnIntSelfDischDetCfg;
	}
}
