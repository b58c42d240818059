/*
 * Holds the state of one device register in plain public fields. These fields cover the register's
 * bus and memory addresses, the text for its address, hex and value boxes, a raw long and a double
 * value, MTP tracking flags, and display metadata such as units, format, offset and scalar.
 * DS2438RegisterClass groups twelve such registers with five page arrays.
 */
namespace MAX17320
{
	public class RegisterClass
	{
		private const int UNUSED = -1;

		public string Name;

		public int OneWireAddress;

		public int I2CSlaveAddress;

		public int MemoryAddress;

		public string AddrBoxText;

		public string HexBoxText;

		public string ValueBoxText;

		public long Data;

		public int INIData;

		public double Value;

		public int SBSLength;

		/// <summary>
		/// Allocated with 32 ints for every instance, while SBSLength starts at 0.
		/// </summary>
		public int[] SBSBlock = new int[32];

		public int MTP;

		public bool IsMTP;

		public bool IsWordMTP;

		public bool MTPError;

		public bool MTPSync;

		public int MTPCycleCount;

		public string Type;

		public bool IsSigned;

		public string Units;

		public string Format;

		public float Offset;

		public float Scalar;

		public bool IsReadOnly;

		public bool IsSaveLoad;

		/// <summary>
		/// Sets the defaults. INIData and MTP start at -1, which is the value of UNUSED. Scalar
		/// starts at 1, Offset at 0, and MTPSync starts true while MTPError starts false.
		/// </summary>
		public RegisterClass()
		{
			this.Name = "";
			this.AddrBoxText = "";
			this.HexBoxText = "";
			this.ValueBoxText = "";
			this.INIData = -1;
			this.MTP = -1;
			this.SBSLength = 0;
			this.IsMTP = false;
			this.IsWordMTP = false;
			this.MTPError = false;
			this.MTPSync = true;
			this.MTPCycleCount = 0;
			this.Type = "";
			this.IsSigned = false;
			this.Units = "";
			this.Format = "";
			this.Offset = 0f;
			this.Scalar = 1f;
			this.IsReadOnly = false;
			this.IsSaveLoad = false;
		}
	}

	public class DS2438RegisterClass
	{
		public RegisterClass Status = new RegisterClass();
		public RegisterClass Voltage = new RegisterClass();
		public RegisterClass Temperature = new RegisterClass();
		public RegisterClass Current = new RegisterClass();
		public RegisterClass Threshold = new RegisterClass();
		public RegisterClass Offset = new RegisterClass();
		public RegisterClass ICA = new RegisterClass();
		public RegisterClass DCA = new RegisterClass();
		public RegisterClass CCA = new RegisterClass();
		public RegisterClass ETM = new RegisterClass();
		public RegisterClass EOC = new RegisterClass();
		public RegisterClass DIS = new RegisterClass();
		/// <summary>
		/// Each page array is allocated at eight ints, so none of the five is null on a new
		/// instance.
		/// </summary>
		public int[] Page3 = new int[8];
		public int[] Page4 = new int[8];
		public int[] Page5 = new int[8];
		public int[] Page6 = new int[8];
		public int[] Page7 = new int[8];
	}
}
