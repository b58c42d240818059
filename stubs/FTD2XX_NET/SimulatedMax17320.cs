// Stand-in for the MAX17320 fuel gauge on the adapter's I2C bus (a device that can't be had
// here). It decodes the bus bit by bit (START, STOP, address, ACK, data) and answers at the 8-bit
// addresses 0x6C (registers 0x000-0x0FF) and 0x16 (0x100-0x1FF) with 16-bit words, low byte first,
// the register pointer counting up word by word. What the configuration wizard relies on:
// - 112 words of NV memory (0x180-0x1DF and 0x0E0-0x0EF, the latter also at 0x1E0-0x1EF) behind a
//   shadow RAM that is read and written; the serial number 0x1BC-0x1BF is read only.
// - CommStat 0x061: a value takes effect when written twice in a row; while any of its bits 0x00F9
//   is set, writes to the shadow RAM and to ProtStatus 0x0D9 are ignored. Bit 2 is NVError.
// - Command 0x060: 0xE904 copies the shadow RAM to NV (at most 7 times in a chip's life; else
//   NVError), 0xE001 recalls NV into the shadow RAM, 0xE2FA puts the used copies as a bit mask
//   into 0x1FD.
// - Config2 0x0AB: bit 15 is a firmware reset; it clears itself and sets POR (Status bit 1).
// - Permanent fail: ProtStatus bit 6 and nBattStatus 0x1A8 bit 15, set at start when the
//   environment variable FTD2XX_SIM_PERMFAIL is 1, cleared by writes.
// - Current 0x01C and AvgCurrent 0x01D: the sense voltage (SenseVoltage) in 1.5625 uV steps.
using System;

namespace FTD2XX_NET
{
	public class SimulatedMax17320
	{
		/// <summary>
		/// Voltage across the sense resistor, in volts (negative while discharging).
		/// </summary>
		public double SenseVoltage = -0.02;

		private readonly int[] reg = new int[0x200];
		private readonly int[] nv = new int[112];
		private int copiesUsed;
		private int pendingCommStat = -1;

		// Factory NV contents: wizard index (0x180 + i, or 0x0E0 + i - 96) and word.
		private static readonly int[] Factory = {
			0x0C, 0xFF00, 0x0D, 0x7F80, 0x0E, 0x7F80, 0x0F, 0xFF00, 0x1C, 0x0333, 0x1D, 0x0EA4,
			0x1E, 0xA561, 0x1F, 0x4486, 0x20, 0x3C00, 0x21, 0x1B80, 0x22, 0x0B04, 0x23, 0x0885,
			0x25, 0x0BB8, 0x29, 0x0BB8, 0x30, 0x2210, 0x32, 0x3800, 0x33, 0x0BB8, 0x35, 0x0005, 0x36, 0x0839,
			0x39, 0x0080, 0x3B, 0x870C, 0x3C, 0x4D31, 0x3D, 0x7320, 0x3E, 0x0001, 0x3F, 0x2024,
			0x42, 0x0203, 0x46, 0x5005, 0x48, 0x4000, 0x4A, 0x71BE, 0x4F, 0x01F4, 0x50, 0x3D43,
			0x51, 0x3700, 0x52, 0x4B2D, 0x53, 0x32B5, 0x54, 0x0018, 0x55, 0x320A, 0x56, 0x9541,
			0x57, 0x0200, 0x58, 0x32DB, 0x59, 0x0053, 0x5A, 0x5331, 0x5C, 0x2A95, 0x5D, 0x4218,
			0x5E, 0x0101, 0x63, 0x0E10 };

		public SimulatedMax17320() : this(Environment.GetEnvironmentVariable("FTD2XX_SIM_PERMFAIL") == "1")
		{
		}

		public SimulatedMax17320(bool permanentFail)
		{
			for (int i = 0; i < Factory.Length; i += 2)
				nv[Factory[i]] = Factory[i + 1];
			if (permanentFail)
			{
				nv[0x28] |= 0x8000;
				reg[0x0D9] = 0x0040;
			}
			Recall();
			reg[0x061] = 0x00F9;
			reg[0x000] = 0x0002;
		}

		/// <summary>
		/// Index into the 112 NV words for a register address, or -1.
		/// </summary>
		private static int NvIndex(int address)
		{
			if (address >= 0x180 && address < 0x1E0) return address - 0x180;
			if (address >= 0x0E0 && address < 0x0F0) return address - 0x0E0 + 96;
			return -1;
		}

		private static int Normalize(int address)
		{
			return address >= 0x1E0 && address < 0x1F0 ? address - 0x100 : address;
		}

		private void Recall()
		{
			for (int i = 0; i < 112; i++)
				reg[i < 96 ? 0x180 + i : 0x0E0 + i - 96] = nv[i];
		}

		public int ReadRegister(int address)
		{
			address = Normalize(address);
			if (address == 0x01C || address == 0x01D)
				return (int)Math.Round(SenseVoltage / 1.5625e-6) & 0xFFFF;
			return reg[address];
		}

		public void WriteRegister(int address, int value)
		{
			address = Normalize(address);
			value &= 0xFFFF;
			if (address == 0x061)
			{
				// CommStat changes only on the second of two equal writes; NVBusy and NVError stay.
				if (pendingCommStat == value)
					reg[0x061] = (value & ~0x0006) | (reg[0x061] & 0x0006);
				pendingCommStat = value;
				return;
			}
			pendingCommStat = -1;
			bool locked = (reg[0x061] & 0x00F9) != 0;
			if ((NvIndex(address) >= 0 || address == 0x0D9) && locked)
				return;
			if ((address >= 0x1BC && address <= 0x1BF) || address == 0x01C || address == 0x01D)
				return;
			if (address == 0x060)
			{
				Command(value, locked);
				return;
			}
			if (address == 0x0AB && (value & 0x8000) != 0)
			{
				reg[0x0AB] = value & 0x7FFF;
				reg[0x000] |= 0x0002;
				return;
			}
			reg[address] = value;
		}

		private void Command(int command, bool locked)
		{
			if (command == 0xE904)
			{
				if (locked || copiesUsed >= 7)
				{
					reg[0x061] |= 0x0004;
					return;
				}
				for (int i = 0; i < 112; i++)
					nv[i] = reg[i < 96 ? 0x180 + i : 0x0E0 + i - 96];
				copiesUsed++;
				reg[0x061] &= ~0x0004;
			}
			else if (command == 0xE001)
				Recall();
			else if (command == 0xE2FA)
				reg[0x1FD] = (1 << copiesUsed) - 1;
		}

		#region I2C slave
		private enum Phase { Idle, Receive, AckOut, Transmit, AckIn }

		private Phase phase = Phase.Idle;
		private int shift, bitCount, pointer, bank, lowByte, word;
		private bool expectAddress, expectPointer, reading, haveLow, readLow;
		private int txByte;

		/// <summary>
		/// The level the chip puts on SDA before the next clock: 1 unless it acknowledges or sends a 0.
		/// </summary>
		public int Sda
		{
			get
			{
				if (phase == Phase.AckOut) return 0;
				if (phase == Phase.Transmit) return (txByte >> (7 - bitCount)) & 1;
				return 1;
			}
		}

		public void Start()
		{
			phase = Phase.Receive;
			expectAddress = true;
			shift = bitCount = 0;
		}

		public void Stop()
		{
			phase = Phase.Idle;
		}

		/// <summary>
		/// One SCL pulse with the SDA level the chip sees while SCL is high.
		/// </summary>
		public void Clock(int sda)
		{
			switch (phase)
			{
				case Phase.Receive:
					shift = (shift << 1) | sda;
					if (++bitCount == 8)
						ByteReceived(shift & 0xFF);
					break;
				case Phase.AckOut:
					shift = bitCount = 0;
					if (reading)
					{
						txByte = NextReadByte();
						phase = Phase.Transmit;
					}
					else
						phase = Phase.Receive;
					break;
				case Phase.Transmit:
					if (++bitCount == 8)
						phase = Phase.AckIn;
					break;
				case Phase.AckIn:
					// The master's ACK (SDA low) asks for another byte, a NACK ends the read.
					bitCount = 0;
					if (sda == 0)
					{
						txByte = NextReadByte();
						phase = Phase.Transmit;
					}
					else
						phase = Phase.Idle;
					break;
			}
		}

		private void ByteReceived(int value)
		{
			phase = Phase.AckOut;
			if (expectAddress)
			{
				expectAddress = false;
				if ((value & 0xFE) == 0x6C) bank = 0x000;
				else if ((value & 0xFE) == 0x16) bank = 0x100;
				else
				{
					phase = Phase.Idle;
					return;
				}
				reading = (value & 1) == 1;
				expectPointer = !reading;
				readLow = true;
			}
			else if (expectPointer)
			{
				expectPointer = false;
				pointer = bank + value;
				haveLow = false;
			}
			else if (!haveLow)
			{
				lowByte = value;
				haveLow = true;
			}
			else
			{
				WriteRegister(pointer, lowByte | (value << 8));
				pointer = (pointer + 1) & 0x1FF;
				haveLow = false;
			}
		}

		private int NextReadByte()
		{
			if (readLow)
			{
				readLow = false;
				word = ReadRegister(pointer);
				return word & 0xFF;
			}
			readLow = true;
			pointer = (pointer + 1) & 0x1FF;
			return (word >> 8) & 0xFF;
		}
		#endregion
	}
}
