// Stand-in for FTDI's managed D2XX wrapper (namespace FTD2XX_NET, class FTDI), which no package
// registry serves and whose native driver is not here. It presents one simulated FT2232H: channel
// A ("Dual RS232-HS A") is unused, channel B ("Dual RS232-HS B") runs the MPSSE command stream
// that MAX17320's FTDI_Wrapper sends. On the low byte, bit 0 is SCL and bit 1 is SDA, both open
// drain with a SimulatedMax17320 on the bus (FTDI.Chip); bit 2 is the 1-Wire line, where no device
// answers. Only the members FTDI_Wrapper calls are here.
using System.Collections.Generic;

namespace FTD2XX_NET
{
	public class FTDI
	{
		public enum FT_STATUS
		{
			FT_OK = 0,
			FT_DEVICE_NOT_FOUND = 2,
			FT_OTHER_ERROR = 18
		}

		public enum FT_FLOW_CONTROL : ushort
		{
			FT_FLOW_RTS_CTS = 0x0100
		}

		public class FT_DEVICE_INFO_NODE
		{
			public uint Flags;
			public string SerialNumber;
			public string Description;
		}

		/// <summary>
		/// The chip on channel B's I2C bus; a new SimulatedMax17320 put here is a fresh chip on the bus.
		/// </summary>
		public static SimulatedMax17320 Chip = new SimulatedMax17320();

		private static bool channelBOpen;
		private Mpsse engine;

		public FT_STATUS GetDeviceList(FT_DEVICE_INFO_NODE[] devicelist)
		{
			devicelist[0] = new FT_DEVICE_INFO_NODE { SerialNumber = "A", Description = "Dual RS232-HS A" };
			// Flags bit 0 tells that the channel is already open.
			devicelist[1] = new FT_DEVICE_INFO_NODE { SerialNumber = "B", Description = "Dual RS232-HS B", Flags = channelBOpen ? 1u : 0u };
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS OpenBySerialNumber(string serialnumber)
		{
			if (serialnumber != "B" || channelBOpen)
				return FT_STATUS.FT_DEVICE_NOT_FOUND;
			channelBOpen = true;
			engine = new Mpsse();
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS Close()
		{
			if (engine == null)
				return FT_STATUS.FT_OTHER_ERROR;
			engine = null;
			channelBOpen = false;
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS SetTimeouts(uint ReadTimeout, uint WriteTimeout)
		{
			return engine == null ? FT_STATUS.FT_OTHER_ERROR : FT_STATUS.FT_OK;
		}

		public FT_STATUS SetLatency(byte Latency)
		{
			return engine == null ? FT_STATUS.FT_OTHER_ERROR : FT_STATUS.FT_OK;
		}

		public FT_STATUS SetFlowControl(FT_FLOW_CONTROL FlowControl, byte Xon, byte Xoff)
		{
			return engine == null ? FT_STATUS.FT_OTHER_ERROR : FT_STATUS.FT_OK;
		}

		/// <summary>
		/// Mode 0 resets the channel, mode 2 starts the MPSSE engine.
		/// </summary>
		public FT_STATUS SetBitMode(byte Mask, byte BitMode)
		{
			if (engine == null)
				return FT_STATUS.FT_OTHER_ERROR;
			engine.Enabled = BitMode == 0x02;
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS Write(byte[] dataBuffer, uint numBytesToWrite, ref uint numBytesWritten)
		{
			numBytesWritten = 0;
			if (engine == null)
				return FT_STATUS.FT_OTHER_ERROR;
			engine.Execute(dataBuffer, (int)numBytesToWrite);
			numBytesWritten = numBytesToWrite;
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS GetRxBytesAvailable(ref uint RxQueue)
		{
			if (engine == null)
				return FT_STATUS.FT_OTHER_ERROR;
			RxQueue = (uint)engine.Reply.Count;
			return FT_STATUS.FT_OK;
		}

		public FT_STATUS Read(byte[] dataBuffer, uint numBytesToRead, ref uint numBytesRead)
		{
			numBytesRead = 0;
			if (engine == null)
				return FT_STATUS.FT_OTHER_ERROR;
			while (numBytesRead < numBytesToRead && engine.Reply.Count > 0)
				dataBuffer[numBytesRead++] = engine.Reply.Dequeue();
			return FT_STATUS.FT_OK;
		}

		/// <summary>
		/// The channel's MPSSE engine: it runs each command and queues the bytes it answers.
		/// </summary>
		private class Mpsse
		{
			public bool Enabled;
			public readonly Queue<byte> Reply = new Queue<byte>();
			private byte lowValue, lowDir, highValue, highDir;

			private SimulatedMax17320 chip { get { return Chip; } }

			// Open-drain lines: low when the adapter drives a 0 or when the chip pulls SDA down.
			private int Scl { get { return (lowDir & 1) != 0 && (lowValue & 1) == 0 ? 0 : 1; } }
			private int MasterSda { get { return (lowDir & 2) != 0 && (lowValue & 2) == 0 ? 0 : 1; } }
			private int Sda { get { return MasterSda & chip.Sda; } }
			private int OneWire { get { return (lowDir & 4) != 0 && (lowValue & 4) == 0 ? 0 : 1; } }

			public void Execute(byte[] buffer, int count)
			{
				if (!Enabled)
					return;
				int i = 0;
				while (i < count)
				{
					byte op = buffer[i++];
					switch (op)
					{
						case 0x80:
							SetLowByte(buffer[i], buffer[i + 1]);
							i += 2;
							break;
						case 0x82:
							highValue = buffer[i];
							highDir = buffer[i + 1];
							i += 2;
							break;
						case 0x81:
							Reply.Enqueue((byte)((lowValue & 0xF8) | (OneWire << 2) | (Sda << 1) | Scl));
							break;
						case 0x83:
							Reply.Enqueue(highValue);
							break;
						case 0x10:
						case 0x11:
							{
								int length = buffer[i] + (buffer[i + 1] << 8) + 1;
								i += 2;
								for (int n = 0; n < length; n++)
									ClockOut(buffer[i++], 8);
								break;
							}
						case 0x12:
						case 0x13:
							ClockOut(buffer[i + 1], buffer[i] + 1);
							i += 2;
							break;
						case 0x20:
						case 0x24:
							{
								int length = buffer[i] + (buffer[i + 1] << 8) + 1;
								i += 2;
								for (int n = 0; n < length; n++)
									Reply.Enqueue((byte)ClockIn(8));
								break;
							}
						case 0x22:
						case 0x26:
							Reply.Enqueue((byte)ClockIn(buffer[i++] + 1));
							break;
						case 0x86:
							i += 2;
							break;
						case 0x84: case 0x85: case 0x87: case 0x8A: case 0x8B: case 0x8C: case 0x8D: case 0x96: case 0x97:
							break;
						default:
							// An opcode the engine does not know is answered with 0xFA and the opcode.
							Reply.Enqueue(0xFA);
							Reply.Enqueue(op);
							break;
					}
				}
			}

			/// <summary>
			/// SDA falling while SCL stays high is a START, SDA rising while SCL stays high a STOP.
			/// </summary>
			private void SetLowByte(byte value, byte direction)
			{
				int scl = Scl, sda = Sda;
				lowValue = value;
				lowDir = direction;
				if (scl == 1 && Scl == 1 && sda != Sda)
				{
					if (Sda == 0)
						chip.Start();
					else
						chip.Stop();
				}
			}

			/// <summary>
			/// Clocks bits out MSB first on SDA; the chip samples the line on each clock.
			/// </summary>
			private void ClockOut(byte data, int bits)
			{
				for (int n = 0; n < bits; n++)
				{
					int bit = (data >> (7 - n)) & 1;
					lowValue = (byte)((lowValue & ~2) | (bit << 1));
					chip.Clock(Sda);
				}
			}

			/// <summary>
			/// Clocks bits in; the last bit read ends in bit 0 of the answer.
			/// </summary>
			private int ClockIn(int bits)
			{
				int value = 0;
				for (int n = 0; n < bits; n++)
				{
					int bit = Sda;
					chip.Clock(bit);
					value = (value << 1) | bit;
				}
				return value & 0xFF;
			}
		}
	}
}
