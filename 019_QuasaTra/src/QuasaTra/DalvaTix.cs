/*
 * A Windows Forms user control that loads register descriptions from an XML file, lists them in a
 * tree and shows the selected register in an AlraVio.RegisterControl, where the user can edit the
 * value in a numeric box and write or read it through delegates the host supplies. Registers are
 * reached by two kinds of key: the position in the loaded list, which is also the tree node index,
 * and the converted index that ConvertRegIndex.Convert makes from each RegIndex string. BuildMap
 * links the two kinds through three dictionaries, and each lookup method expects one kind or the
 * other. LoadDescriptionData must run before the other public methods, because they read those
 * maps and the loaded list. Search and history combo boxes and an F5 go-to prompt move the
 * selection, and the tree's AfterSelect handler then displays the chosen register.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Globalization;
using System.IO;
using System.Drawing;
using AlraVio;


namespace QuasaTra
{
    /// <summary>
    /// Root object for XmlSerializer; the order of RegisterDescriptions sets each register's list
    /// position.
    /// </summary>
    public class RegisterDescriptors
    {
        public List<Register> RegisterDescriptions;
    }

    /// <summary>
    /// One register description. XmlSerializer fills only the public fields, so the internal Value,
    /// ValueRectangle and parent are neither read from nor written to the XML.
    /// </summary>
    public class Register
    {
        public string Name;
        public string ReadOnly;
        public string WriteOnly;
        public int BitLength;
        public string Description;
        public List<BitInfo> BitInfo;
        public List<BitDescription> BitDescriptions;
        internal uint Value = 0;
        internal RectangleF ValueRectangle;
        public string RegIndex;
        /// <summary>
        /// Set by DalvaTix.SetParent after loading; SetValue dereferences it, so a Register made
        /// any other way throws NullReferenceException there.
        /// </summary>
        internal DalvaTix parent;

        /// <summary>
        /// Stores the value and passes the register to RegisterControl.ValueToBits. Unless
        /// NoCallBack is set, it then hands the value by ref to the host's write delegate, which
        /// may replace it, and repeats ValueToBits if it did.
        /// </summary>
        public void SetValue(uint Value, bool NoCallBack)
        {
            this.Value = Value;
            RegisterControl.ValueToBits(this);
            if (!NoCallBack)
            {
                parent.WriteRegisterCallback(ConvertRegIndex.Convert(RegIndex), ref this.Value);
                // Value here is the parameter, which hides the field, so this compares the
                // requested value with what the delegate left in the field.
                if (Value != this.Value)
                {
                    RegisterControl.ValueToBits(this);
                }
            }
            // Runs whether or not the delegate was called, so the control always redraws.
            parent.Invalidate();
        }

        public UInt32 GetValue()
        {
            return this.Value;
        }

    }

    public partial class DalvaTix : UserControl
    {
        private bool toggleBitClick = true;
        private RegisterDescriptors regs;
        /// <summary>
        /// Set by DisplayRegister while it fills udNewValue, so udNewValue_ValueChanged does not
        /// send those programmatic changes to the host.
        /// </summary>
        private bool NoudNewValueEvents;
        private UInt32 CurrentValue;
        /// <summary>
        /// Holds the converted RegIndex of the register on display, not its list position; handlers
        /// pass it through positionByRegIndex to get back a position.
        /// </summary>
        private int lastRegIndex;
        private TreeNode lastSelected=null;
        private string myWriteAllRegistersText = "Write All Registers";
        List<string> ItemsFound = new List<string>();

        /// <summary>
        /// Filled together by BuildMap, so for n registers the positions run 0 to n-1 and
        /// regMap.Count equals n.
        /// </summary>
        Dictionary<Int32, Int32> regIndexByPosition = new Dictionary<Int32, Int32>();
        Dictionary<Int32, Int32> positionByRegIndex = new Dictionary<Int32, Int32>();
        Dictionary<UInt32, Register> regMap = new Dictionary<UInt32, Register>();

        /// <summary>
        /// register1 gets a reference back to this control right after it is created; the two
        /// tooltips explain the search boxes.
        /// </summary>
        public DalvaTix()
        {
            this.InitializeComponent();
            this.register1.DalvaTixParent = this;
            ToolTip toolTip1 = new ToolTip();
            toolTip1.SetToolTip(this.cboHistory, "History of search items clicked on.");
            toolTip1.SetToolTip(this.cboSearch, "Type a bitfield name to search for occurrences in the registers.");
            
           
        }

        /// <summary>
        /// RegisterIndex is a list position. The field value is checked against the width from
        /// LowerBit to UpperBit, spliced into the stored value, and then goes to the write delegate
        /// unless NoCallBack is set.
        /// </summary>
        public void SetBits(UInt32 RegisterIndex, UInt32 UpperBit, UInt32 LowerBit, UInt64 value, bool NoCallBack = false)
        {
            if (UpperBit > 63)
            {
                throw new Exception("SetBits: UpperBit cannot be greater than 63");
            }
            else
            {
                // Example: UpperBit 7, LowerBit 4 gives a width of 4 and mask 0xF, so value may be
                // 0 to 15.
                UInt64 mask = ((UInt64)1 << (UInt16)(UpperBit - LowerBit + 1)) - (UInt64)1;
                if (value > mask)
                    throw new Exception("Set_Bits: value > bit range allows.");
                if (LowerBit > UpperBit)
                {
                    throw new Exception("SetBits: UpperBit specified is > LowerBit");
                }
                else
                {
                    if (!(RegisterIndexValid(RegisterIndex)))
                        throw new Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);
                    mask = mask << (UInt16)LowerBit;
                    Register reg = RegisterByAddress(RegisterIndex);

                    // With the mask shifted to 0xF0, a Value of 0x1234 and a field value of 0xA
                    // give 0x12A4. The result is cast to UInt32, so bits placed above bit 31 are
                    // dropped.
                    reg.Value = (UInt32)((reg.Value & ~mask) | ((value) << (UInt16)LowerBit));
                    RegisterControl.ValueToBits(reg);
                    if (!NoCallBack)
                    {
                        UInt32 previousValue;
                        previousValue = reg.Value;
                        WriteRegisterCallback(ConvertRegIndex.Convert(reg.RegIndex), ref reg.Value);
                        if (previousValue != reg.Value)
                        {
                            RegisterControl.ValueToBits(reg);
                        }
                    }
                    // The display refreshes only when the changed register is the one shown;
                    // lastRegIndex is mapped back to its position for the comparison.
                    if (RegisterIndex == (uint)positionByRegIndex[lastRegIndex])
                    {
                        DisplayRegister(positionByRegIndex[lastRegIndex]);
                    }
                }
            }
        }

        /// <summary>
        /// RegisterIndex is a list position. The method masks the bits from LowerBit to UpperBit
        /// and shifts them down to bit 0.
        /// </summary>
        public UInt64 GetBits(UInt32 RegisterIndex, UInt32 UpperBit, UInt32 LowerBit)
        {
            if (UpperBit > 63)
            {
                throw new Exception("GetBits: UpperBit cannot be greater than 63");
            }
            else if (LowerBit > UpperBit)
            {
                throw new Exception("Get_Bits: UpperBit specified is > LowerBit");
            }
            else
            {
                if (!(RegisterIndexValid(RegisterIndex)))
                    throw new Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);

                UInt64 mask = ((UInt64)1 << (UInt16)(UpperBit - LowerBit + 1)) - (UInt64)1;
                mask = mask << (UInt16)LowerBit;
                // Example: Value 0x12A4 with UpperBit 7 and LowerBit 4 gives mask 0xF0, so 0xA0
                // shifted right by 4 returns 0xA.
                return ((RegisterByAddress(RegisterIndex).Value & mask)) >> (UInt16)LowerBit;
            }
        }

        /// <summary>
        /// RegisterIndex is a list position. No write delegate is called; NoCallBack only decides
        /// whether a register that is on display gets redrawn.
        /// </summary>
        public void SetValue(UInt32 RegisterIndex, UInt32 Value, bool NoCallBack)
        {
            if (!(RegisterIndexValid(RegisterIndex)))
                throw new Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);
            Register reg = RegisterByAddress(RegisterIndex);
            reg.Value = Value;
            RegisterControl.ValueToBits(reg);
            if (RegisterIndex == (uint)positionByRegIndex[lastRegIndex])
            {
                if (NoCallBack)
                    DisplayRegister(positionByRegIndex[lastRegIndex]);
            }
        }


        /// <summary>
        /// The setter also sets the button caption, so a change made in the designer shows up on
        /// btnResendAll.
        /// </summary>
        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Appearance")]
        public string WriteAllRegistersText
        {
            get
            {
                return myWriteAllRegistersText;
            }
            set
            {
                myWriteAllRegistersText = value;
                btnResendAll.Text = value;
            }
        }

        [System.ComponentModel.Browsable(true), System.ComponentModel.Category("Appearance")]
        public bool ToggleBitClick
        {
            get
            {
                return toggleBitClick;
            }
            set
            {
                toggleBitClick = value;
            }
        }

        /// <summary>
        /// The four delegate properties store their values on register1, so this control and
        /// RegisterControl both call the same delegate. The designer leaves them null, and a call
        /// through a null delegate throws NullReferenceException.
        /// </summary>
        public WriteRegisterCB WriteRegisterCallback
        {
            get
            {
                return register1.WriteRegisterCallback;
            }
            set
            {
                register1.WriteRegisterCallback = value;
            }
        }
        public SendAllRegistersCB SendAllRegistersCallback {
            get
            {
                return register1.SendAllRegisters;
            }
            set
            {
                this.register1.SendAllRegisters = value;
            }
        }

        public GetRegisterCB GetRegisterCallback
        {
            get
            {
                return register1.GetRegisterCallback;
            }
            set
            {
                register1.GetRegisterCallback = value;
            }
        }
  
        public ReadRegisterCB ReadRegisterCallback
        {
            get
            {
                return register1.ReadRegisterCallback;
            }
            set
            {
                register1.ReadRegisterCallback = value;
            }
        }
        

        /// <summary>
        /// regIndex is a list position; an unknown position returns without doing anything.
        /// Otherwise it shows the register, records its converted index in lastRegIndex and loads
        /// its value into udNewValue.
        /// </summary>
        public void DisplayRegister(int regIndex)
        {
            Register reg = RegisterByAddress((uint)regIndex);

            if (reg != null)
            {
                // Any non-null WriteOnly or ReadOnly text, whatever it says, hides the matching
                // button.
                if (reg.WriteOnly != null)
                    btnReadRegister.Visible = false;
                else
                    btnReadRegister.Visible = true;

                if (reg.ReadOnly != null)
                    btnSendRegister .Visible = false;
                else
                    btnSendRegister .Visible = true;

                register1.DisplayRegister(reg);
                lastRegIndex = ConvertRegIndex.Convert(reg.RegIndex);
                // Without this flag, setting Value below would raise ValueChanged and write the
                // value back to the host.
                NoudNewValueEvents = true;
                // Maximum is 2^BitLength - 1, for example 65535 for a 16-bit register. It is set
                // before Value because a value above the old Maximum would throw
                // ArgumentOutOfRangeException.
                this.udNewValue.Maximum = ((1L << reg.BitLength) - 1);
 
                this.udNewValue.Value = reg.GetValue();
                // The caption uses the converted index in three hex digits, so converted index 26
                // reads "Write Register 0x01A".
                btnSendRegister.Text = "Write Register 0x" + regIndexByPosition[regIndex].ToString("X3");
                btnReadRegister.Text = "Read Register 0x" + regIndexByPosition[regIndex].ToString("X3");
                NoudNewValueEvents = false;
            }
        }


        /// <summary>
        /// Builds three maps: list position to converted RegIndex (regIndexByPosition), converted
        /// RegIndex to list position (positionByRegIndex), and converted RegIndex to Register (regMap).
        /// Dictionary.Add throws ArgumentException when two descriptions convert to the same
        /// RegIndex, so converted indices must be unique.
        /// </summary>
        private void BuildMap(RegisterDescriptors regDescriptors)
        {
            int i = 0;

            // Clearing first lets a second LoadDescriptionData call replace the old maps rather
            // than fail on duplicate keys.
            regIndexByPosition.Clear();
            positionByRegIndex.Clear();
            regMap.Clear();

            foreach (Register reg in regDescriptors.RegisterDescriptions)
            {
                regIndexByPosition.Add(i, ConvertRegIndex.Convert(reg.RegIndex));
                positionByRegIndex.Add(ConvertRegIndex.Convert(reg.RegIndex), i);
                i++;
                regMap.Add((uint)(ConvertRegIndex.Convert(reg.RegIndex)), reg);
            }
        }

        /// <summary>
        /// Gives each Register the back-reference that Register.SetValue uses to reach the write
        /// delegate and to redraw.
        /// </summary>
        private void SetParent(RegisterDescriptors regDescriptors)
        {
            foreach (Register reg in regDescriptors.RegisterDescriptions)
            {
                reg.parent = this;
            }
        }

        /// <summary>
        /// The argument is a list position and is looked up through regIndexByPosition. An unknown
        /// position returns null.
        /// </summary>
        public Register RegisterByAddress(UInt32 address)
        {
            Register reg = null;

            if (regIndexByPosition.ContainsKey((int)address))
            {
                reg = regMap[(uint)(regIndexByPosition[(int)address])];
            }

            return reg;
        }

        /// <summary>
        /// Unlike RegisterByAddress, this takes a converted RegIndex, the form stored in
        /// lastRegIndex; unknown values return null.
        /// </summary>
        public Register RegisterByAddress2(UInt32 index)
        {
            Register reg = null;

            if (positionByRegIndex.ContainsKey((int)index))
            {
                reg = regMap[index];
            }

            return reg;
        }

        /// <summary>
        /// Expects a list position. A position not in the list throws KeyNotFoundException from the
        /// regIndexByPosition lookup rather than returning false.
        /// </summary>
        public bool RegisterIndexValid(UInt32 RegIndex)
        {
            return regMap.ContainsKey((UInt32)regIndexByPosition[(Int32)RegIndex]);
        }


        /// <summary>
        /// Deserializes the file, builds the maps, links each register to this control, rebuilds
        /// the tree and shows position 0. The maps must exist before DisplayRegister runs.
        /// </summary>
        public void LoadDescriptionData(string registerViewXmlFilename)
        {
            XmlSerializer mySerializer = new
            XmlSerializer(typeof(RegisterDescriptors));

            StreamReader readStream = new StreamReader(registerViewXmlFilename);
            regs = (RegisterDescriptors)mySerializer.Deserialize(readStream);
            readStream.Close();            
            BuildMap(regs);
            SetParent(regs);
            treeView1.Nodes.Clear();
            this.PopulateTreeControl();
            // An XML file with no registers makes Nodes[0] throw ArgumentOutOfRangeException.
            lastSelected = treeView1.Nodes[0];
            DisplayRegister(0);
        }

        /// <summary>
        /// Nodes are added in list order, so a node index equals the list position used as the key
        /// of regIndexByPosition and as ComboboxItem.Value. A "0x" RegIndex that fails to parse
        /// shows as 00. A non-prefixed RegIndex that is not decimal throws FormatException.
        /// </summary>
        private void PopulateTreeControl()
        {
            foreach (Register reg in regs.RegisterDescriptions)
            {
                // Add a root TreeNode for each register
                int regIndex = 0;
                // Only a lowercase "0x" prefix is treated as hex; "0X1A" goes to Int32.Parse and
                // throws FormatException.
                if (reg.RegIndex.StartsWith("0x"))
                {
                    Int32.TryParse((reg.RegIndex).Substring(2), NumberStyles.AllowHexSpecifier, null, out regIndex);
                }
                else
                {
                    regIndex = Int32.Parse(reg.RegIndex);
                }

                // Example: RegIndex "0x1A" with Name "CTRL" gives node text "1A CTRL". The
                // treeView1_KeyDown handler reads that hex part back from the node text.
                TreeNode node = new TreeNode(regIndex.ToString("X2") + " " + reg.Name);
                node.Tag = reg;
                treeView1.Nodes.Add(node);
            }     
        }


        /// <summary>
        /// Before serializing, the code copies BitInfo[i].Value into BitDescriptions[i].ResetValue
        /// as "0x" hex text, because Register.Value is internal and XmlSerializer does not write
        /// it.
        /// </summary>
        public void Save(string fileName)
        {
            StreamWriter stream = new StreamWriter(fileName);
            foreach (Register r in regs.RegisterDescriptions)
            {
                for (var i = 0; i < r.BitDescriptions.Count; i++)
                {
                    // Pairs the two lists by index, so BitInfo must have at least as many entries
                    // as BitDescriptions or ArgumentOutOfRangeException is thrown.
                    r.BitDescriptions[i].ResetValue = string.Format("0x{0:X}", r.BitInfo[i].Value);
                }
            }
            XmlSerializer xSer = new XmlSerializer(regs.GetType());
            xSer.Serialize(stream, regs);
            stream.Flush();
            stream.Close();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
          
        }

        /// <summary>
        /// The Tag set in PopulateTreeControl gives back the Register. The editor is disabled only
        /// when ReadOnly is exactly "Yes", and the register's converted index is mapped back to its
        /// position for display.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            lastSelected = e.Node;
            Register reg = (Register)e.Node.Tag;
            // Display the value for this register.
            if (reg.ReadOnly == "Yes")
                this.udNewValue.Enabled = false;
            else
                this.udNewValue.Enabled = true;

            DisplayRegister(positionByRegIndex[ConvertRegIndex.Convert(reg.RegIndex)]);
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
        }


        private void register1_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Event Handler for New Value Desposition
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void udNewValue_ValueChanged(object sender, EventArgs e)
        {
            // Runs only for user edits after a load. RegisterControl gets the new value first,
            // then the host's write delegate receives lastRegIndex, the converted index.
            if ((lastSelected != null) && (!NoudNewValueEvents))
            {
                register1.WriteToCurrentRegister((UInt32)this.udNewValue.Value, true);
                UInt32 writtenValue = (UInt32)(this.udNewValue.Value);
                // A local copy goes by ref so the delegate can report the value it actually set.
                WriteRegisterCallback(lastRegIndex, ref writtenValue);
                if (writtenValue != (UInt32)this.udNewValue.Value)
                {
                    // When the delegate changed the value, the register takes the delegate's value
                    // and is redrawn, which also moves udNewValue to that value without raising
                    // the event again.
                    Register reg = RegisterByAddress2((uint)lastRegIndex);
                    reg.Value = writtenValue;
                    RegisterControl.ValueToBits(reg);
                    DisplayRegister(positionByRegIndex[lastRegIndex]);
                }
            }

        }

        /// <summary>
        /// NoudNewValueEvents is not set here, so once a register is selected this raises
        /// ValueChanged and the value goes to the write delegate.
        /// </summary>
        internal void updateudNewValue(decimal value)
        {
            this.udNewValue.Value = value;
        }

        private void rbDec_CheckedChanged(object sender, EventArgs e)
        {
            this.udNewValue.Hexadecimal = !this.rbDec.Checked;
        }

        /// <summary>
        /// The two MouseUp handlers keep rbHex and rbDec opposite to each other.
        /// </summary>
        private void rbHex_MouseUp(object sender, MouseEventArgs e)
        {
            this.rbDec.Checked = !this.rbHex.Checked;
        }

        private void rbDec_MouseUp(object sender, MouseEventArgs e)
        {
            this.rbHex.Checked = !this.rbDec.Checked;
        }

        /// <summary>
        /// Switches the display base of udNewValue; the stored value does not change.
        /// </summary>
        private void rbHex_CheckedChanged(object sender, EventArgs e)
        {
            this.udNewValue.Hexadecimal = this.rbHex.Checked;
        }

        private void btnResendALL_Click(object sender, EventArgs e)
        {
            Resend_ALL();
        }

        /// <summary>
        /// Passes the whole loaded list, in list order, to the host's send-all delegate.
        /// </summary>
        public void Resend_ALL()
        {
            SendAllRegistersCallback(this.regs.RegisterDescriptions);
        }

        private void btnSendCurrentRegister_Click(object sender, EventArgs e)
        {
        }


        private void btnRead_MouseDown(object sender, MouseEventArgs e)
        {
            if (lastSelected != null)
            {
                Register reg = RegisterByAddress((uint)lastRegIndex);
                this.CurrentValue = reg.Value;
                register1.ReadFromCurrentRegister();
                this.DisplayRegister(lastRegIndex);
            }
        }

        private void btnRead_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Handles key presses from both cboSearch and treeView1, but always searches the text in
        /// cboSearch. Enter fills the drop-down with matching bit-field names, each tagged with its
        /// register's list position.
        /// </summary>
        private void cboSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            int count = 0;

            // The placeholder and result messages are cleared on the next key press, so typing
            // starts from an empty box.
            if (this.cboSearch.Text.Contains("items found") || this.cboSearch.Text.Contains("Find:") )
            {
                    this.cboSearch.Text = "";
            }

            if (e.KeyChar == '\r')
            {
                cboSearch.Items.Clear();
                // Search All Registers
                if (this.cboSearch.Text == "*")
                {
                    // Positions 0 to regMap.Count - 1 cover every loaded register once, because
                    // BuildMap numbers them the same way.
                    for (int i = 0; i < regMap.Count; i++)
                    {
                        Register reg = RegisterByAddress((uint)i);
                        if (reg != null)
                        {
                            foreach (BitDescription bd in reg.BitDescriptions)
                            {
                                // "*" lists every bit description except those named "0".
                                if (bd.Name.ToLower() != "0")
                                {
                                    ComboboxItem item1 = new ComboboxItem();
                                    item1.Text = bd.Name;
                                    item1.Value = i;
                                    this.cboSearch.Items.Add(item1);
                                    count += 1;
                                }
                            }
                        }
                    }
                }
                else //Not Searching All Resgister
                {
                    for (int i = 0; i < regMap.Count; i++)
                    {
                        Register reg = RegisterByAddress((uint)i);
                        if (reg != null)
                        {
                            foreach (BitDescription bd in reg.BitDescriptions)
                            {
                                // A case-insensitive substring match: "en" finds both "ENABLE" and
                                // "TX_EN".
                                if (bd.Name.ToLower().Contains(this.cboSearch.Text.ToLower()))
                                {
                                    ComboboxItem item2 = new ComboboxItem();
                                    item2.Text = bd.Name;
                                    item2.Value = i;
                                    this.cboSearch.Items.Add(item2);
                                    count += 1;
                                }
                            }
                        }
                    }
                }
                // A single hit is shown by name and added to the history; any other count,
                // including zero, shows only the number of hits.
                if (count == 1)
                {
                    ComboboxItem item = new ComboboxItem();
                    item = (ComboboxItem)this.cboSearch.Items[0];
                    this.cboSearch.Text = item.Text;
                    //Add found item just accessed to search History if it is not already a part of search History
                    if (comboBoxContains(cboHistory,item.ToString())==false)
                        cboHistory.Items.Add(item);
                    
                }
                else
                {
                   
                   this.cboSearch.Text = count.ToString() + " items found---->";
                }
            }
        }


        /// <summary>
        /// Out-of-range indexes are ignored. Setting SelectedNode raises AfterSelect, which
        /// displays the register.
        /// </summary>
        public void SelectRegister(int Index)
        {
            if (Index >= 0 && Index < treeView1.Nodes.Count)
            {
                lastSelected = treeView1.Nodes[Index];
                Register reg = (Register)treeView1.Nodes[Index].Tag;
                this.treeView1.SelectedNode = this.treeView1.Nodes[Index];
                treeView1.Refresh();
            }
        }

        /// <summary>
        /// The item's Value is a list position, which is also its tree node index, so selecting
        /// that node displays the register through AfterSelect.
        /// </summary>
        private void cboSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboSearch.SelectedItem != null)
            {
                int uniqueRegZeroRelativeIndex = (cboSearch.SelectedItem as ComboboxItem).Value;
                this.treeView1.SelectedNode = this.treeView1.Nodes[uniqueRegZeroRelativeIndex];

                //Add found item just accessed to search History if it is not already a part of search History
                if (comboBoxContains(cboHistory, this.cboSearch.SelectedItem.ToString() ) == false)
                {
                    ComboboxItem item = new ComboboxItem();
                    item.Text = cboSearch.SelectedItem.ToString();
                    item.Value = uniqueRegZeroRelativeIndex;
                    cboHistory.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Returns true is comboBox cbo contains string target
        /// </summary>
        /// <param name="cbo"></param>
        /// <param name="target"></param>
        /// <returns></returns>
        private bool comboBoxContains(ComboBox cbo, string target)
        {
            foreach (var item in cbo.Items)
            {
                // Matches substrings, so an existing history entry "ENABLE_X" also counts as
                // containing "ENABLE", and "ENABLE" is then not added.
                if (item.ToString().Contains(target))
                {
                    return true;
                }
            }

            return false;
        }
        

        //If a History item is found and clicked on, update the view so that it is properly displayed.
        private void cboHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting the node raises AfterSelect, which displays the register.
            if (cboHistory.SelectedItem != null)
            {
                int uniqueRegZeroRelativeIndex = (cboHistory.SelectedItem as ComboboxItem).Value;
                this.treeView1.SelectedNode = this.treeView1.Nodes[uniqueRegZeroRelativeIndex];
            }
        }

        private void btnResendAll_Click_1(object sender, EventArgs e)
        {
            Resend_ALL();
        }

        /// <summary>
        /// Sends the stored value of the displayed register to the write delegate; Invoke throws
        /// NullReferenceException if no delegate is set. The register is redrawn only when the
        /// delegate changed the value.
        /// </summary>
        private void btnSendRegister_Click(object sender, EventArgs e) 
        {
            Register reg = RegisterByAddress2((uint)lastRegIndex);
            uint orgValue = reg.Value;    
            WriteRegisterCallback.Invoke(ConvertRegIndex.Convert(reg.RegIndex), ref reg.Value);
            if (orgValue != reg.Value)
            {
                RegisterControl.ValueToBits(reg);
                this.DisplayRegister(this.positionByRegIndex[lastRegIndex]);
            }
        }

        /// <summary>
        /// This button is hidden by the designer, so the handler runs only if the host makes it
        /// visible.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
                this.DisplayRegister(this.positionByRegIndex[lastRegIndex]);
        }

        private void cboHistory_SelectedIndexChanged()
        {

        }

        /// <summary>
        /// CurrentValue keeps the value held before register1 reads from the register.
        /// </summary>
        private void btnReadRegister_Click(object sender, EventArgs e)
        {
            if (lastSelected != null)
            {
                Register reg = RegisterByAddress2((uint)lastRegIndex);
                this.CurrentValue = reg.Value;
                register1.ReadFromCurrentRegister();
                // lastRegIndex holds the converted index, so positionByRegIndex turns it back into the
                // list position that DisplayRegister expects.
                this.DisplayRegister(this.positionByRegIndex[lastRegIndex]);
            }
        }

        /// <summary>
        /// F5 asks for a hex register number and selects the node whose hex text matches it. The
        /// range shown in the prompt and checked below comes from the first and last nodes.
        /// </summary>
        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            if (treeView1.Nodes.Count == 0)
            { //do nothing
            }
            else
            {
                string place, firstRegister,lastRegister,hexString;
                Int32 firstReg=0, lastReg=0,ItemToSearchFor=0;

                string[] parse;

                if (e.KeyCode == Keys.F5)
                {
                    place = "";
                    // TreeNode.ToString returns "TreeNode: " followed by the node text, so element
                    // 1 of the split is the hex part, for example "1A".
                    firstRegister = treeView1.Nodes[0].ToString().Split(' ')[1];
                    lastRegister = treeView1.Nodes[treeView1.Nodes.Count - 1].ToString().Split(' ')[1];

                    place = InputBox.Show("Enter Hex Register Address (" + firstRegister + " to " + lastRegister + "):", "F5 - Go To Register #", "", (this.Parent.Left + treeView1.Width), (this.Parent.Top + this.Top));    
                    if (place != "" )
                    {
                        // If any parse fails, the out values stay 0, and the range test below then
                        // passes only for 0.
                        if (Int32.TryParse(place, NumberStyles.HexNumber, null, out ItemToSearchFor))
                        {
                            if (Int32.TryParse(firstRegister, NumberStyles.HexNumber, null, out firstReg) &&
                            Int32.TryParse(lastRegister, NumberStyles.HexNumber, null, out lastReg)) ;
                        }
                        
                        // Example: input "1a" is 26; with nodes running from "00" to "3F" it is in
                        // range, and the node text "1A CTRL" matches case-insensitively.
                        if (ItemToSearchFor >= firstReg && ItemToSearchFor <= lastReg)
                        {
                            for (int i = 0; i < treeView1.Nodes.Count; i++)
                            {
                                parse = treeView1.Nodes[i].ToString().Split(' ');
                                if (parse.GetUpperBound(0) > 0)
                                {
                                    hexString = parse[1];
                                    // The texts are compared as strings, so "01A" does not match
                                    // the node text "1A"; when several nodes match, the last one
                                    // stays selected.
                                    if (hexString.ToUpper() == place.ToUpper())
                                        SelectRegister(i);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For the drop down search
        /// </summary>
        public class ComboboxItem
        {
            /// <summary>
            /// ToString returns this text, so the combo boxes show it and comboBoxContains compares
            /// against it.
            /// </summary>
            public string Text { get; set; }
            /// <summary>
            /// The register's list position, which is also its tree node index.
            /// </summary>
            public int Value { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

    }
}
