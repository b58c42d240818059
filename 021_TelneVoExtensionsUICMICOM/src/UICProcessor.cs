/*
 * Drives request/response exchanges with a UIC device over its register map. Initialize reads the
 * device's annexe to build two register lists, request and response, each with an opcode register
 * at index 0 followed by data registers. It also builds the flag handlers, the supported opcode
 * descriptions and one IO object per visible opcode. IO objects keep request and response argument
 * buffers that back editable bit-cell controls. The send methods serialize access through a shared
 * lock and mark the processor busy. They write the opcode and arguments to the request registers,
 * then either return at once or poll flags and response registers until completion, failure, abort
 * or timeout.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TelneVo.Builtin;
using TelneVo.Data;
using TelneVo.Data.GUI;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Library.GUI.AlraVio;
using TelneVo.Setup;
using TelneVo.UIData;
using TelneVo.UIData.GUI;

namespace TelneVo.Extensions.UIC_MICOM
{
    public static class UICProcessor
    {
        //-- Definitions
        public const int RespReadDelay = 2000;
        /// <summary>
        /// With a 500 ms interval the send wait sleeps at most ten times: the tenth sleep brings
        /// the total to 5000 and throws before a tenth read. RespReadDelay applies only when
        /// neither flag nor opcode polling is configured.
        /// </summary>
        public const int RespPollTimeout = 5000;
        public const int RespPollInterval = 500;

        //-- Objects
        public static event EventHandler BusyChanged;

        //-- Properties
        static private IEnumerable<ProgramData.Bit> FlagWaitingBits 
        { 
            // Both handlers' waiting bits are merged and deduplicated, so a bit shared by the
            // completion and fail flags is read only once per poll.
            get { return s_UICOpCodeCompletionFlagHandler.WaitingBits.Concat(s_UICOpCodeFailFlagHandler.WaitingBits).Distinct(); } 
        }

        //-- Classes
        public class IOCollection : IEnumerable<IO>
        {
            //-- Objects
            private List<IO> m_IOs = new List<IO>();

            //-- Properties
            public IO Custom { get; private set; }

            //-- Pseudo Array Indexers
            public IO this[int opCode] { get { return m_IOs.SingleOrDefault(_io => _io.OpCode == opCode); } }

            //-- Constructors
            public IOCollection(IEnumerable<UICOpCode> uicOpCodes)
            {
                //-- Objects
                Custom = new CustomIO();

                // Custom is created before the opcode IOs and is never in m_IOs, so the opcode
                // indexer and enumeration do not include it. The indexer returns null for an
                // unknown opcode and throws if two IOs share one.
                foreach (var uicOpCode in uicOpCodes)
                {
                    m_IOs.Add(new IO(uicOpCode));
                }
            }

            #region IEnumerable<IO> members
            public IEnumerator<IO> GetEnumerator() 
            {
                return m_IOs.GetEnumerator();
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() 
            {
                return m_IOs.GetEnumerator();
            }
            #endregion
        }

        /// <summary>
        /// Holds one opcode's request and response argument values as int buffers, and builds a
        /// bit-cell panel whose request cells write user edits back into the request buffer. It
        /// raises ReqArgValueChanged after each edit.
        /// </summary>
        public class IO : INameable, IHideable
        {
            //-- Events
            public event EventHandler ReqArgValueChanged;

            //-- Properties
            protected virtual int ReqArgBufOfst { get { return 0; } }
            /// <summary>
            /// Offsets of the first argument slot in each buffer. They are 0 for opcode IOs and 1
            /// for CustomIO, where slot 0 lies outside the argument views.
            /// </summary>
            protected virtual int RespArgBufOfst { get { return 0; } }
            /// <summary>
            /// Skip is deferred and the buffers are only written in place, so this view always
            /// shows current buffer contents rather than a copy.
            /// </summary>
            public IEnumerable<int> ReqArgValues
            {
                get { return m_ReqBuffer.Skip(ReqArgBufOfst); }
            }
            public IEnumerable<int> RespArgValues
            {
                get { return m_RespBuffer.Skip(RespArgBufOfst); }
            }
            /// <summary>
            /// Reads the wrapped opcode description, so it needs m_UICOpCode. CustomIO, whose
            /// m_UICOpCode is null, overrides it.
            /// </summary>
            public virtual int OpCode { get { return m_UICOpCode.OpCode; } }

            //-- Interface Implementation
            //-- INameable
            public string Name { get; private set; }
            //-- IHideable
            public bool Secret { get { return m_UICOpCode != null && m_UICOpCode.Secret; } }

            //-- Objects
            private UICOpCode m_UICOpCode;
            /// <summary>
            /// Sized once from the opcode's ReqBufferSize and RespBufferSize, or from the register
            /// counts for CustomIO. setArgBuffer never resizes them.
            /// </summary>
            private int[] m_ReqBuffer;
            private int[] m_RespBuffer;

            //-- Constructors
            protected IO(string name, int reqBufSize, int respBufSize)
            {
                //-- Initializations
                //-- Members
                m_ReqBuffer = new int[reqBufSize];
                m_RespBuffer = new int[respBufSize];

                //-- Properties
                Name = name;
            }
            /// <summary>
            /// Applies every resetable field's ResetValue to the request buffer. Each UpdateBitVal
            /// call returns the whole argument list with one field changed, and that list is
            /// written back before the next field is applied, so the resets add up field by field.
            /// </summary>
            internal IO(UICOpCode uicOpCode) : 
                this(uicOpCode.Display, uicOpCode.ReqBufferSize, uicOpCode.RespBufferSize)
            {
                //-- Arguments
                m_UICOpCode = uicOpCode;

                //-- Operations
                //-- Set default req arguments
                foreach (var req in m_UICOpCode.Reqs.Resetable())
                {
                    foreach (var bitInfo in req.BitInfos.Resetable())
                    {
                        UpdateReqArgBuffer(UICOpCode.UpdateBitVal(bitInfo, bitInfo.ResetValue, ReqArgValues), false); //-- this is not hole's user input. so pass false.
                    }
                }
            }

            //-- Delegated Functions
            public Control CreateControl()
            {
                //-- Returns on exception
                if (m_UICOpCode == null) return null;

                //-- Variables
                //-- Bit control array
                var arrBitControl = createUICOpCodeBitControls(m_UICOpCode).ToArray();
                // Layout of every cell and of the panel is suspended while the panel is built and
                // first filled from the buffers, then resumed without forcing a layout pass.
                arrBitControl.SuspendLayout();

                //-- BitTableLayoutPanel
                var panBit = new NakedBitTableLayoutPanel(arrBitControl);
                    panBit.SuspendLayout();
                    // The panel is filled with isRespArgEmpty set to true, so response cells start
                    // cleared while request cells show the reset defaults.
                    RefreshControl(panBit, true);
                    panBit.ResumeLayout(false);
                arrBitControl.ResumeLayout(false);

                return panBit;
            }
            /// <summary>
            /// Copies buffer values into an existing panel made by CreateControl, and silently
            /// ignores any other control. Request cells always take their int value. Response cells
            /// are cleared when isRespArgEmpty is set; otherwise they show string, float or Half
            /// fields as text and other types as ints.
            /// </summary>
            public void RefreshControl(Control ioControl, bool isRespArgEmpty)
            {
                //-- Returns on exception
                var panBit = ioControl as NakedBitTableLayoutPanel;
                if (panBit == null) return;

                // The value-changed tap is held while cells are written, keeping this refresh from
                // the buffers separate from the ValueChanged path that writes user edits back.
                using (panBit.BitUICells.ValueChangedEventTap().GetOneTimeFlag())
                {
                    foreach (var bitControl in panBit.BitUICells)
                    {
                        var bitInfo = (UICOpCodeArgBitInfo)bitControl.Source;
                        if (bitInfo.IsReqBitInfo)
                        {
                            // Request cells are created only for int fields, so any other type
                            // here means the panel and opcode no longer match.
                            if (bitInfo.Type != typeof(int)) throw Exceptions.Unreachable;
                            bitControl.Value = (int)getInterpretedBitValFromBuffer(bitInfo);
                        }
                        else
                        {
                            // String, float and Half fields are shown as text.
                            if (isRespArgEmpty) bitControl.ClearValueText();
                            else if (bitInfo.Type == typeof(string)) bitControl.UserValueText((string)getInterpretedBitValFromBuffer(bitInfo));
                            else if (bitInfo.Type == typeof(float)) bitControl.UserValueText(getInterpretedBitValFromBuffer(bitInfo).ToString());
                            else if (bitInfo.Type == typeof(Half)) bitControl.UserValueText(getInterpretedBitValFromBuffer(bitInfo).ToString());
                            else bitControl.Value = (int)getInterpretedBitValFromBuffer(bitInfo);
                        }
                    }
                }
            }
            /// <summary>
            /// With removingOpCode true, the first value of newReqValues is taken as an opcode and
            /// dropped before the remaining values are stored.
            /// </summary>
            public void UpdateReqArgBuffer(IEnumerable<int> newReqValues, bool removingOpCode)
            {
                setArgBuffer(ref m_ReqBuffer, ReqArgBufOfst, newReqValues, removingOpCode);
            }
            public void UpdateRespArgBuffer(IEnumerable<int> newRespValues, bool removingOpCode)
            {
                setArgBuffer(ref m_RespBuffer, RespArgBufOfst, newRespValues, removingOpCode);
            }
            /// <summary>
            /// Writes arguments into the buffer starting at offset. Extra arguments are dropped and
            /// missing ones become 0. For example, with a buffer of length 5, offset 1 and args {7,
            /// 8}, slots 1 to 4 become 7, 8, 0, 0 and slot 0 is untouched.
            /// </summary>
            private static void setArgBuffer(ref int[] buffer, int offset, IEnumerable<int> newVals, bool removingOpCode)
            {
                int[] args;
                int opCode;
                if (removingOpCode) UICProcessor.SplitResp(newVals, out opCode, out args);
                else args = newVals.ToArray();

                for (int i = 0; i < (buffer.Length - offset).LimitMin(0); i++)
                {
                    buffer[offset + i] = i < args.Length ? args[i] : 0;
                }
            }
            /// <summary>
            /// Decodes one field from the buffer on its own side. A field marked neither request
            /// nor response throws.
            /// </summary>
            private object getInterpretedBitValFromBuffer(UICOpCodeArgBitInfo bitInfo)
            {
                if (bitInfo.IsReqBitInfo) return (UICOpCode.InterpretBitValFromArgVals(bitInfo, ReqArgValues));
                else if (bitInfo.IsRespBitInfo) return (UICOpCode.InterpretBitValFromArgVals(bitInfo, RespArgValues));
                else throw Exceptions.Unreachable;
            }
            /// <summary>
            /// Re-encodes one field into the argument list of its side and stores the whole list
            /// back through the buffer update methods with removingOpCode false.
            /// </summary>
            private void updateBufferWithInterpretedBitVal(UICOpCodeArgBitInfo bitInfo, object interpretedBitVal)
            {
                if (bitInfo.IsReqBitInfo) UpdateReqArgBuffer(UICOpCode.UpdateBitVal(bitInfo, interpretedBitVal, ReqArgValues), false);
                else if (bitInfo.IsRespBitInfo) UpdateRespArgBuffer(UICOpCode.UpdateBitVal(bitInfo, interpretedBitVal, RespArgValues), false);
                else throw Exceptions.Unreachable;
            }

            //-- Loop Functions
            private IEnumerable<BitUICell<UICOpCodeArgBitInfo>> createUICOpCodeBitControls(UICOpCode uicOpCode)
            {
                //-- Variables
                foreach (var req in m_UICOpCode.Reqs.Visible())
                {
                    // Request cells come before response cells, and only visible requests and
                    // fields are included. Because this is an iterator, cells are created only
                    // when CreateControl enumerates them.
                    foreach (var bitInfo in req.BitInfos.Visible())
                    {
                        //-- Check supported argument type
                        var title = MyString.Format("Out{0}/{1}[{2}]", bitInfo.ByteOffset, bitInfo.Name, bitInfo.GetBitIndexString());
                        // A non-int request field is logged to the data load log and gets no cell,
                        // so it cannot be edited from the panel.
                        if (bitInfo.Type != typeof(int))
                        {
                            AppData.DataLoadLog.ErrorLine("UIC OpCode bit \"{0}\" type \"{1}\" not supported.", title, bitInfo.Type.ToString());
                            continue;
                        }

                        var voltOpt = 0;
                        Console.WriteLine( req.Parent.Display);
                        // voltOpt is passed to the cell constructor and is 1 only for request
                        // cells of the opcode whose display text is exactly "Get Current Our
                        // SrcCap".
                        if (req.Parent.Display.Equals("Get Current Our SrcCap")) {
                            voltOpt =1 ;
                        } else {
                            voltOpt = 0;
                        }
                        // Request cells have no attributes, so they stay editable, and each one is
                        // wired to write edits back to the request buffer.
                        var bitControl = new BitUICell<UICOpCodeArgBitInfo>(bitInfo,(BitUICellControl.Attributes) 0, voltOpt);
                        bitControl.IndexVisible = false;
                        bitControl.Display = bitInfo.Display;
                        bitControl.TipOnDisplay = title;
                        bitControl.ValueChanged += onReqArgBitControlValueChanged;

                        //-- Return
                        yield return bitControl;
                    }
                }
                foreach (var resp in m_UICOpCode.Resps.Visible())
                {
                    foreach (var bitInfo in resp.BitInfos.Visible())
                    {
                        //-- Define title and attributes
                        var title = MyString.Format("In{0}/{1}[{2}]", bitInfo.ByteOffset, bitInfo.Name, bitInfo.GetBitIndexString());
                        // Non-int response fields are text cells. Every response cell is
                        // read-only and gets no ValueChanged handler, so only request edits reach
                        // the buffer.
                        BitUICellControl.Attributes attributes = (bitInfo.Type == typeof(int)) ? 0 : BitUICellControl.Attributes.Hex | BitUICellControl.Attributes.TextOnly;
                        // Non-int response fields become hex text-only cells. Every response cell
                        // is marked ReadOnly whatever its type.
                        attributes = attributes | BitUICellControl.Attributes.ReadOnly;

                        Console.WriteLine(resp.Parent.Display);
                        var voltOpt = 0;
                        // For response cells, voltOpt comes from the field's own OpcodeOption, so
                        // only the value 1 selects option 1.
                        if (bitInfo.OpcodeOption == 1) {
                            voltOpt = 1;
                        } else {
                            voltOpt = 0;
                        }

                        var bitControl = new BitUICell<UICOpCodeArgBitInfo>(bitInfo, attributes, voltOpt);
                        bitControl.IndexVisible = false;
                        bitControl.Display = bitInfo.Display;
                        bitControl.TipOnDisplay = title;

                        //-- Return
                        yield return bitControl;
                    }
                }
            }

            //-- Event Handling Functions
            private void onReqArgBitControlValueChanged(object sender, EventArgs e)
            {
                // Runs only for request cells. It reads the edited value as an int, stores it into
                // the request buffer, then raises ReqArgValueChanged with this IO as sender.
                var control = (BitUICell)sender;
                var bitInfo = (UICOpCodeArgBitInfo)control.Source;
                int val = control.Value; //-- value as int
                if (bitInfo.Type != typeof(int)) throw Exceptions.Unreachable;
                updateBufferWithInterpretedBitVal(bitInfo, val);

                ThreadTool.SafeInvoke(ReqArgValueChanged, this);
            }
        }

        /// <summary>
        /// Request/response pair with no opcode description, sized to all request and response
        /// registers. Argument views start at slot 1, so slot 0 of each buffer lies outside them.
        /// CreateControl returns null for it, and Secret is false.
        /// </summary>
        public class CustomIO : IO
        {
            //-- Properties
            protected override int ReqArgBufOfst { get { return 1; } }
            protected override int RespArgBufOfst { get { return 1; } }
            public override int OpCode
            {
                get
                {
                    int opCode;
                    int[] reqArgVals;
                    // The opcode is the first value of ReqArgValues, which is buffer slot 1
                    // because of the offset of 1. With only one request register that view is
                    // empty and First throws.
                    SplitReq(ReqArgValues, out opCode, out reqArgVals);
                    return opCode;
                }
            }

            //-- Constructors
            internal CustomIO() : base("Custom Command", NumOfReqRegisters, NumOfRespRegisters) { }
        }

        /// <summary>
        /// Plain list of opcode descriptions. The indexer returns null for an opcode not in the
        /// list and throws if two share one.
        /// </summary>
        public class UICOpCodeCollection : IEnumerable<UICOpCode>
        {
            //-- Objects
            private List<UICOpCode> m_UICOpCodes = new List<UICOpCode>();

            //-- Pseudo Array Indexers
            public UICOpCode this[int opCode] 
            { 
                get { return m_UICOpCodes.SingleOrDefault(_uicOpCode => _uicOpCode.OpCode == opCode); }
            }

            //-- Access Functions
            public void Add(UICOpCode uicOpCode) { m_UICOpCodes.Add(uicOpCode); }

            #region IEnumerable<UICOpCode> members
            public IEnumerator<UICOpCode> GetEnumerator() { return m_UICOpCodes.GetEnumerator(); }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return m_UICOpCodes.GetEnumerator(); }
            #endregion
        }

        //-- Properties
        public static int NumOfReqRegisters { get { return s_ReqRegisters.Count; } }
        public static int NumOfRespRegisters { get { return s_RespRegisters.Count; } }
        /// <summary>
        /// Both properties return fresh arrays of the registers' current IntValue, in register
        /// order with the opcode register first. They are snapshots and do not follow later
        /// changes.
        /// </summary>
        public static int[] ReqRegisterValues
        {
            get { return s_ReqRegisters.Select(_register => _register.IntValue).ToArray(); }
        }
        public static int[] RespRegisterValues
        {
            get { return s_RespRegisters.Select(_register => _register.IntValue).ToArray(); }
        }

        //-- Devices
        public static ProgramData.Slave UIC { get; private set; }

        //-- Pseudo Array Objects
        public static UICOpCodeCollection UICOpCodes { get { return s_UICOpCodes; } }  

        //-- Boolean Counters
        public static bool Busy 
        { 
            // Busy is the BoolValue of a shared counter, which the send methods hold through
            // GetOneTimeFlag for their whole duration. Its StatusChanged event is forwarded as
            // BusyChanged.
            get { return s_BusyCounter.BoolValue; }
            set { s_BusyCounter.BoolValue = value; } 
        }

        //-- Collections        
        public static IOCollection IOs { get; private set; }

        //-- Initializing Functions
        public static void Initialize(ProgramData.Slave uic)
        {
            //-- Devices
            UIC = uic;

            //-- Set repository
            s_ReqRegisters.Clear();
            // Register lists are cleared and the opcode collection is replaced, so calling
            // Initialize again rebuilds state from the new slave instead of adding to the old one.
            s_RespRegisters.Clear();
            s_UICOpCodes = new UICOpCodeCollection();

            //-- Scans UIC annexe and sets register repositories
            //-- Flags
            s_UICOpCodeCompletionFlagHandler = new UICOpCodeFlagHandler(UIC.Annexe["OPCODE_COMPLETION"]);    //-- 1 depth   //-- just assign one UIDataItem
            // Both handlers must exist before any send, since flag reset and polling dereference
            // them without a null check.
            s_UICOpCodeFailFlagHandler = new UICOpCodeFlagHandler(UIC.Annexe["OPCODE_FAIL"]); //-- 1 depth //-- just assign one UIDataItem


            //-- READ REGISTERS
            var rwRegs = UIC.Annexe["DATA_IO_REGS"];    //-- 1 depth    //-- just assign list of UIDataItem
            //-- 1) Opcode redister
            //-- 1. read register assignment (bit-wise expression to register expression)
            var dat_in_opcode_reg = rwRegs.NamedSingle("DAT_IN_OPCODE_REG").Value;  //-- just assign one UIDataItem expression among list of namd UIDataItem's
            //-- 2. store to register variable (Register class), surfing register table (ProgramData.Stype.Register)
            s_RespRegisters.Add(ProgramData.ParseRegisterExpression(dat_in_opcode_reg, UIC));   //-- ParseRegisterExpression function searches register according to expression. Returns one Register object.

            //-- 3. store to UICProcessor variable.
            var dat_in_regs = rwRegs.NamedSingle("DAT_IN_REGS").Value;      //-- 1 depth   //-- just assign one UIDataItem
            // Order matters: the opcode register is added first, so s_RespRegisters[0] is the
            // response opcode and the range supplies the data registers after it.
            s_RespRegisters.AddRange(ProgramData.ParseRegisterRangeExpression(dat_in_regs, UIC)); //-- surfing register table (ProgramData.Stype.Register)

            var dat_out_opcode_reg = rwRegs.NamedSingle("DAT_OUT_OPCODE_REG").Value;    //-- just assign one UIDataItem
            s_ReqRegisters.Add(ProgramData.ParseRegisterExpression(dat_out_opcode_reg, UIC));   //-- surfing register table (ProgramData.Stype.Register)

            var dat_out_regs = rwRegs.NamedSingle("DAT_OUT_REGS").Value;    //-- 1 depth   //-- just assign one UIDataItem
            // The request list is built the same way. writeReq and sendReq rely on
            // s_ReqRegisters[0] being the opcode register.
            s_ReqRegisters.AddRange(ProgramData.ParseRegisterRangeExpression(dat_out_regs, UIC)); //-- surfing register table (ProgramData.Stype.Register)


            //-- UIOpCodes
            foreach (var refKey in UIC.Annexe.SearchKeys("^OPCODE_\\d")) //-- 1 depth  //-- just assign one UIDataItem   //-- 0x00 ~ 0x99
            {
                // The pattern needs a digit right after "OPCODE_", so the OPCODE_COMPLETION and
                // OPCODE_FAIL entries read above are not taken as opcodes.
                var uicOpCode = new UICOpCode(UIC.Annexe[refKey]);  //-- 2 depth    //-- just assign one UIDataItem
                // Opcodes that are not Supported are left out of UICOpCodes and therefore get no
                // IO either.
                if (uicOpCode.Supported) s_UICOpCodes.Add(uicOpCode);    //-- ignore weired opcodes.
            }

            //-- Collections
            IOs = new IOCollection(UICOpCodes.Visible());

            //-- Events
            s_BusyCounter.StatusChanged -= onBusyCounterBoolValueChanged;
            // Removing the handler before adding it keeps repeated Initialize calls from
            // subscribing it more than once.
            s_BusyCounter.StatusChanged += onBusyCounterBoolValueChanged;
        }

        //-- Send Functions
        public static void SplitReq(IEnumerable<int> reqRegisterValues, out int opCode, out int[] reqArgVals)
        {
            // Splits a register list into its opcode and arguments. An empty input throws from
            // First. SplitResp below does the same for response values.
            opCode = reqRegisterValues.First();
            reqArgVals = reqRegisterValues.Skip(1).ToArray();
        }
        public static void SplitResp(IEnumerable<int> respRegisterValues, out int opCode, out int[] respArgVals)
        {
            opCode = respRegisterValues.First();
            respArgVals = respRegisterValues.Skip(1).ToArray();
        }
        /// <summary>
        /// Builds an opcode-first register image. For example, opCode 0x10 with args {1, 2} and
        /// five request registers gives {0x10, 1, 2, 0, 0} when resize is true, and {0x10, 1, 2}
        /// when it is false.
        /// </summary>
        public static int[] WriteReq(int opCode, IEnumerable<int> reqArgVals, bool resize = false)
        {
            var req = new int[] { opCode }.Concat(reqArgVals);
            if (resize) return req.Resize(NumOfReqRegisters, 0).ToArray();
            else return req.ToArray();
        }
        /// <summary>
        /// Refreshes the response registers from the device without sending anything, for use after
        /// SendReqAsync.
        /// </summary>
        public static void ReadResp()
        {
            //-- Device access
            s_RespRegisters.BurstReadDev();
        }
        /// <summary>
        /// Blocks until the exchange ends and returns a snapshot of all response registers, opcode
        /// register first. The mutex serializes it with SendReqAsync, and the response tap is held
        /// while registers are written and polled. If checkAborted returns true, the wait stops and
        /// the returned values are whatever the response registers held at that point.
        /// </summary>
        public static int[] SendReqSync(Func<Boolean> checkAborted, int opCode, IEnumerable<int> reqArgVals = null) //-- this can be used send fixed CPU RX comamnd. 
        {
            using (s_BusyCounter.GetOneTimeFlag())
            {
                using (s_Mutex.OneTimeLock())
                {
                    using (s_RespRegisters.ValueChangedEventTap().GetOneTimeFlag())
                    {
                        writeReq(opCode, reqArgVals); //-- operation condition setting. 
                        // The opcode passed on is read back from the request opcode register just
                        // written, so completion checks compare against the value actually sent.
                        sendReq(checkAborted, s_ReqRegisters[0].IntValue, false); //-- operation command transfer. 
                    }
                    return RespRegisterValues;
                }
            }
        }
        /// <summary>
        /// Resets flags and writes the request, then returns without waiting, so the result must
        /// later be fetched through ReadResp or the flags.
        /// </summary>
        public static void SendReqAsync(int opCode, IEnumerable<int> reqArgVals = null)
        {
            using (s_BusyCounter.GetOneTimeFlag())
            {
                using (s_Mutex.OneTimeLock())
                {
                    using (s_RespRegisters.ValueChangedEventTap().GetOneTimeFlag())
                    {
                        writeReq(opCode, reqArgVals);
                        sendReq(null, s_ReqRegisters[0].IntValue, true);
                    }
                }
            }
        }

        //-- Send auxiliary functions
        private static string opCodeString(int opCode)
        {
            // Formats the opcode as the slave's register hex string for the failure message.
            return UIC.GetRegisterDataHexString(opCode);
        }
        private static void writeReq(int opCode, IEnumerable<int> reqArgVals)
        {
            using (s_ReqRegisters.ValueChangedEventTap().GetOneTimeFlag())
            {
                // Writes only the local register values; the device sees them when sendReq
                // burst-writes the request list.
                s_ReqRegisters[0].IntValue = opCode;

                for (int i = 0; i < NumOfReqRegisters - 1; i++)
                {
                    // Registers past the supplied arguments are set to 0. reqArgVals may be null
                    // here, since both send methods default it to null.
                    if (i < reqArgVals.SafeCount()) s_ReqRegisters[i + 1].IntValue = reqArgVals.ElementAt(i);
                    else s_ReqRegisters[i + 1].IntValue = 0;
                }
            }

        }
        /// <summary>
        /// Sleeps one poll interval through GUIThreading and adds it to the caller's running total,
        /// which the callers compare with their timeouts.
        /// </summary>
        private static void sleepForNextPoll(ref int totalWaitingTime)
        {
            GUIThreading.Sleep(RespPollInterval);
            totalWaitingTime += RespPollInterval;
        }
        private static void resetUICOpCodeFlags()
        {
            // In opcode-polling mode the response opcode register is written 0 on the device, so a
            // later match against the sent opcode cannot come from a previous exchange.
            if (s_UICOpCodeCompletionFlagHandler.DatInOpCodePollingType)
            {
                //-- We don't care flags, just writing 0 is enough to zero out data and fail flags to complete this task.
                s_RespRegisters[0].WriteDev(0);
            }
            // No flag clearing is waited for when only the fail handler uses flag polling.
            if ((!s_UICOpCodeCompletionFlagHandler.FlagPollingType) && s_UICOpCodeFailFlagHandler.FlagPollingType) return;

            //-- Variables
            var totalWaitingTime = 0;
            var waitingBits = FlagWaitingBits.ToArray();
            // Waits until neither handler reports all of its flags asserted, rereading the flag
            // bits every 500 ms. It throws an IOException once 5000 ms have gone by.
            while ((s_UICOpCodeCompletionFlagHandler.IsAllFlagsAsserted()) || (s_UICOpCodeFailFlagHandler.IsAllFlagsAsserted()))
            {
                sleepForNextPoll(ref totalWaitingTime);
                if (totalWaitingTime >= RespPollTimeout) throw Exceptions.New<System.IO.IOException>("UIC flags were not cleared in {0}msec.", RespPollTimeout);
                waitingBits.NonBurstReadDev();
            }
        }

        /// <summary>
        /// Returns true once the response registers have been read for a completed request;
        /// otherwise the caller keeps polling. Each of the three modes sets what completion means:
        /// asserted completion flags, the response opcode register echoing the sent opcode, or a
        /// fixed delay.
        /// </summary>
        private static bool waitUICOpCodeCompletionFlagAssertion(int opCode, int totalWaitingTime)
        {
            if (s_UICOpCodeCompletionFlagHandler.FlagPollingType) //-- native
            {
                if (s_UICOpCodeCompletionFlagHandler.IsAllFlagsAsserted() == false) return false;
                s_RespRegisters.BurstReadDev();
                return true;
            }
            else if (s_UICOpCodeCompletionFlagHandler.DatInOpCodePollingType) //-- NIMH
            {
                s_RespRegisters.BurstReadDev();
                // The response registers are burst-read on every poll in this mode, and completion
                // is the response opcode register equalling the opcode sent.
                return s_RespRegisters[0].IntValue == opCode;
            }
            else
            {
                // With no polling configured, completion is assumed after RespReadDelay. At 500 ms
                // per poll that is the fourth poll, at 2000 ms.
                if (totalWaitingTime >= RespReadDelay)
                { //-- NIMH after 2sec of sending command (FWUpdateThread.cs)
                    s_RespRegisters.BurstReadDev();
                    return true;
                }
                else return false;
            }
        }
        private static bool checkUICOpCodeFailFlagAssertion()
        {
            // Failure is reported only when the fail handler uses flag polling and all its flags
            // are asserted.
            return s_UICOpCodeFailFlagHandler.FlagPollingType && s_UICOpCodeFailFlagHandler.IsAllFlagsAsserted();
        }

        /// <summary>
        /// Order matters: flags are cleared before the request is burst-written, so a completion or
        /// fail flag left from an earlier exchange cannot end this wait.
        /// </summary>
        private static void sendReq(Func<Boolean> checkAborted, int opCode, bool nonBlock)  //-- this function use when fixed CPU command is just transfered. 
        {
            resetUICOpCodeFlags();

            //-- Data and address
            s_ReqRegisters.BurstWriteDev();

            #region Wait for completion
            // Each pass sleeps first, then checks for timeout, then abort, then reads the flag
            // bits and tests completion. A failure flag throws an IOException naming the opcode,
            // and no completion within 5000 ms throws a TimeoutException.
            if (nonBlock == false)
            {
                //-- Variables
                var totalWaitingTime = 0;
                var waitingBits = FlagWaitingBits.ToArray();

                do
                {
                    //-- Sleep for polling
                    sleepForNextPoll(ref totalWaitingTime);
                    if (totalWaitingTime >= RespPollTimeout) throw Exceptions.New<System.TimeoutException>("UIC did not respond in {0}msec.", RespPollTimeout);

                    //-- Returns on exception
                    if (checkAborted != null && checkAborted() == true) break;

                    // Reads every completion and fail bit once before the completion check, so
                    // both checks below see fresh flag values.
                    waitingBits.NonBurstReadDev();

                    //-- Returns on exception
                    if (!waitUICOpCodeCompletionFlagAssertion(opCode, totalWaitingTime))
                    {
                        //-- Return on exception
                        if (checkUICOpCodeFailFlagAssertion()) throw Exceptions.New<System.IO.IOException>("UIC notified OpCode {0} failed.", opCodeString(opCode));
                        // Neither completion nor failure yet, so the loop goes back to sleep for
                        // the next poll.
                        continue;
                    }

                    //-- Return on normal
                    break; //-- breaks while loop

                } while (true);
            }
            #endregion Wait for completion
        }

        //-- Event Handling Functions
        private static void onBusyCounterBoolValueChanged(object sender, EventArgs e)
        {
            // Forwards the busy counter's change as BusyChanged with a null sender.
            ThreadTool.SafeInvoke(BusyChanged, (object)null);
        }

        #region Objects
        //-- Mutex
        private static object s_Mutex = new object();

        //-- Repositories
        private static List<ProgramData.Register> s_ReqRegisters = new List<ProgramData.Register>();
        private static List<ProgramData.Register> s_RespRegisters = new List<ProgramData.Register>();
        /// <summary>
        /// Both handlers are null until Initialize runs, so every send, flag reset and
        /// FlagWaitingBits read depends on Initialize being called first.
        /// </summary>
        private static UICOpCodeFlagHandler s_UICOpCodeCompletionFlagHandler = null;
        private static UICOpCodeFlagHandler s_UICOpCodeFailFlagHandler = null;
        /// <summary>
        /// Replaced on each Initialize, so UICOpCodes returns the collection from the latest
        /// initialization.
        /// </summary>
        private static UICOpCodeCollection s_UICOpCodes = new UICOpCodeCollection();

        //-- Boolean Counters
        private static BoolCounter s_BusyCounter = new BoolCounter(null, null);
        #endregion Objects
    }
}
