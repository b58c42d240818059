using System;

namespace MAX17320
{
	/// <summary>
	/// Base of the wizard's register converters. Initialize takes one 16-bit register word and
	/// Compile gives the word back; each converter's fields read and write their bits of that
	/// word, so bits that no field owns pass through unchanged. Voltages are in V, thresholds
	/// across the sense resistor in mV unless noted, temperatures in degrees C.
	/// </summary>
	public class RegisterConverter
	{
		private int word;

		public void Initialize(int word)
		{
			this.word = word & 0xFFFF;
		}

		public int Compile()
		{
			return word;
		}

		protected int Get(int shift, int bits)
		{
			return (word >> shift) & ((1 << bits) - 1);
		}

		protected void Set(int shift, int bits, int value)
		{
			int mask = ((1 << bits) - 1) << shift;
			word = (word & ~mask) | ((value << shift) & mask);
		}

		protected bool Bit(int bit)
		{
			return Get(bit, 1) == 1;
		}

		protected void Bit(int bit, bool value)
		{
			Set(bit, 1, value ? 1 : 0);
		}

		protected int Signed(int shift, int bits)
		{
			int value = Get(shift, bits);
			return value >= 1 << (bits - 1) ? value - (1 << bits) : value;
		}

		protected double Scaled(int shift, int bits, double offset, double step)
		{
			return offset + step * Get(shift, bits);
		}

		protected void Scaled(int shift, int bits, double offset, double step, double value)
		{
			Set(shift, bits, (int)Math.Round((value - offset) / step));
		}
	}

	// Alert thresholds: maximum in the high byte, minimum in the low byte.
	public class nVAlrtThClass : RegisterConverter
	{
		public double VMAX { get { return Scaled(8, 8, 0, 0.02); } set { Scaled(8, 8, 0, 0.02, value); } }
		public double VMIN { get { return Scaled(0, 8, 0, 0.02); } set { Scaled(0, 8, 0, 0.02, value); } }
	}

	public class nTAlrtThClass : RegisterConverter
	{
		public long TMAX { get { return Signed(8, 8); } set { Set(8, 8, (int)value); } }
		public long TMIN { get { return Signed(0, 8); } set { Set(0, 8, (int)value); } }
	}

	// Current alert thresholds in V across the sense resistor, 0.4 mV steps.
	public class nIAlrtThClass : RegisterConverter
	{
		public double IMAX { get { return Signed(8, 8) * 0.0004; } set { Scaled(8, 8, 0, 0.0004, value); } }
		public double IMIN { get { return Signed(0, 8) * 0.0004; } set { Scaled(0, 8, 0, 0.0004, value); } }
	}

	public class nSAlrtThClass : RegisterConverter
	{
		public long SMAX { get { return Get(8, 8); } set { Set(8, 8, (int)value); } }
		public long SMIN { get { return Get(0, 8); } set { Set(0, 8, (int)value); } }
	}

	// Empty voltage in bits 15:7, 10 mV steps.
	public class nVEmptyClass : RegisterConverter
	{
		public double VE { get { return Scaled(7, 9, 0, 0.01); } set { Scaled(7, 9, 0, 0.01, value); } }
	}

	public class nBattStatusClass : RegisterConverter
	{
		public bool PermFail { get { return Bit(15); } set { Bit(15, value); } }
	}

	public class nConfigClass : RegisterConverter
	{
		public bool ProtAlrtEn { get { return Bit(0); } set { Bit(0, value); } }
		public bool Aen { get { return Bit(2); } set { Bit(2, value); } }
		public bool PBen { get { return Bit(5); } set { Bit(5, value); } }
		public bool COMMSH { get { return Bit(6); } set { Bit(6, value); } }
		public bool dSOCen { get { return Bit(7); } set { Bit(7, value); } }
		public bool TAlrtEn { get { return Bit(8); } set { Bit(8, value); } }
		public bool VS { get { return Bit(12); } set { Bit(12, value); } }
		public bool TS { get { return Bit(13); } set { Bit(13, value); } }
		public bool SS { get { return Bit(14); } set { Bit(14, value); } }
	}

	// SACFG: the SOC the alerts follow (RepSOC, AvSOC, MixSOC, VFSOC).
	public class nMiscCfgClass : RegisterConverter
	{
		public int SACFG { get { return Get(0, 2); } set { Set(0, 2, value); } }
	}

	// ICAMd is the DS2438 mode's current accumulator; PowerUnits reports in mW / mWh.
	public class nSBSCfgClass : RegisterConverter
	{
		public int ICAMd { get { return Get(0, 2); } set { Set(0, 2, value); } }
		public int MaxError { get { return Get(2, 2); } set { Set(2, 2, value); } }
		public bool PowerUnits { get { return Bit(4); } set { Bit(4, value); } }
	}

	// NCELLS is the cell count less 2; BkCfg and CPCfg pick the LDO and gate driver voltages.
	public class nPackCfgClass : RegisterConverter
	{
		public long NCELLS { get { return Get(0, 2); } set { Set(0, 2, (int)value); } }
		public long NThrms { get { return Get(2, 3); } set { Set(2, 3, (int)value); } }
		public int CPCfg { get { return Get(8, 2); } set { Set(8, 2, value); } }
		public bool R100 { get { return Bit(11); } set { Bit(11, value); } }
		public int BkCfg { get { return Get(12, 2); } set { Set(12, 2, value); } }
	}

	public class nNVCfg0Class : RegisterConverter
	{
		public bool enAF { get { return Bit(0); } set { Bit(0, value); } }
		public bool enCfg { get { return Bit(1); } set { Bit(1, value); } }
		public bool enDC { get { return Bit(2); } set { Bit(2, value); } }
		public bool enDP { get { return Bit(3); } set { Bit(3, value); } }
		public bool enFCfg { get { return Bit(4); } set { Bit(4, value); } }
		public bool enICT { get { return Bit(5); } set { Bit(5, value); } }
		public bool enLCfg { get { return Bit(6); } set { Bit(6, value); } }
		public bool enMC { get { return Bit(7); } set { Bit(7, value); } }
		public bool enOCV { get { return Bit(8); } set { Bit(8, value); } }
		public bool enRCfg { get { return Bit(9); } set { Bit(9, value); } }
		public bool enSBS { get { return Bit(10); } set { Bit(10, value); } }
		public bool enVE { get { return Bit(11); } set { Bit(11, value); } }
		public bool enX { get { return Bit(12); } set { Bit(12, value); } }
	}

	public class nNVCfg1Class : RegisterConverter
	{
		public bool enAT { get { return Bit(0); } set { Bit(0, value); } }
		public bool enCTE { get { return Bit(1); } set { Bit(1, value); } }
		public bool enDS { get { return Bit(2); } set { Bit(2, value); } }
		public bool enFTh { get { return Bit(3); } set { Bit(3, value); } }
		public bool enJ { get { return Bit(4); } set { Bit(4, value); } }
		public bool enJP { get { return Bit(5); } set { Bit(5, value); } }
		public bool enODSC { get { return Bit(6); } set { Bit(6, value); } }
		public bool enProt { get { return Bit(7); } set { Bit(7, value); } }
		public bool enProtChksm { get { return Bit(8); } set { Bit(8, value); } }
		public bool enRFVSH { get { return Bit(9); } set { Bit(9, value); } }
		public bool enTTF { get { return Bit(10); } set { Bit(10, value); } }
	}

	// FibMax and FibScl index the wizard's fibMaxValues table.
	public class nNVCfg2Class : RegisterConverter
	{
		public int FibMax { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public int FibScl { get { return Get(3, 2); } set { Set(3, 2, value); } }
		public bool enFC { get { return Bit(5); } set { Bit(5, value); } }
		public bool enFL { get { return Bit(6); } set { Bit(6, value); } }
		public bool enMMC { get { return Bit(7); } set { Bit(7, value); } }
		public bool enMMT { get { return Bit(8); } set { Bit(8, value); } }
		public bool enMMV { get { return Bit(9); } set { Bit(9, value); } }
		public bool enMet { get { return Bit(10); } set { Bit(10, value); } }
		public bool enT { get { return Bit(11); } set { Bit(11, value); } }
		public bool enVT { get { return Bit(12); } set { Bit(12, value); } }
	}

	public class nHibCfgClass : RegisterConverter
	{
		public int HibScalar { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public bool EnHib { get { return Bit(15); } set { Bit(15, value); } }
	}

	// PreQualVolt is an offset from the under-voltage protection, -0.32 V to +0.3 V.
	public class nChgCfgClass : RegisterConverter
	{
		public int PreChgCurr { get { return Get(0, 5); } set { Set(0, 5, value); } }
		public double PreQualVolt { get { return Scaled(5, 5, -0.32, 0.02); } set { Scaled(5, 5, -0.32, 0.02, value); } }
	}

	public class nTCurveClass : RegisterConverter
	{
		public int LeakFaultCfg { get { return Get(13, 3); } set { Set(13, 3, value); } }
	}

	public class nThermCfgClass : RegisterConverter
	{
		public int nThermCfgVal { get { return Get(0, 16); } set { Set(0, 16, value); } }
	}

	// UOCVP and UVShdn are kept relative to UVP, so UVP is set first.
	public class nVprtTh1Class : RegisterConverter
	{
		public double UVP { get { return Scaled(10, 6, 2.2, 0.02); } set { Scaled(10, 6, 2.2, 0.02, value); } }
		public double UOCVP { get { return Scaled(5, 5, UVP, 0.04); } set { Scaled(5, 5, UVP, 0.04, value); } }
		public double UVShdn { get { return Scaled(0, 4, UVP - 0.32, 0.04); } set { Scaled(0, 4, UVP - 0.32, 0.04, value); } }
	}

	public class nTPrtTh1Class : RegisterConverter
	{
		public int T1 { get { return Signed(0, 8); } set { Set(0, 8, value); } }
		public int T4 { get { return Signed(8, 8); } set { Set(8, 8, value); } }
	}

	public class nTPrtTh2Class : RegisterConverter
	{
		public int T2 { get { return Signed(0, 8); } set { Set(0, 8, value); } }
		public int T3 { get { return Signed(8, 8); } set { Set(8, 8, value); } }
	}

	public class nTPrtTh3Class : RegisterConverter
	{
		public int Twarm { get { return Signed(0, 8); } set { Set(0, 8, value); } }
		public int TpermFailHot { get { return Signed(8, 8); } set { Set(8, 8, value); } }
	}

	// Overdischarge and overcharge current protection, 0.4 mV steps.
	public class nIPrtTh1Class : RegisterConverter
	{
		public double ODCP { get { return Signed(0, 8) * 0.4; } set { Scaled(0, 8, 0, 0.4, value); } }
		public double OCCP { get { return Signed(8, 8) * 0.4; } set { Scaled(8, 8, 0, 0.4, value); } }
	}

	// Rmismatch in 3.90625 mOhm steps, Imbalance 0 to 0.15 in 0.01 steps.
	public class nBalThClass : RegisterConverter
	{
		public int BALCFG { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public int Rmismatch { get { return Get(3, 5); } set { Set(3, 5, value); } }
		public double Imbalance { get { return Scaled(8, 4, 0, 0.01); } set { Scaled(8, 4, 0, 0.01, value); } }
		public bool Zener { get { return Bit(12); } set { Bit(12, value); } }
	}

	// TooHotDischarge is an offset above T4 in 2 degree steps.
	public class nProtMiscThClass : RegisterConverter
	{
		public double CurrDet { get { return Scaled(0, 4, 2.5, 2.5); } set { Scaled(0, 4, 2.5, 2.5, value); } }
		public double QovflwTh { get { return Scaled(4, 4, 106.25, 6.25); } set { Scaled(4, 4, 106.25, 6.25, value); } }
		public int TooHotDischarge { get { return Get(8, 4) * 2; } set { Set(8, 4, value / 2); } }
		public int DieTempTh { get { return 50 + Get(12, 4) * 5; } set { Set(12, 4, (value - 50) / 5); } }
	}

	public class nProtCfgClass : RegisterConverter
	{
		public int SCTest { get { return Get(0, 1); } set { Set(0, 1, value); } }
		public bool UVRdy { get { return Bit(1); } set { Bit(1, value); } }
		public bool PreqEn { get { return Bit(2); } set { Bit(2, value); } }
		public bool ChgWDTEn { get { return Bit(3); } set { Bit(3, value); } }
		public bool FullEn { get { return Bit(4); } set { Bit(4, value); } }
		public bool DeepShpEn { get { return Bit(5); } set { Bit(5, value); } }
		public bool CmOvrdEn { get { return Bit(6); } set { Bit(6, value); } }
		public bool OvrdEn { get { return Bit(7); } set { Bit(7, value); } }
		public bool FetPFEn { get { return Bit(8); } set { Bit(8, value); } }
		public bool PFEn { get { return Bit(9); } set { Bit(9, value); } }
	}

	// Room charging current in 0.2 mV steps; the COEF fields scale it for cold, warm and hot.
	public class nJEITACClass : RegisterConverter
	{
		public int ColdCOEF { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public int HotCOEF { get { return Get(3, 3); } set { Set(3, 3, value); } }
		public int WarmCOEF { get { return Get(6, 2); } set { Set(6, 2, value); } }
		public double RoomChargingCurrent { get { return Scaled(8, 8, 0, 0.2); } set { Scaled(8, 8, 0, 0.2, value); } }
	}

	// Room charge voltage 4.2 V plus a signed number of 5 mV steps; the others count 20 mV down.
	public class nJEITAVClass : RegisterConverter
	{
		public int dHotChargeV { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public int dColdChargeV { get { return Get(3, 3); } set { Set(3, 3, value); } }
		public int dWarmChargeV { get { return Get(6, 2); } set { Set(6, 2, value); } }
		public double RoomChargeV { get { return 4.2 + Signed(8, 8) * 0.005; } set { Scaled(8, 8, 4.2, 0.005, value); } }
	}

	// Overvoltage protection above the room charge voltage, its release below it, and the
	// permanent-fail level above it.
	public class nOVPCfgClass : RegisterConverter
	{
		public int ChgDetTh { get { return Get(0, 3); } set { Set(0, 3, value); } }
		public double OVP_PermFail { get { return Scaled(4, 4, 0.04, 0.02); } set { Scaled(4, 4, 0.04, 0.02, value); } }
		public double dOVPR { get { return Scaled(8, 4, 0, 0.01); } set { Scaled(8, 4, 0, 0.01, value); } }
		public double dOVP { get { return Scaled(12, 4, 0, 0.01); } set { Scaled(12, 4, 0, 0.01, value); } }
	}

	// The timers are the indexes of the wizard's timer lists.
	public class nDelayCfgClass : RegisterConverter
	{
		public int UVPTimer { get { return Get(0, 2); } set { Set(0, 2, value); } }
		public int TempTimer { get { return Get(2, 2); } set { Set(2, 2, value); } }
		public int permFailTimer { get { return Get(4, 2); } set { Set(4, 2, value); } }
		public int OverCurrTimer { get { return Get(6, 3); } set { Set(6, 3, value); } }
		public int OVPTimer { get { return Get(9, 2); } set { Set(9, 2, value); } }
		public int CHGWDT { get { return Get(11, 2); } set { Set(11, 2, value); } }
		public int FullTimer { get { return Get(13, 2); } set { Set(13, 2, value); } }
	}

	// Overcharge (positive) and overdischarge and short-circuit (negative) thresholds.
	public class nODSCThClass : RegisterConverter
	{
		public double OCTH { get { return Scaled(0, 5, 0, 1.25); } set { Scaled(0, 5, 0, 1.25, value); } }
		public double ODTH { get { return Scaled(5, 5, 0, -2.5); } set { Scaled(5, 5, 0, -2.5, value); } }
		public double SCTH { get { return Scaled(10, 5, 0, -5); } set { Scaled(10, 5, 0, -5, value); } }
	}

	// Overdischarge delay in ms and short-circuit delay in us.
	public class nODSCCfgClass : RegisterConverter
	{
		public double OCDLY { get { return Scaled(0, 4, 0.07, 0.977); } set { Scaled(0, 4, 0.07, 0.977, value); } }
		public long SCDLY { get { return 70 + Get(8, 4) * 61; } set { Set(8, 4, (int)(value - 70) / 61); } }
	}

	public class nProtCfg2Class : RegisterConverter
	{
		public int CheckSum { get { return Get(0, 8); } set { Set(0, 8, value); } }
		public int LeakCurrTh { get { return Get(8, 4); } set { Set(8, 4, value); } }
		public bool CEEn { get { return Bit(12); } set { Bit(12, value); } }
	}

	// Dead target ratio in % and cycle start in cycles.
	public class nAgeFcCfgClass : RegisterConverter
	{
		public double DeadTargetRatio { get { return Scaled(0, 4, 75, 0.78125); } set { Scaled(0, 4, 75, 0.78125, value); } }
		public double CycleStart { get { return Scaled(4, 7, 0, 0.64); } set { Scaled(4, 7, 0, 0.64, value); } }
	}

	// Design voltage in the high byte, minimum system voltage in the low byte, 20 mV steps.
	public class nDesignVoltageClass : RegisterConverter
	{
		public double DesignVoltage { get { return Scaled(8, 8, 0, 0.02); } set { Scaled(8, 8, 0, 0.02, value); } }
		public double MinSysVoltage { get { return Scaled(0, 8, 0, 0.02); } set { Scaled(0, 8, 0, 0.02, value); } }
	}

	public class ConfigClass
	{
	}

	public class ProtStatusClass
	{
	}

	/// <summary>
	/// The chip's default register values, which it uses while the matching enable bit of
	/// nNVCfg0 or nNVCfg1 is clear.
	/// </summary>
	public class AlternateClass
	{
		public int Config = 0x2210;
		public int FilterCfg = 0x0EA4;
		public int FullSOCThr = 0x5005;
		public int IAlrtTh = 0x7F80;
		public int LearnCfg = 0x4486;
		public int MiscCfg = 0x3800;
		public int RelaxCfg = 0x0839;
		public int SAlrtTh = 0xFF00;
		public int TAlrtTh = 0x7F80;
		public int VAlrtTh = 0xFF00;
		public int VEmpty = 0xA561;
	}
}
