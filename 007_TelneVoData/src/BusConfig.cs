/*
 * Turns a comma-separated bus description into a typed configuration object and can apply it to a
 * CmodComm link. Create picks the I2C, SPI or DWI class by BusType. The shared constructor stores
 * the named entries in Items and, when a SPEED entry is present, passes it to the virtual Speed
 * setter, so each subclass override validates it. Speed text becomes SpeedHz, which subclasses
 * check against their allowed rates and turn into the packed SpeedConfig byte; that byte is held
 * as a multiplier ID and a frequency ID. Config pushes the byte to the link, and I2CConfig
 * overrides it to set the I2C speed.
 */
using System;
using TelneVo.Cmod;
using TelneVo.Library;

namespace TelneVo.Data
{
	public abstract class BusConfig
	{
		/// <summary>
		/// Returns null for any BusType other than the three handled here, so callers must check
		/// the result.
		/// </summary>
		public static BusConfig Create(BusType type, string expr)
		{
			switch (type)
			{
				case BusType.I2C:
					return new I2CConfig(expr);

				case BusType.SPI:
					return new SPIConfig(expr);

				case BusType.DWI:
					return new DWIConfig(expr);

				default:
					break;
			}

			return null;
		}

		public abstract BusType Type { get; }

		/// <summary>
		/// Packs the two stored IDs into one byte through CmodComm and is null unless both IDs are
		/// set; the setter splits a byte back into the pair through CmodComm.
		/// </summary>
		public byte? SpeedConfig
		{
			get
			{
				if (m_SpeedConfigMulID != null && m_SpeedConfigFreqID != null)
				{
					return CmodComm.SpeedConfigByte((int)m_SpeedConfigMulID, (int)m_SpeedConfigFreqID);
				}

				return null;
			}

			set
			{
				if (value == null)
				{
					m_SpeedConfigMulID = null;
					m_SpeedConfigFreqID = null;
				}
				else
				{
					int mulID, freqID;
					CmodComm.SpeedConfigByteSplit((byte)value, out mulID, out freqID);
					m_SpeedConfigMulID = mulID;
					m_SpeedConfigFreqID = freqID;
				}
			}
		}

		/// <summary>
		/// Indices into CmodComm's multiplier and frequency tables; the SpeedConfig setter always
		/// sets both or clears both.
		/// </summary>
		private int? m_SpeedConfigMulID;
		private int? m_SpeedConfigFreqID;

		/// <summary>
		/// Derived as SpeedMultipliers[mulID] * SpeedFrequencies[freqID]; the base setter throws,
		/// so only a subclass that overrides it can accept a rate.
		/// </summary>
		public virtual double? SpeedHz
		{
			get
			{
				if (m_SpeedConfigMulID != null && m_SpeedConfigFreqID != null)
					return CmodComm.SpeedMultipliers[(int)m_SpeedConfigMulID] * CmodComm.SpeedFrequencies[(int)m_SpeedConfigFreqID];
				else
					return null;
			}

			set
			{
				throw Exceptions.TBD;
			}
		}

		public virtual string Speed
		{
			get
			{
				if (SpeedHz == null)
					return null;
				double hz = (double)SpeedHz;
				// Uses the largest unit that divides evenly: 2000000 gives "2MHz", 400000 gives
				// "400KHz", and 32500 gives "32500Hz".
				if (hz % 1000000 == 0)
					return (hz / 1000000) + "MHz";
				else if (hz % 1000 == 0)
					return (hz / 1000) + "KHz";
				else
					return hz + "Hz";
			}

			set
			{
				// Accepts text ending in MHz or KHz, so "1.5MHz" becomes 1500000; any other text
				// raises ArgumentException. The result goes through the virtual SpeedHz setter, so
				// the subclass decides whether the rate is allowed.
				var match = value.RegexMatch(@"(?<hz>\S+)MHz", true);
				if (match.Success)
				{
					SpeedHz = StringExtension.ConvertSignedOrDouble(match.Groups["hz"].Value) * 1000 * 1000;
					return;
				}
				match = value.RegexMatch(@"(?<hz>\S+)KHz", true);
				if (match.Success)
				{
					SpeedHz = StringExtension.ConvertSignedOrDouble(match.Groups["hz"].Value) * 1000;
					return;
				}
				throw Exceptions.New<ArgumentException>();
			}
		}

		protected PublicStringIndexedDictionaryType<string> Items
		{
			get
			{
				return m_Items;
			}
		}
		private PublicStringIndexedDictionaryType<string> m_Items = new PublicStringIndexedDictionaryType<string>();

		/// <summary>
		/// Entries without a name are dropped. Speed is assigned before the derived constructor
		/// body runs, but the virtual call still reaches the override, so I2C keywords such as FAST
		/// work here.
		/// </summary>
		protected BusConfig(string expr)
		{
			foreach (var item in NameableValue.ParseCommaed(expr))
			{
				if (item.HasName)
					Items.SetValue(item.Name, item.Value, true);
			}

			if (Items.ContainsKey("SPEED"))
				Speed = Items["SPEED"];
		}

		public virtual void Config(CmodComm cmodcomm)
		{
		}
	}

	public class I2CConfig : BusConfig
	{
		public override BusType Type
		{
			get
			{
				return BusType.I2C;
			}
		}

		public const uint SPEED_HZ_32K = 32000;
		public const uint SPEED_HZ_STANDARD = 100000;
		public const uint SPEED_HZ_FAST = 400000;

		public override double? SpeedHz
		{
			get
			{
				return base.SpeedHz;
			}

			set
			{
				if (value == null)
					SpeedConfig = null;
				else
				{
					// The value is truncated to uint before matching, so 400000.7 counts as
					// 400000; any rate outside the three constants throws
					// ArgumentOutOfRangeException.
					switch ((uint)(double)value)
					{
						case SPEED_HZ_32K:
						case SPEED_HZ_STANDARD:
						case SPEED_HZ_FAST:
							SpeedConfig = CmodComm.SpeedConfigByte((uint)(double)value);
							break;

						default:
							throw Exceptions.New<ArgumentOutOfRangeException>();
					}
				}
			}
		}

		public override string Speed
		{
			get
			{
				if (SpeedHz == null)
					return null;
				// A named rate is reported before the numeric form; 32000 has no name and comes
				// out as "32KHz".
				if ((double)SpeedHz == SPEED_HZ_STANDARD)
					return "STANDARD";
				else if ((double)SpeedHz == SPEED_HZ_FAST)
					return "FAST";
				else
					return base.Speed;
			}

			set
			{
				// Keywords are compared case-insensitively; any other text goes through the base
				// MHz/KHz parsing and then this class's rate check.
				if (value.InsensitivelyEquals("FAST"))
					SpeedHz = SPEED_HZ_FAST;
				else if (value.InsensitivelyEquals("STANDARD"))
					SpeedHz = SPEED_HZ_STANDARD;
				else
					base.Speed = value;
			}
		}

		public I2CConfig(string expr)
			: base(expr)
		{
		}

		public override void Config(CmodComm cmodcomm)
		{
			base.Config(cmodcomm);
			// When no speed was configured, nothing is written, so the link keeps its current I2C
			// speed.
			if (SpeedConfig != null)
				cmodcomm.I2CSpeed = (byte)SpeedConfig;
		}
	}

	public class SPIConfig : BusConfig
	{
		public override BusType Type
		{
			get
			{
				return BusType.SPI;
			}
		}

		public const uint SPEED_HZ_32K = 32000;
		public const uint SPEED_HZ_100K = 100000;
		public const uint SPEED_HZ_400K = 400000;
		public const uint SPEED_HZ_1M = 1000000;
		public const uint SPEED_HZ_2M = 2000000;
		public const uint SPEED_HZ_4M = 4000000;
		public const uint SPEED_HZ_8M = 8000000;

		public override double? SpeedHz
		{
			get
			{
				return base.SpeedHz;
			}

			set
			{
				if (value == null)
					SpeedConfig = null;
				else
				{
					// Same truncation and check as I2C, over seven rates from 32 kHz to 8 MHz.
					switch ((uint)(double)value)
					{
						case SPEED_HZ_32K:
						case SPEED_HZ_100K:
						case SPEED_HZ_400K:
						case SPEED_HZ_1M:
						case SPEED_HZ_2M:
						case SPEED_HZ_4M:
						case SPEED_HZ_8M:
							SpeedConfig = CmodComm.SpeedConfigByte((uint)(double)value);
							break;

						default:
							throw Exceptions.New<ArgumentOutOfRangeException>();
					}
				}
			}
		}

		public virtual int? CPOL { get; set; }

		public virtual int? CPHA { get; set; }

		public virtual bool? CSActiveHigh { get; set; }

		public virtual SPICSShape? CSShape { get; set; }

		public virtual SPICSPinID? CSPinID { get; set; }
		
		/// <summary>
		/// A CPOL or CPHA value that does not convert, or a CSSHAPE or CSPIN that does not parse,
		/// leaves that property null instead of failing; CSACTIVEHIGH is set whenever its key is
		/// present.
		/// </summary>
		public SPIConfig(string expr)
			: base(expr)
		{
			if (Items["CPOL"].TryConvertSigned(out int cpol))
				CPOL = cpol;
			else
				CPOL = null;

			if (Items["CPHA"].TryConvertSigned(out int cpha))
				CPHA = cpha;
			else
				CPHA = null;

			if (!Items.ContainsKey("CSACTIVEHIGH"))
				CSActiveHigh = null;
			else
				CSActiveHigh = Items["CSACTIVEHIGH"].StringToBool();

			if (!Items["CSSHAPE"].TryParse(out SPICSShape csshape))
				CSShape = null;
			else
				CSShape = csshape;

			if (!Items["CSPIN"].TryParse(out SPICSPinID pinid))
				CSPinID = null;
			else
				CSPinID = pinid;
		}
	}

	/// <summary>
	/// Reuses all of the SPI parsing and rate rules and differs only in the bus type it reports.
	/// </summary>
	public class DWIConfig : SPIConfig
	{
		public override BusType Type
		{
			get
			{
				return BusType.DWI;
			}
		}

		public DWIConfig(string expr)
			: base(expr)
		{
		}
	}
}
