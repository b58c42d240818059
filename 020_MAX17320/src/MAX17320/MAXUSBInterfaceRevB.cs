/*
 * Runs register reads and writes on a two-wire (I2C-style) bus and on a 1-Wire bus through an
 * FTDI_Wrapper adapter. Results come back through ref/out parameters and the two public flags, not
 * exceptions. Callers first call Open and then select a bus with ConfigureI2C or OneWireConfigure.
 * Each two-wire method builds a sequence of start, address, pointer and read or write steps on the
 * adapter and calls Send_Data. It then polls the receive count and parses acknowledgement bytes
 * followed by data, retrying when a NACK or wait-out appears. Most methods overwrite AdaptorOK and
 * SlaveOK, so read them right after the call they describe.
 */
using System;

using FTD2XX_NET;

namespace MAX17320
{    
    public class MAXUSBInterfaceRevB
    {    
        protected Object ThreadLock = new Object();
        /// <summary>
        /// Cleared whenever an adapter call returns a status other than FT_OK, or when a 1-Wire
        /// reset call itself fails. Set again by any two-wire method that gets a good status back.
        /// </summary>
        public Boolean AdaptorOK;
        /// <summary>
        /// Reflects whether the device answered the last transaction: set from acknowledgement bits
        /// on the two-wire bus and from the reset response on 1-Wire. The bus configuration methods
        /// also set it from their setup result.
        /// </summary>
        public Boolean SlaveOK;
        /// <summary>
        /// The single adapter used for every transaction; created in the constructor and never
        /// replaced, so all methods share its send and receive queues.
        /// </summary>
        private FTDI_Wrapper ftdi_adapter;
        /// <summary>
        /// Holds the status of the most recent Connect, Scan or Receive_Data call; methods compare
        /// it with FT_OK straight after assigning it.
        /// </summary>
        private FTDI.FT_STATUS communication_status;
        
        /// <summary>
        /// Starts with both flags false, so nothing reports success until Open or Scan has run.
        /// </summary>
        public MAXUSBInterfaceRevB()
        {
            this.ftdi_adapter = new FTDI_Wrapper();
            this.communication_status = FTDI.FT_STATUS.FT_OK;
            this.AdaptorOK = false;
            this.SlaveOK = false;
        }
        
        /// <summary>
        /// Opens the adapter connection; this must succeed before any configure or transfer call.
        /// On failure only AdaptorOK is cleared and SlaveOK keeps its old value.
        /// </summary>
        public void Open()
        {
            this.communication_status = this.ftdi_adapter.Connect();

            if (this.communication_status != FTDI.FT_STATUS.FT_OK)
            {
                this.AdaptorOK = false;
                Console.WriteLine("failed to connect");
            }
            else
            {
                this.AdaptorOK = true;                
                Console.WriteLine("successfully connected");                   
                // A fresh connection says nothing about the device, so the device flag is reset
                // until a configure or transfer call proves otherwise.
                this.SlaveOK = false;
            }
        }

        /// <summary>
        /// Sets the adapter up for two-wire use; a setup result of exactly 1 clears SlaveOK, and
        /// any other value (including 0) sets it. AdaptorOK is left unchanged.
        /// </summary>
        public void ConfigureI2C()
        {
        int Result;

            Result = this.ftdi_adapter.I2C_ConfigureMpsse();
            if(Result == 1)
            {
                this.SlaveOK = false;
            }
            else
            {
                this.SlaveOK = true;
            }
        }
        
        /// <summary>
        /// Unlike Open, both outcomes clear SlaveOK, and AdaptorOK follows the scan status alone.
        /// </summary>
        public void Scan()
        {
            this.communication_status = this.ftdi_adapter.Scan();
            if (this.communication_status == FTDI.FT_STATUS.FT_OK)
            {
                this.AdaptorOK = true;
                this.SlaveOK = false;
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
        }
        
        /// <summary>
        /// Only clears AdaptorOK; no call reaches the adapter, so the connection itself stays as it
        /// was.
        /// </summary>
        public void Close()
        {
            this.AdaptorOK = false;
        }
        
        public void DriveSCLHigh()
        {
        }

        public void DriveSCLLow()
        {
        }

        public void DriveSDAHigh()
        {
        }

        public void DriveSDALow()
        {
        }

        public void DriveRSTHigh()
        {
        }

        public void DriveRSTLow()
        {
        }
               
        /// <summary>
        /// Probes for a device by sending just the address byte between a start and a stop, then
        /// reads back one byte holding the acknowledgement result.
        /// </summary>
        public void Address_2W(Byte I2CAddress)
        {
        Byte[] buffer;
                
            this.ftdi_adapter.I2C_SetStart();
            this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);
            this.ftdi_adapter.I2C_SetStop();
            this.ftdi_adapter.Send_Data();            
            // Exactly one byte is requested because only one byte was sent and acknowledged.
            this.communication_status = this.ftdi_adapter.Receive_Data(1, out buffer);
            
            // The 100 ms pause happens after the reply is read, so every probe costs at least that
            // long, even on failure.
            System.Threading.Thread.Sleep(100);
                       
            if(this.communication_status != FTDI.FT_STATUS.FT_OK)
            {
                this.AdaptorOK = false;
                return;
            }
            
            // Bit 0 set in the returned byte is treated as a NACK: the adapter worked but no
            // device answered at this address.
            if( (buffer[0] & 0x01) > 0)
            {
                this.AdaptorOK = true;
                this.SlaveOK = false;
                return;
            }
            
            this.AdaptorOK = true;
            this.SlaveOK = true;
        }
        /// <summary>
        /// Sends the write address and the low byte of the register pointer, then a second start
        /// and the read address (I2CAddress + 1, so 0x6C becomes 0x6D). It queues no byte reads and
        /// no stop, and it receives nothing, so any reply bytes stay with the adapter.
        /// </summary>
        public void StartRead_TW(Byte I2CAddress,UInt16 MemoryAddress)
        {
            this.ftdi_adapter.I2C_SetStart();

            this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

            this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);
        
            // A plain start is used here, whereas the page, block and word reads use
            // I2C_SetRepeatedStart at this step.
            this.ftdi_adapter.I2C_SetStart();

            this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

            this.ftdi_adapter.Send_Data();

        }
        /// <summary>
        /// Reads 16 little-endian words in one transaction and stores them in Result[0..15], so
        /// Result needs at least 16 entries. Up to six attempts are made; SlaveOK tells whether
        /// Result was filled.
        /// </summary>
        public void ReadPage_TW (Byte I2CAddress, UInt16 MemoryAddress, ref Int32[] Result)
        {
        Byte[] Buffer;
        int RetryCounter = 0;
        bool TimeOut = false;
        UInt32 TimeOutCounter;

            // Reads up to 255 bytes and flushes before starting, so bytes left over from earlier
            // calls such as StartRead_TW cannot shift the acknowledgement and data offsets parsed
            // below.
            this.communication_status = this.ftdi_adapter.Receive_Data(255, out Buffer);
            this.ftdi_adapter.FlushBuffer();

            while(true)
            {
                // Each retry rebuilds the whole transaction from the start condition, because the
                // loop only ends by return.
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);
        
                this.ftdi_adapter.I2C_SetRepeatedStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));
                // 31 reads with acknowledge plus one final read without acknowledge give 32 data
                // bytes, the 16 words; the final read tells the device the transfer ends before
                // the stop.
                for(int i=0;i<31;i++)
                {
                    this.ftdi_adapter.I2C_ReadByte(true);
                }
                this.ftdi_adapter.I2C_ReadByte(false);
                this.ftdi_adapter.I2C_SetStop();        
                
                this.ftdi_adapter.Send_Data();

                TimeOutCounter = 0;
                TimeOut = false;

                // Waits for 3 acknowledgement bytes plus 32 data bytes. The limit counts polls
                // (just over 10,000 GetRxBytesAvailable calls), not time, and on expiry the read
                // below still runs with TimeOut set.
                while (ftdi_adapter.GetRxBytesAvailable() < 35)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }


                // The reply is taken in send order: bytes 0 to 2 are the results for the address,
                // pointer and read address, and data starts at index 3.
                this.communication_status = this.ftdi_adapter.Receive_Data(35, out Buffer);

                if(this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    return;
                }
                 
                // An empty reply is counted as a device failure and retried; with the counter
                // limit of 5 that allows six attempts in all before returning.
                if(Buffer.Length < 1)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }    
                    return;
                }
            
                // A NACK on any of the three sent bytes, or a wait-out, counts as one failed
                // attempt. The same retry counter is shared with the empty-reply case above.
                if( ((Buffer[0] & 0x01) > 0 ) || ((Buffer[1] & 0x01) > 0) || ((Buffer[2] & 0x01) > 0 ) || TimeOut )
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }   
                    return;
                }

                this.AdaptorOK = true;
                this.SlaveOK = true;
            
                for(int i=0;i<16;i++)
                {
                    // Low byte first: with Buffer[3] = 0x34 and Buffer[4] = 0x12, Result[0] = 0x12
                    // * 256 + 0x34 = 0x1234; word i uses bytes 3 + 2i and 4 + 2i.
                    Result[i] = Convert.ToInt32((Buffer[3 + (2 * i + 1)])*256 + (Buffer[3 + 2 * i]));
                }

                return;
            }
        }
        /// <summary>
        /// Two-phase block read. The first transaction reads a single count byte at the pointer.
        /// The second reads the block again from the same pointer, count byte included, and copies
        /// the bytes after the count into Result. Length returns the number of bytes copied, after
        /// any cap for the address.
        /// </summary>
        public void ReadBlock_TW (Byte I2CAddress, UInt16 MemoryAddress, ref Int32[] Result, ref Int32 Length)
        {
        Byte[] Buffer;
        Int32 MaxLength = 0;
        Int32 ErrorRate = 0;

                                
            // Drains and flushes stale receive data so the count byte lands at index 3 of the next
            // reply.
            this.communication_status = this.ftdi_adapter.Receive_Data(255, out Buffer);
            this.ftdi_adapter.FlushBuffer();

            UInt32 TimeOutCounter;
            bool TimeOut;

            while(true)
            {
                TimeOutCounter = 0;
                TimeOut = false;

                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);
        
                this.ftdi_adapter.I2C_SetRepeatedStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

                // Only the count byte is read, without acknowledge and without a stop; the second
                // phase begins with its own start condition.
                this.ftdi_adapter.I2C_ReadByte(false);

                this.ftdi_adapter.Send_Data();
                // The 10 ms pause gives the adapter time to return the four reply bytes before
                // polling starts.
                System.Threading.Thread.Sleep(10);

                // Four bytes are expected: three acknowledgement results and the count byte.
                while (ftdi_adapter.GetRxBytesAvailable() < 4)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }
                
                this.communication_status = this.ftdi_adapter.Receive_Data(4, out Buffer);

                if(this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    return;
                }
            
                // In the first phase an empty reply and a NACK or wait-out share the ErrorRate
                // counter, allowing six attempts before giving up.
                if(Buffer.Length < 1)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(ErrorRate < 5)
                    {
                        ErrorRate++;
                        continue;
                    }   
                    return;
                }
            
                if( ((Buffer[0] & 0x01) > 0 ) || ((Buffer[1] & 0x01) > 0) || ((Buffer[2] & 0x01) > 0 ) || TimeOut)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(ErrorRate < 5)
                    {
                        ErrorRate++;
                        continue;
                    }   
                    return;
                }

                this.AdaptorOK = true;
                this.SlaveOK = true;
            
                // Buffer[3] is the first byte read at the pointer, used as the block length before
                // any cap.
                Length = Buffer[3];

                // For the listed pointers the reported length is capped. For example, a count of
                // 30 at 0x0022 becomes 5, while 3 stays 3. Any other pointer keeps the reported
                // count unchanged.
                switch(MemoryAddress)
                {
                    case 0x0020:
                        MaxLength = 10;
                        break;
                    case 0x0021:
                        MaxLength = 12;
                        break;
                    case 0x0022:
                        MaxLength = 5;
                        break;
                    case 0x0023:
                        MaxLength = 26;
                        break;
                    case 0x001c:
                        MaxLength = 8;
                        break;
                    case 0x0070:
                        MaxLength = 24;
                        break;
                    default:
                        MaxLength = Length;
                        break;
                }

                if(Length > MaxLength)
                {
                    Length = MaxLength;
                }    

                // The counter is reset so the second phase gets its own attempts, independent of
                // how many the first phase used.
                this.ftdi_adapter.FlushBuffer();
                ErrorRate = 0;
                while(true)
                {
                    this.ftdi_adapter.I2C_SetStart();

                    this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                    this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);
        
                    this.ftdi_adapter.I2C_SetRepeatedStart();

                    this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

                    // One acknowledged read for the count byte, Length - 1 more acknowledged
                    // reads, and one final read without acknowledge, so Length + 1 bytes are read
                    // in all.
                    this.ftdi_adapter.I2C_ReadByte(true);
                
                    for(int i = 0; i < Length-1; i++)
                    {
                        this.ftdi_adapter.I2C_ReadByte(true);
                    }

                    this.ftdi_adapter.I2C_ReadByte(false);

                    this.ftdi_adapter.I2C_SetStop();        
                
                    this.ftdi_adapter.Send_Data();
                    
                    // Only lengths from 1 to 32 are received and copied; otherwise Length is set
                    // to 0 below, and the second transaction has already been sent.
                    if( (Length <= 32) && (Length>0) )
                    {                    
                        TimeOutCounter = 0;
                        TimeOut = false;

                        // Length + 4 bytes are expected: 3 acknowledgement results, the repeated
                        // count byte and Length data bytes. For Length = 5 that is 9 bytes.
                        while (ftdi_adapter.GetRxBytesAvailable() < Length+4)
                        {
                            if (TimeOutCounter > 10000)
                            {
                                TimeOut = true;
                                break;
                            }
                            TimeOutCounter++;
                        }
                        
                        this.communication_status = this.ftdi_adapter.Receive_Data((UInt32)(Length+4), out Buffer);

                        if(this.communication_status != FTDI.FT_STATUS.FT_OK)
                        {
                            this.AdaptorOK = false;
                            return;
                        }

                        // A failure here repeats only the second transaction, with the Length
                        // already chosen; the count byte is not read again.
                        if( ((Buffer[0] & 0x01) > 0 ) || ((Buffer[1] & 0x01) > 0) || ((Buffer[2] & 0x01) > 0 ) || TimeOut )
                        {
                            this.AdaptorOK = true;
                            this.SlaveOK = false;
                            if(ErrorRate < 5)
                            {
                                ErrorRate++;
                                continue;
                            }   
                            return;
                        }
                        this.AdaptorOK = true;
                        this.SlaveOK = true;
                        for(int i = 0; i < Length; i++)
                        {
                            // Index 4 skips the three acknowledgement results and the repeated
                            // count byte; with Length = 5, Result[0..4] come from Buffer[4..8], so
                            // Result needs at least Length entries.
                            Result[i] = Buffer[4+i];
                        }
                        return;
                    }
                    // Reached for a Length of 0 or above 32. The caller sees Length 0 and gets no
                    // data in Result, while SlaveOK stays true from the first phase.
                    Length = 0;
                    return;
                }
            }
        }
        /// <summary>
        /// Reads one 16-bit register into Result with up to six attempts; Result keeps its previous
        /// value on any failure, so SlaveOK is the only sign the value is fresh.
        /// </summary>
        public void ReadWord_TW (Byte I2CAddress, UInt16 MemoryAddress, ref Int32 Result)
        {
        Byte[] Buffer;
        int RetryCounter = 0;
        bool TimeOut = false;
        uint TimeOutCounter;

            while(true)
            {
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                this.ftdi_adapter.I2C_SendByteAndCheckACK( (Byte)MemoryAddress);
        
                this.ftdi_adapter.I2C_SetRepeatedStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

                // Two data bytes, the first acknowledged and the second not, then a stop to end
                // the transfer.
                this.ftdi_adapter.I2C_ReadByte(true);
                this.ftdi_adapter.I2C_ReadByte(false);

                this.ftdi_adapter.I2C_SetStop();        
                this.ftdi_adapter.Send_Data();
                
                TimeOutCounter = 0;
                TimeOut = false;

                // Expects 3 acknowledgement results plus 2 data bytes.
                while (ftdi_adapter.GetRxBytesAvailable() < 5)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }
                
                this.communication_status = this.ftdi_adapter.Receive_Data(5, out Buffer);

                if(this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    // Leaves the loop at once; an adapter error is not retried.
                    break;
                }

                // A short reply counts as a device failure, on the same retry counter as NACKs and
                // wait-outs.
                if(Buffer.Length < 5)
                {                    
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }   
                    break;
                }

                if( ((Buffer[0] & 0x01) > 0 ) || ((Buffer[1] & 0x01) > 0) || ((Buffer[2] & 0x01) > 0 ) || TimeOut)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if(RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }   
                    break;
                }

                this.AdaptorOK = true;
                this.SlaveOK = true;
                if (Buffer.Length >= 2)
                {
                    // Low byte first: Buffer[3] = 0xCD and Buffer[4] = 0xAB give Result = 0xABCD.
                    Result = Convert.ToInt32((Buffer[3] & 0xFF) + ((Buffer[4] & 0xFF) << 8));
                }
                else
                {
                    Result = 0xffff;
                }
                break;
            }
        }
        
        /// <summary>
        /// Issues a four-byte read and reports only a status: 0 when the device acknowledged its
        /// read address, -1 on an adapter error, -2 after three failed attempts. errorRate returns
        /// how many retries were needed.
        /// </summary>
        public int ReadTestWord_TW (Byte I2CAddress, UInt16 MemoryAddress, ref Int32 Result, out Int32 errorRate)
        {
        Byte[] Buffer;
        bool TimeOut = false;

        UInt32 TimeOutCounter;

            errorRate = 0;

            while(true)
            {
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                this.ftdi_adapter.I2C_SendByteAndCheckACK( (Byte)MemoryAddress);
        
                // A plain start, not a repeated start, separates the pointer write from the read
                // phase.
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

                // Three acknowledged reads and one final read without acknowledge give four data
                // bytes; with three acknowledgement results that makes the seven bytes waited for
                // below.
                this.ftdi_adapter.I2C_ReadByte(true);
                this.ftdi_adapter.I2C_ReadByte(true);
                this.ftdi_adapter.I2C_ReadByte(true);
                this.ftdi_adapter.I2C_ReadByte(false);

                this.ftdi_adapter.I2C_SetStop();        
                this.ftdi_adapter.Send_Data();
                
                TimeOutCounter = 0;
                TimeOut = false;

                while (ftdi_adapter.GetRxBytesAvailable() < 7)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }
                
                this.communication_status = this.ftdi_adapter.Receive_Data(7, out Buffer);

                if(this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    return -1;
                }

                // Only the third acknowledgement result (for the read address) and the wait-out
                // decide failure. The length check keeps a short reply from being indexed past its
                // end.
                if( ( (Buffer.Length > 2) && ((Buffer[2] & 0x01) > 0 ) ) || TimeOut)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    // With a limit of 2 the loop runs at most three times: errorRate 0 and 1 are
                    // retried, and a failure with errorRate 2 returns -2.
                    if (errorRate < 2)
                    {
                        errorRate++;
                        continue;
                    }
                    return -2;
                }
                this.AdaptorOK = true;
                this.SlaveOK = true;

                return 0;                                       
            }            
           
        }

        /// <summary>
        /// Tries a two-byte read and returns 0 when the device acknowledged all three bytes and the
        /// data was not all ones, else -1. Retries use an internal counter of up to six attempts,
        /// and errorRate is returned as 0.
        /// </summary>
        public int TestReadWord_TW(Byte I2CAddress, UInt16 MemoryAddress, ref Int32 Result, out Int32 errorRate)
        {
            Byte[] Buffer;
            errorRate = 0;
            int RetryCounter = 0;
            bool TimeOut = false;
            uint TimeOutCounter;


            while (true)
            {
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);

                // As in ReadTestWord_TW, a plain start is used before the read address, and no
                // stop is queued after the two data bytes.
                this.ftdi_adapter.I2C_SetStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(I2CAddress + 1));

                this.ftdi_adapter.I2C_ReadByte(true);
                this.ftdi_adapter.I2C_ReadByte(false);

                this.ftdi_adapter.Send_Data();

                TimeOutCounter = 0;
                TimeOut = false;

                while (ftdi_adapter.GetRxBytesAvailable() < 5)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }

                this.communication_status = this.ftdi_adapter.Receive_Data(5, out Buffer);

                if (this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    return -1;
                }

                if (Buffer.Length < 5)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if (RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }
                    return -1;
                }

                // A NACK on any of the three sent bytes or a wait-out uses one of the six
                // attempts.
                if (((Buffer[0] & 0x01) > 0) || ((Buffer[1] & 0x01) > 0) || ((Buffer[2] & 0x01) > 0) || (TimeOut))
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if (RetryCounter < 5)
                    {
                        RetryCounter++;
                        continue;
                    }
                    return -1;
                }

                // The bitwise AND equals 0xFF only when both data bytes are 0xFF; for 0xFF and
                // 0x7F it gives 0x7F and the read passes. An all-ones word makes the code rerun
                // the two-wire setup and return -1 without retrying.
                if ((Buffer[3] & Buffer[4]) == 0xFF)
                {
                    this.ftdi_adapter.I2C_ConfigureMpsse();
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    return -1;
                }
                // Leaving the loop here is the only path to the success flags and the 0 return.
                break;
            }
            this.AdaptorOK = true;
            this.SlaveOK = true;
            return 0;
        }

        /// <summary>
        /// Checks a fixed block location in two steps: first an acknowledged single-byte read, then
        /// four more reads ending with a stop. Returns 0 on success, -1 on an adapter error and -2
        /// after three failed attempts in either step.
        /// </summary>
        public int ReadTestBlock_TW(Byte I2CAddress, UInt16 MemoryAddress, ref Int32 Result, out Int32 errorRate)
        {
            Byte[] Buffer;
            errorRate = 0;

            UInt32 TimeOutCounter;
            bool TimeOut;

            while (true)
            {
                TimeOutCounter = 0;
                TimeOut = false;

                this.ftdi_adapter.I2C_SetStart();

                // The bus address and pointer are the fixed values in these comments, not the
                // I2CAddress and MemoryAddress arguments.
                this.ftdi_adapter.I2C_SendByteAndCheckACK(0x16);    //Slave AD = 0x16

                this.ftdi_adapter.I2C_SendByteAndCheckACK(0x22);    //Pointer = 0x22

                this.ftdi_adapter.I2C_SetRepeatedStart();

                this.ftdi_adapter.I2C_SendByteAndCheckACK(0x17);    //Slave AD = 0x16 | 0x01

                // The byte is read with acknowledge and no stop follows, so the transfer stays
                // open for the four reads in the second step.
                this.ftdi_adapter.I2C_ReadByte(true);

                this.ftdi_adapter.Send_Data();
                // A 1 ms pause before polling for the four-byte reply.
                System.Threading.Thread.Sleep(1);

                

                while (ftdi_adapter.GetRxBytesAvailable() < 4)
                {
                    if (TimeOutCounter > 10000)
                    {
                        TimeOut = true;
                        break;
                    }
                    TimeOutCounter++;
                }
                this.communication_status = this.ftdi_adapter.Receive_Data(4, out Buffer);

                if (this.communication_status != FTDI.FT_STATUS.FT_OK)
                {
                    this.AdaptorOK = false;
                    return -1;
                }

                // An empty reply and a NACK or wait-out share errorRate; a retry rebuilds the
                // first step from the start condition.
                if (Buffer.Length == 0)
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if (errorRate < 2)
                    {
                        errorRate++;
                        continue;
                    }
                    return -2;
                }

                if (((Buffer[0] & 0x01) > 0) || ((Buffer[0] & 0x01) > 0) || ((Buffer[0] & 0x01) > 0) || (TimeOut))
                {
                    this.AdaptorOK = true;
                    this.SlaveOK = false;
                    if (errorRate < 2)
                    {
                        errorRate++;
                        continue;
                    }
                    return -2;
                }
                break;
            }
            this.AdaptorOK = true;
            this.SlaveOK = true;

            // Only the flag is cleared here; the second wait loop goes on counting from where the
            // first loop left TimeOutCounter.
            TimeOut = false;


                // Continues the open transfer: three acknowledged reads, one final read without
                // acknowledge, then the stop.
                while (true)
                {
                    this.ftdi_adapter.I2C_ReadByte(true);
                    this.ftdi_adapter.I2C_ReadByte(true);
                    this.ftdi_adapter.I2C_ReadByte(true);
                    this.ftdi_adapter.I2C_ReadByte(false);

                    this.ftdi_adapter.I2C_SetStop();
                    this.ftdi_adapter.Send_Data();

                    while (ftdi_adapter.GetRxBytesAvailable() < 4)
                    {
                        if (TimeOutCounter > 10000)
                        {
                            TimeOut = true;
                            break;
                        }
                        TimeOutCounter++;
                    }

                    this.communication_status = this.ftdi_adapter.Receive_Data(4, out Buffer);

                    if (this.communication_status != FTDI.FT_STATUS.FT_OK)
                    {
                        this.AdaptorOK = false;
                        return -1;
                    }
                    // A first reply byte equal to 0x05, or a wait-out, counts as a failure; this
                    // step draws on the same errorRate as the first, so both steps together allow
                    // only two retries.
                    if ((Buffer[0] & 0xFF) == 0x05 || TimeOut)
                    {
                        this.AdaptorOK = true;
                        this.SlaveOK = false;
                        if (errorRate < 2)
                        {
                            errorRate++;
                            continue;
                        }
                        return -2;
                    }
                    break;
                }
            
            this.AdaptorOK = true;
            this.SlaveOK = true;
            
            return 0;
           
        }
        
        
        /// <summary>
        /// Sends a start immediately followed by a stop, addressing no device; nothing is read back
        /// and no flag changes.
        /// </summary>
        public void TestClockCycle()
        {
            this.ftdi_adapter.I2C_SetStart();

            this.ftdi_adapter.I2C_SetStop();     

            this.ftdi_adapter.Send_Data(); 
        }


        /// <summary>
        /// Writes a 16-bit value low byte first: for Data = 0x1234, 0x34 is sent and then 0x12. A
        /// single attempt is made, with the outcome only in the flags.
        /// </summary>
        public void WriteWord_TW(Byte I2CAddress, UInt16 MemoryAddress, Int32 Data) 
        {
        Byte[] Buffer;
        bool TimeOut = false;
        UInt32 TimeOutCounter;

            this.ftdi_adapter.I2C_SetStart();

            this.ftdi_adapter.I2C_SendByteAndCheckACK(I2CAddress);

            this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)MemoryAddress);

            this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)(Data & 0xFF));

            this.ftdi_adapter.I2C_SendByteAndCheckACK((Byte)((Data >> 8) & 0xFF));
        
            this.ftdi_adapter.I2C_SetStop();        
    
            this.ftdi_adapter.Send_Data();
            
            TimeOutCounter = 0;
            TimeOut = false;

            // Four acknowledgement results are expected, one each for the address, pointer and two
            // data bytes.
            while (ftdi_adapter.GetRxBytesAvailable() < 4)
            {
                if (TimeOutCounter > 10000)
                {
                    TimeOut = true;
                    break;
                }
                TimeOutCounter++;
            }               

            this.communication_status = this.ftdi_adapter.Receive_Data(4, out Buffer);
            
            if(this.communication_status != FTDI.FT_STATUS.FT_OK)
            {
                this.AdaptorOK = false;
                return;
            }
            
            // Only the last acknowledgement result (for the high data byte) and the wait-out
            // decide failure; earlier NACKs in the reply are not checked.
            if( ( (Buffer.Length != 0) && ( (Buffer[Buffer.Length-1] & 0x01) > 0 ) ) || TimeOut)
            {
                this.AdaptorOK = true;
                this.SlaveOK = false;
                return;
            }
            
            this.AdaptorOK = true;
            this.SlaveOK = true;
        }
        
       /// <summary>
       /// Switches the adapter to 1-Wire use; as in ConfigureI2C, a result of exactly 1 clears
       /// SlaveOK and any other value sets it.
       /// </summary>
       public void OneWireConfigure()
        {
        int result;
        
            result = this.ftdi_adapter.ConfigureOneWire();
            if (result == 1)
            {
                this.SlaveOK = false;
            }
            else
            {
                this.SlaveOK = true;
            }
            
        }

        public void DriveDQHigh()
        {
        }

        public void DriveDQLow()
        {
        }
        
        /// <summary>
        /// Sends a 1-Wire reset in mode 0 and records the outcome. A zero return means the adapter
        /// call worked, and then a zero response sets SlaveOK. A non-zero return clears both flags.
        /// </summary>
        public void OneWireReset_1W()
        {
        Byte OneWireCommand = 0;
        int rsp;
        
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                this.SlaveOK = true;
                }
                else
                {
                this.SlaveOK = false;
                }
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
            
            
        }
        
        /// <summary>
        /// Builds a 16-digit hex serial from four words, highest address first. For example, words
        /// 0x00A1, 0x2B3C, 0x0000 and 0xFFFF give "00A12B3C0000FFFF".
        /// </summary>
        public void ReadSerialNumber_1W(ref String Result)
        {
        int Ser3 = 0;
        int Ser2 = 0;
        int Ser1 = 0;
        int Ser0 = 0;
        
            // Each word read runs its own reset and addressing; a failed read leaves the local at
            // 0, so it appears as "0000" in the string.
            this.ReadWord_1W(0x01BF, ref Ser3);
            this.ReadWord_1W(0x01BE, ref Ser2);
            this.ReadWord_1W(0x01BD, ref Ser1);
            this.ReadWord_1W(0x01BC, ref Ser0);
            
            Result = Ser3.ToString("X4") + Ser2.ToString("X4") + Ser1.ToString("X4") + Ser0.ToString("X4");
        }
        
        /// <summary>
        /// Reads 16 words starting at MemoryAddress in one 1-Wire transaction in mode 0; Result
        /// needs at least 16 entries.
        /// </summary>
        public void ReadPage_1W(UInt16 MemoryAddress, ref Int32[] Result)
        {
        Byte OneWireCommand = 0;

        int rsp;
        int Result1;
        int Result2;
        
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
		
                    this.SlaveOK = true;
		
                    // 0xCC is the standard 1-Wire Skip ROM command, addressing the single device
                    // on the bus. It is followed by the 0x69 command byte and the 16-bit address,
                    // low byte first. The return values of these writes are not checked.
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0x69);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)(MemoryAddress & 0xff));
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)((MemoryAddress >> 8) & 0xff));
                    // Each word is read low byte first; with rsp2 = 0x34 and rsp3 = 0x12 the entry
                    // is 0x1234.
                    for (int index = 0; index < 16; ++index)
                    {
                        int rsp2, rsp3;
                        Result1 = this.ftdi_adapter.OneWireReadByte(0, out rsp2);
                        Result2 = this.ftdi_adapter.OneWireReadByte(0, out rsp3);
                
                        if (Result1 == 0 && Result2 == 0)
                        {
                        Result[index] = rsp2 + rsp3 * 0x100;
                        }
                        else
                        {
                        // If either byte read fails the entry is stored as 1, so a 1 in the page
                        // can mean either real data or a failed read.
                        Result[index] = 0x0001;
                        }
                    }
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
        
            

        }

        
        /// <summary>
        /// Same addressing as ReadPage_1W but reads a single word. Result is changed only when both
        /// byte reads succeed, so callers should preset it.
        /// </summary>
        public void ReadWord_1W(UInt16 MemoryAddress, ref Int32 Result)
        {
        Byte OneWireCommand = 0;

        int rsp;
        int Result1;
        int Result2;
            	
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
		
                    this.SlaveOK = true;
		
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0x69);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)(MemoryAddress & 0xff));
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)((MemoryAddress >> 8) & 0xff));

                    int rsp2, rsp3;
                    Result1 = this.ftdi_adapter.OneWireReadByte(0, out rsp2);
                    Result2 = this.ftdi_adapter.OneWireReadByte(0, out rsp3);
                
                    if (Result1 == 0 && Result2 == 0)
                    {
                        Result = rsp2 + rsp3 * 0x100;
                    }
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
        
            

        }
        
        /// <summary>
        /// Writes one word with the 0x6C command: address low then high, then data low then high.
        /// SlaveOK true here only means the reset got a response, since the byte writes are not
        /// checked.
        /// </summary>
        public void WriteWord_1W(UInt16 MemoryAddress, Int32 Data)
        {
        Byte OneWireCommand = 0;

        int rsp;
        int Result1;
        
		
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
		
                    this.SlaveOK = true;
		
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, 0x6c);
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)(MemoryAddress & 0xff));
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)((MemoryAddress >> 8) & 0xff));
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)(Data & 0xff));
                    Result1 = this.ftdi_adapter.OneWireWriteByte(0, (byte)((Data >> 8) & 0xff));

                    
                    
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
        
            

        }

        /// <summary>
        /// Two-step page read: the 0xB8 command with the page number, then a second reset and the
        /// 0xBE command with the page, followed by eight byte reads into Result[0..7]. A failed
        /// reset call clears only SlaveOK here, not AdaptorOK.
        /// </summary>
        public void DS2438ReadPage_1W(UInt16 Page, ref Int32[] Result)
        {
        Byte OneWireCommand = 0;

        int rsp;
        int Result1;
           
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                    this.SlaveOK = true;
                    this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                    this.ftdi_adapter.OneWireWriteByte(0, 0xb8);
                    this.ftdi_adapter.OneWireWriteByte(0, (byte)(Page & 0xff));

                    // Only the return value of the second reset is checked; its response value is
                    // not, and if the call fails Result is left untouched.
                    if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
                    {
                        this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                        this.ftdi_adapter.OneWireWriteByte(0, 0xbe);
                        this.ftdi_adapter.OneWireWriteByte(0, (byte)(Page & 0xff));
            
                        for (int index = 0; index < 8; ++index)
                        {
                            int rspb;
                            Result1 = this.ftdi_adapter.OneWireReadByte(0, out rspb);
                            if (Result1 == 0)
                            {
                                Result[index] = rspb;
                            }
                            else
                            {
                                // A failed byte read is stored as 1, which can also be a real data
                                // value.
                                Result[index] = 0x0001;
                            }
                        }
                    }    
                    
                        
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.SlaveOK = false;
            }
            
            
            
 
        }
        /// <summary>
        /// Sends the 0x4E command with the page number and the low byte of each of Data[0..7], so
        /// Data needs at least eight entries. It then resets and sends 0x4E with the page again,
        /// this time with no data bytes.
        /// </summary>
        public void DS2438WritePage_1W(UInt16 Page, Int32[] Data)
        {
        Byte OneWireCommand = 0;

        int rsp;

            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                    this.SlaveOK = true;
                    this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                    this.ftdi_adapter.OneWireWriteByte(0, 0x4e);
                    this.ftdi_adapter.OneWireWriteByte(0, (byte)(Page & 0xff));

                    for (int index = 0; index < 8; ++index)
                    {
                        this.ftdi_adapter.OneWireWriteByte(0, (byte)(Data[index] & 0xff));
                    }
                    
                    if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
                    {
                        this.ftdi_adapter.OneWireWriteByte(0, 0xcc);
                        this.ftdi_adapter.OneWireWriteByte(0, 0x4e);
                        this.ftdi_adapter.OneWireWriteByte(0, (byte)(Page & 0xff));
                    }
                               
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
            
           
  

        }

        /// <summary>
        /// Same as OneWireReset_1W but passes mode 1 to the reset call.
        /// </summary>
        public void OneWireReset_1WTurbo()
        {
        Byte OneWireCommand = 1;

        int rsp;
        
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                    this.SlaveOK = true;
                }
                else
                {
                    this.SlaveOK = false;
                }
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }

        }

        /// <summary>
        /// Same serial assembly as ReadSerialNumber_1W, but each word read uses the Turbo word
        /// reader, so failed reads again show as "0000".
        /// </summary>
        public void ReadSerialNumber_1WTurbo(ref String Result)
        {
        int Ser3 = 0;
        int Ser2 = 0;
        int Ser1 = 0;
        int Ser0 = 0;
        
            this.ReadWord_1WTurbo(0x01BF, ref Ser3);
            this.ReadWord_1WTurbo(0x01BE, ref Ser2);
            this.ReadWord_1WTurbo(0x01BD, ref Ser1);
            this.ReadWord_1WTurbo(0x01BC, ref Ser0);
            
            Result = Ser3.ToString("X4") + Ser2.ToString("X4") + Ser1.ToString("X4") + Ser0.ToString("X4");
        }
        
        /// <summary>
        /// Mode-1 form of ReadPage_1W. The reset call and its response are checked together, and
        /// neither flag is updated, so a failed reset simply leaves Result unchanged.
        /// </summary>
        public void ReadPage_1WTurbo(UInt16 MemoryAddress, ref Int32[] Result)
        {
        
        Byte OneWireCommand = 1;

        int rsp;
        int Result1;
        int Result2;
            
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0 && rsp == 0)
            {
		// The casts to uint and the masks with byte.MaxValue (255) pick out the same low and high
		// address bytes as the & 0xff forms in the mode-0 methods.
		this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                this.ftdi_adapter.OneWireWriteByte(1, 0x69);
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress & (uint) byte.MaxValue));
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress >> 8 & (uint) byte.MaxValue));
                for (int index = 0; index < 16; ++index)
                {

                    int rsp2, rsp3;
                    Result1 = this.ftdi_adapter.OneWireReadByte(1, out rsp2);
                    Result2 = this.ftdi_adapter.OneWireReadByte(1, out rsp3);
                
                    if (Result1 == 0 && Result2 == 0)
                    {
                        Result[index] = rsp2 + rsp3 * 0x100;
                    }
                    else
                    {
                        Result[index] = 0x0001;
                    }
                }
            }
            
        }
        
        /// <summary>
        /// Mode-1 form of ReadWord_1W. It touches neither flag, and Result changes only when both
        /// byte reads succeed.
        /// </summary>
        public void ReadWord_1WTurbo(UInt16 MemoryAddress, ref Int32 Result)
        {
        Byte OneWireCommand = 1;

        int rsp;
        int Result1;
        int Result2;
            
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0 && rsp == 0)
            {
                this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                this.ftdi_adapter.OneWireWriteByte(1, 0x69);
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress & (uint) byte.MaxValue));
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress >> 8 & (uint) byte.MaxValue));
                
                int rsp2, rsp3;
                Result1 = this.ftdi_adapter.OneWireReadByte(1, out rsp2);
                Result2 = this.ftdi_adapter.OneWireReadByte(1, out rsp3);
                    
                if (Result1 == 0 && Result2 == 0)
                {
                    Result = rsp2 + rsp3 * 0x100;
                }
            }
        }

        /// <summary>
        /// Mode-1 form of WriteWord_1W: same command and byte order, no flag updates, and no check
        /// of the writes.
        /// </summary>
        public void WriteWord_1WTurbo(UInt16 MemoryAddress, Int32 Data)
        {
        Byte OneWireCommand = 1;

        int rsp;
            
            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0 && rsp == 0)
            {
                this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                this.ftdi_adapter.OneWireWriteByte(1, 0x6C);
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress & (uint) byte.MaxValue));
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) MemoryAddress >> 8 & (uint) byte.MaxValue));
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) Data & (uint) byte.MaxValue));
                this.ftdi_adapter.OneWireWriteByte(1, (byte) ((uint) Data >> 8 & (uint) byte.MaxValue));
            }
        }

        /// <summary>
        /// Mode-1 form of DS2438ReadPage_1W, with the same command sequence and the same rule of
        /// storing 1 for a failed byte read.
        /// </summary>
        public void DS2438ReadPage_1WTurbo(UInt16 Page, ref Int32[] Result)
        {
        Byte OneWireCommand = 1;

        int rsp;
        int Result1;
        

            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                    this.SlaveOK = true;
                    this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                    this.ftdi_adapter.OneWireWriteByte(1, 0xb8);
                    this.ftdi_adapter.OneWireWriteByte(1, (byte)(Page & 0xff));

                    if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
                    {
                        this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                        this.ftdi_adapter.OneWireWriteByte(1, 0xbe);
                        this.ftdi_adapter.OneWireWriteByte(1, (byte)(Page & 0xff));
            
                        for (int index = 0; index < 8; ++index)
                        {
                            int rspb;
                            Result1 = this.ftdi_adapter.OneWireReadByte(1, out rspb);
                            if (Result1 == 0)
                                    {
                                        Result[index] = rspb;
                                    }
                                    else
                                    {
                                        Result[index] = 0x0001;
                                    }

                        }
                    }    
                    
                        
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.SlaveOK = false;
                
            }
 
        }

        /// <summary>
        /// Mode-1 form of DS2438WritePage_1W: the page is written with eight data bytes, then
        /// re-addressed after a second reset.
        /// </summary>
        public void DS2438WritePage_1WTurbo(UInt16 Page, Int32[] Data)
        {
        Byte OneWireCommand = 1;

        int rsp;

            if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
            {
                if (rsp == 0)
                {
                    this.SlaveOK = true;
                    this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                    this.ftdi_adapter.OneWireWriteByte(1, 0x4e);
                    this.ftdi_adapter.OneWireWriteByte(1, (byte)(Page & 0xff));

                    for (int index = 0; index < 8; ++index)
                    {
                        this.ftdi_adapter.OneWireWriteByte(1, (byte)(Data[index] & 0xff));
                    }
                    
                    if (this.ftdi_adapter.OneWireReset(OneWireCommand, out rsp) == 0)
                    {
                        this.ftdi_adapter.OneWireWriteByte(1, 0xCC);
                        this.ftdi_adapter.OneWireWriteByte(1, 0x4e);
                        this.ftdi_adapter.OneWireWriteByte(1, (byte)(Page & 0xff));
                    }
                               
                }
                else
                {
                    this.SlaveOK = false;
                }    
            }
            else
            {
                this.AdaptorOK = false;
                this.SlaveOK = false;
            }
            
        }

        /// <summary>
        /// Toggles the adapter's low data bits 18 times between the two values shown, then sends
        /// everything and pauses 1 ms; nothing is read back and no flag changes.
        /// </summary>
        public void RefreshTransferWithClockSignals()                                                                                                                                                                                                                                                                   
        {
            // Each half period is 50 identical calls, so the length of each level depends on the
            // repetition count rather than on a timer; one cycle is 100 calls, 1,800 for the whole
            // loop.
            for (int i = 0; i < 18; i++)
            {
                for(int k = 0; k<50; k++)
                {
                    this.ftdi_adapter.SetDataBitsLowByte(0x5, 0x4);     //e.g. send bit "0" on DQ line
                }
                for (int k = 0; k<50; k++)
                {
                    this.ftdi_adapter.SetDataBitsLowByte(0x5, 0x5);     //e.g. send bit "1" on DQ line
                }
            }           
            // Ends on the same value as the second half of each cycle, so the lines stay at that
            // level after the burst.
            this.ftdi_adapter.SetDataBitsLowByte(0x5, 0x5);
            this.ftdi_adapter.Send_Data();
            // A 1 ms pause after sending, so the method does not return straight after Send_Data.
            System.Threading.Thread.Sleep(1);        
        }
    }
}    
