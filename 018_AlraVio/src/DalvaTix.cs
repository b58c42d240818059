/*
 * Shows a set of hardware-style registers loaded from an XML description and lets the user
 * inspect, edit, read and write them. LoadDescriptionData deserializes the descriptors, keys them
 * in regMap by converted register index and fills the tree; selecting a node routes through
 * DisplayRegister, which hands drawing to register1 and records lastRegIndex, the register that
 * later edits, reads and writes act on. Value changes made from the spinner, SetBits or the Write
 * button go out through WriteRegisterCallback, and any value the callback hands back is stored and
 * re-split into bits. The four callback properties are stored only on register1, and
 * LoadDescriptionData must run before the register accessors, which all look up regMap. A search
 * box and a history box jump to tree nodes by their position.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;

namespace AlraVio
{
    public partial class DalvaTix : UserControl
    {
        private bool toggleBitClick = true;
        /// <summary>
        /// Root object deserialized from the XML; its RegisterDescriptions list fixes both the tree
        /// order and the order of the Save output.
        /// </summary>
        private RegisterDescriptors regs;
        /// <summary>
        /// Set while DisplayRegister loads the spinner so udNewValue_ValueChanged does not treat
        /// that refresh as a user edit and write it back.
        /// </summary>
        private bool NoudNewValueEvents = false;

        private string myWriteAllRegistersText = "Write All Registers";
        private List<string> ItemsFound = new List<string>();
        /// <summary>
        /// Converted index of the register shown last; starts at 0 and is reset by each
        /// DisplayRegister from the register's own RegIndex.
        /// </summary>
        private int lastRegIndex = 0;
        private uint CurrentValue;
        /// <summary>
        /// Keyed by the numeric index from ConvertRegIndex, so lookups by address and by converted
        /// RegIndex find the same entry.
        /// </summary>
        private Dictionary<uint, Register> regMap = new Dictionary<uint, Register>();
        /// <summary>
        /// Stays null until a description is loaded or a node is chosen; the spinner and the Read
        /// handlers do nothing while it is null.
        /// </summary>
        private TreeNode lastSelected = null;

        public DalvaTix()
        {
            InitializeComponent();
            // Gives register1 a back reference to this control.
            register1.DalvaTixParent = this;

            ToolTip tt = new ToolTip();
            tt.SetToolTip(cboHistory, "History of search items clicked on.");
            tt.SetToolTip(cboSearch, "Type a bitfield name to search for occurrences in the registers.");
        }

        /// <summary>
        /// Writes a field of UpperBit-LowerBit+1 bits into a register, keeping the other bits, then
        /// pushes the register out unless NoCallBack is set. Example: UpperBit 7, LowerBit 4 gives
        /// width 4, mask 0xF, so value may be at most 15; the mask shifts to 0xF0, and a register
        /// holding 0x12 with value 0xA becomes 0xA2.
        /// </summary>
        public void SetBits(uint RegisterIndex, uint UpperBit, uint LowerBit, ulong value, bool NoCallBack = false)
        {
            if (UpperBit > 63)
            {
                throw new System.Exception("SetBits: UpperBit cannot be greater than 63");
            }

            ulong mask = (((ulong)1 << (ushort)(UpperBit - LowerBit + 1)) - 1);

            if (value > mask)
            {
                throw new System.Exception("Set_Bits: value > bit range allows.");
            }

            if (LowerBit > UpperBit)
            {
                throw new System.Exception("SetBits: UpperBit specified is > LowerBit");
            }

            if (!RegisterIndexValid(RegisterIndex))
            {
                throw new System.Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);
            }

            mask = mask << (ushort)(LowerBit);

            var reg = RegisterByAddress(RegisterIndex);

            // Cast to uint, so only the low 32 bits of the shifted result are kept in the
            // register.
            reg.Value = (uint)((reg.Value & (~mask)) | (value << (ushort)(LowerBit)));

            // Re-splits the new whole value into the register's per-bit data so the bit view
            // matches Value.
            RegisterControl.ValueToBits(reg);

            if (!NoCallBack)
            {
                var currentRegValue = reg.Value;

                // Value is passed by ref, so the callback can replace the stored value directly;
                // the comparison below detects that and re-syncs the bits.
                WriteRegisterCallback(ConvertRegIndex.Convert(reg.RegIndex), ref reg.Value);

                if (currentRegValue != reg.Value)
                {
                    RegisterControl.ValueToBits(reg);
                }
            }

            // Redraws only when the changed register is the one on screen.
            if (RegisterIndex == lastRegIndex)
            {
                DisplayRegister(lastRegIndex);
            }
        }

        /// <summary>
        /// Reads the field between LowerBit and UpperBit, shifted down to bit 0. Example: Value
        /// 0xA5 with UpperBit 7, LowerBit 4 gives mask 0xF0 and returns 0xA.
        /// </summary>
        public ulong GetBits(uint RegisterIndex, uint UpperBit, uint LowerBit)
        {
            if (UpperBit > 63)
            {
                throw new System.Exception("GetBits: UpperBit cannot be greater than 63");
            }

            if (LowerBit > UpperBit)
            {
                throw new System.Exception("Get_Bits: UpperBit specified is > LowerBit");
            }

            if (!RegisterIndexValid(RegisterIndex))
            {
                throw new System.Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);
            }

            ulong mask = ((UInt64)1 << (ushort)(UpperBit - LowerBit + 1)) - 1;

            mask = mask << (ushort)(LowerBit);

            var reg = RegisterByAddress(RegisterIndex);
            var value = (reg.Value & mask) >> (ushort)(LowerBit);

            return value;
        }

        /// <summary>
        /// Replaces the whole stored value and re-splits it into bits without calling any write
        /// callback; NoCallBack only decides whether the on-screen register is redrawn, which
        /// happens when it is true.
        /// </summary>
        public void SetValue(uint RegisterIndex, uint Value, bool NoCallBack)
        {
            if (!RegisterIndexValid(RegisterIndex))
            {
                throw new System.Exception("SetBits: Register Index is Invalid: Index = " + RegisterIndex);
            }

            var reg = RegisterByAddress(RegisterIndex);
            reg.Value = Value;
            RegisterControl.ValueToBits(reg);

            if (RegisterIndex == lastRegIndex && NoCallBack)
            {
                DisplayRegister(lastRegIndex);
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public string WriteAllRegistersText
        {
            get { return this.myWriteAllRegistersText; }
            // Keeps the backing field and the button caption in step.
            set
            {
                myWriteAllRegistersText = value;
                btnResendAll.Text = value;
            }
        }

        [Browsable(true)]
        [Category("Appearance")]
        public bool ToggleBitClick
        {
            get { return this.toggleBitClick; }
            set
            {
                this.toggleBitClick = value;
            }
        }

        /// <summary>
        /// These four properties forward to register1 and keep no copy here, so register1 holds the
        /// only reference to each callback.
        /// </summary>
        public WriteRegisterCB WriteRegisterCallback
        {
            set { this.register1.WriteRegisterCallback = value; }
            get { return this.register1.WriteRegisterCallback; }
        }

        public SendAllRegistersCB SendAllRegistersCallback
        {
            set { this.register1.SendAllRegisters = value; }
            get { return this.register1.SendAllRegisters; }
        }

        public GetRegisterCB GetRegisterCallback
        {
            set { this.register1.GetRegisterCallback = value; }
            get { return this.register1.GetRegisterCallback; }
        }

        public ReadRegisterCB ReadRegisterCallback
        {
            set { this.register1.ReadRegisterCallback = value; }
            get { return this.register1.ReadRegisterCallback; }
        }

        /// <summary>
        /// Looks the register up by address and does nothing if none matches. A non-null WriteOnly
        /// attribute hides the Read button and a non-null ReadOnly attribute hides the Write
        /// button, whatever their text.
        /// </summary>
        public void DisplayRegister(int regIndex)
        {
            var RegDescript = RegisterByAddress((uint)regIndex);

            if (RegDescript != null)
            {
                if (RegDescript.WriteOnly != null)
                {
                    btnReadRegister.Visible = false;
                }
                else
                {
                    btnReadRegister.Visible = true;
                }

                if (RegDescript.ReadOnly != null)
                {
                    btnSendRegister.Visible = false;
                }
                else
                {
                    btnSendRegister.Visible = true;
                }

                this.register1.DisplayRegister(RegDescript);
                // The displayed register becomes the target of the spinner, the Read and Write
                // buttons and SetBits redraws.
                lastRegIndex = ConvertRegIndex.Convert(RegDescript.RegIndex);
                NoudNewValueEvents = true;
                // Maximum is set before Value because NumericUpDown rejects a Value above its
                // Maximum; BitLength 8 gives 255, BitLength 16 gives 65535.
                udNewValue.Maximum = ((1L << RegDescript.BitLength) - 1);
                udNewValue.Value = RegDescript.GetValue();
                btnSendRegister.Text = "Write Register " + regIndex;
                btnReadRegister.Text = "Read Register " + regIndex;

                // Cleared only after both spinner assignments, so neither raises a write.
                NoudNewValueEvents = false;
            }
        }

        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so two descriptors whose RegIndex converts to
        /// the same number stop the load here.
        /// </summary>
        private void BuildMap(RegisterDescriptors regDescriptors)
        {
            regMap.Clear();
            foreach (var regDescriptor in regDescriptors.RegisterDescriptions)
            {
                regMap.Add((uint)ConvertRegIndex.Convert(regDescriptor.RegIndex), regDescriptor);
            }
        }

        /// <summary>
        /// Gives each descriptor a back reference to this control.
        /// </summary>
        private void SetParent(RegisterDescriptors regDescriptors)
        {
            foreach (var regDescriptor in regDescriptors.RegisterDescriptions)
            {
                regDescriptor.parent = this;
            }
        }

        /// <summary>
        /// Returns null when no register has that address instead of throwing.
        /// </summary>
        public Register RegisterByAddress(uint address)
        {
            Register reg = null;

            if (regMap.ContainsKey(address))
            {
                reg = regMap[address];
            }

            return reg;
        }

        public bool RegisterIndexValid(uint RegIndex)
        {
            return regMap.ContainsKey(RegIndex);
        }

        /// <summary>
        /// Deserializes the descriptor file with DTDs ignored and no resolver, then rebuilds the
        /// map, back references and tree in that order. Selecting Nodes[0] needs at least one
        /// register in the file, and DisplayRegister(0) shows register address 0 only if the file
        /// defines one.
        /// </summary>
        public void LoadDescriptionData(string registerViewXmlFilename)
        {
            var mySerializer = new XmlSerializer(typeof(RegisterDescriptors));
            var myFileStream = new StreamReader(registerViewXmlFilename);
            var xmlSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Ignore, XmlResolver = null };
            var xmlReader = XmlReader.Create(myFileStream, xmlSettings);

            regs = (RegisterDescriptors)mySerializer.Deserialize(xmlReader);

            myFileStream.Close();

            BuildMap(regs);
            SetParent(regs);
            treeView1.Nodes.Clear();
            PopulateTreeControl();
            lastSelected = treeView1.Nodes[0];
            DisplayRegister(0);
        }

        /// <summary>
        /// Adds one node per descriptor in file order, so a node's position equals the descriptor's
        /// position, which the search and history items rely on. RegIndex may be hex with a 0x
        /// prefix or decimal; a hex string that does not parse leaves 0, while a bad decimal string
        /// throws. The label is the index in at least two uppercase hex digits plus the name: 0x1f
        /// gives 1F, 10 gives 0A.
        /// </summary>
        private void PopulateTreeControl()
        {
            foreach (var reg in regs.RegisterDescriptions)
            {
                var decValue = 0;

                if (reg.RegIndex.StartsWith("0x"))
                {
                    int.TryParse(reg.RegIndex.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out decValue);
                }
                else
                {
                    decValue = int.Parse(reg.RegIndex);
                }

                string hexValue = decValue.ToString("X2");
                var treeNode = new TreeNode(hexValue + " " + reg.Name);
                treeNode.Tag = reg;

                treeView1.Nodes.Add(treeNode);
            }
        }

        /// <summary>
        /// Writes the current descriptors back as XML after copying each bit field's present value
        /// into its ResetValue as hex, so a value of 5 is saved as 0x5 and becomes the default on
        /// the next load. BitInfo is read by the same position as BitDescriptions.
        /// </summary>
        public void Save(string fileName)
        {
            var myFileStream = new StreamWriter(fileName);

            foreach (var reg in regs.RegisterDescriptions)
            {
                for (int i = 0; i < reg.BitDescriptions.Count; i++)
                {
                    reg.BitDescriptions[i].ResetValue = string.Format("0x{0:X}", reg.BitInfo[i].Value);
                }
            }

            var serializer = new XmlSerializer(regs.GetType());

            serializer.Serialize(myFileStream, regs);
            myFileStream.Flush();
            myFileStream.Close();
        }

        private void btnRead_Click(object sender, EventArgs e)
        {
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            lastSelected = e.Node;
            var RegDescript = (Register)e.Node.Tag;

            // Only the exact text Yes disables the spinner here, while DisplayRegister hides the
            // Write button for any ReadOnly value.
            if (RegDescript.ReadOnly == "Yes")
            {
                udNewValue.Enabled = false;
            }
            else
            {
                udNewValue.Enabled = true;
            }

            DisplayRegister(ConvertRegIndex.Convert(RegDescript.RegIndex));
        }

        private void refreshBtn_Click(object sender, EventArgs e)
        {
        }

        private void register1_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// A user edit first updates register1's current register, then passes a copy of the new
        /// value to WriteRegisterCallback for the displayed register; if the callback returns a
        /// different value, that value is stored, split into bits and redisplayed, and the
        /// redisplay sets NoudNewValueEvents so it does not loop back here.
        /// </summary>
        private void udNewValue_ValueChanged(object sender, EventArgs e)
        {
            if ((lastSelected != null) && (!NoudNewValueEvents))
            {
                register1.WriteToCurrentRegister((uint)udNewValue.Value, true);
                var rval = (uint)udNewValue.Value;
                WriteRegisterCallback(lastRegIndex, ref rval);
                if (rval != udNewValue.Value)
                {
                    var reg = RegisterByAddress((uint)lastRegIndex);
                    reg.Value = rval;
                    RegisterControl.ValueToBits(reg);
                    DisplayRegister(lastRegIndex);
                }
            }
        }

        /// <summary>
        /// Assigning Value raises ValueChanged when the number changes, so this goes through
        /// udNewValue_ValueChanged and the write callback unless NoudNewValueEvents is set; the
        /// value must lie within the spinner's range.
        /// </summary>
        internal void updateudNewValue(decimal value)
        {
            udNewValue.Value = value;
        }

        private void rbDec_CheckedChanged(object sender, EventArgs e)
        {
            udNewValue.Hexadecimal = !rbDec.Checked;
        }

        /// <summary>
        /// The two MouseUp handlers keep the radio buttons opposite; rbHex_CheckedChanged then
        /// switches the spinner between hex and decimal display.
        /// </summary>
        private void rbHex_MouseUp(object sender, MouseEventArgs e)
        {
            rbDec.Checked = !rbHex.Checked;
        }

        private void rbDec_MouseUp(object sender, MouseEventArgs e)
        {
            rbHex.Checked = !rbDec.Checked;
        }

        private void rbHex_CheckedChanged(object sender, EventArgs e)
        {
            udNewValue.Hexadecimal = rbHex.Checked;
        }

        private void btnResendALL_Click(object sender, EventArgs e)
        {
            Resend_ALL();
        }

        /// <summary>
        /// Hands the full descriptor list to the send-all callback in file order.
        /// </summary>
        public void Resend_ALL()
        {
            SendAllRegistersCallback(regs.RegisterDescriptions);
        }

        private void btnSendCurrentRegister_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Records the stored value, has register1 perform the read, then redraws the displayed
        /// register from its stored value.
        /// </summary>
        private void btnRead_MouseDown(object sender, MouseEventArgs e)
        {
            if (lastSelected != null)
            {
                var reg = RegisterByAddress((uint)lastRegIndex);
                CurrentValue = reg.Value;
                register1.ReadFromCurrentRegister();
                DisplayRegister(lastRegIndex);
            }
        }

        private void btnRead_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Search and history entry: Text is shown in the box through ToString and Value holds the
        /// tree node position of the register that owns the bit field.
        /// </summary>
        public class ComboboxItem
        {
            public string Text { get; set; }
            public int Value { get; set; }

            public override string ToString()
            {
                return Text;
            }
        }

        /// <summary>
        /// Wired to both the search box and the tree, so pressing Enter in either runs the search
        /// on the search box's current text. Any key first clears the placeholder or a previous
        /// result count. A single star lists every bit field not named 0; other text matches bit
        /// field names by case-insensitive substring.
        /// </summary>
        private void cboSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            int numFound = 0;
            if (cboSearch.Text.Contains("items found") || cboSearch.Text.Contains("Find:"))
            {
                cboSearch.Text = "";
            }

            if (e.KeyChar == (char)(13))
            {
                cboSearch.Items.Clear();
                if (cboSearch.Text == "*")
                {
                    // Walks the tree nodes in order, so Value holds the node position.
                    for (int i = 0; i < this.treeView1.Nodes.Count; i++)
                    {
                        var RegDes = (Register)this.treeView1.Nodes[i].Tag;
                        if (RegDes != null)
                        {
                            foreach (var bitDes in RegDes.BitDescriptions)
                            {
                                if (bitDes.Name.ToLower() != "0")
                                {
                                    var cItem = new ComboboxItem
                                    {
                                        Text = bitDes.Name,
                                        Value = i
                                    };
                                    this.cboSearch.Items.Add(cItem);
                                    numFound++;
                                }
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < this.treeView1.Nodes.Count; i++)
                    {
                        var RegDes = (Register)this.treeView1.Nodes[i].Tag;
                        if (RegDes != null)
                        {
                            foreach (var bitDes in RegDes.BitDescriptions)
                            {
                                if (bitDes.Name.ToLower().Contains(cboSearch.Text.ToLower()))
                                {
                                    var cItem = new ComboboxItem
                                    {
                                        Text = bitDes.Name,
                                        Value = i
                                    };
                                    this.cboSearch.Items.Add(cItem);
                                    numFound++;
                                }
                            }
                        }
                    }
                }
                // One hit is put straight into the box and history; any other count, including
                // zero, is shown as text such as 3 items found----> which the next key press
                // clears.
                if (numFound == 1)
                {
                    var cItem = new ComboboxItem();
                    cItem = (ComboboxItem)cboSearch.Items[0];
                    cboSearch.Text = cItem.Text;

                    // If the new item is not found in History, then add it to history
                    if (!comboBoxContains(cboHistory, cItem.ToString()))
                    {
                        cboHistory.Items.Add(cItem);
                    }
                }
                else
                {
                    cboSearch.Text = numFound.ToString() + " items found---->";
                }
            }
        }

        /// <summary>
        /// Out-of-range positions are ignored; setting SelectedNode raises AfterSelect, which
        /// displays the register.
        /// </summary>
        public void SelectRegister(int Index)
        {
            if ((Index >= 0) && (Index < this.treeView1.Nodes.Count))
            {
                lastSelected = treeView1.Nodes[Index];

                var RegDes = (Register)(this.treeView1.Nodes[Index].Tag);
                this.treeView1.SelectedNode = this.treeView1.Nodes[Index];
                treeView1.Refresh();
            }
        }

        private void cboSearch_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboSearch.SelectedItem != null)
            {
                var i = ((ComboboxItem)cboSearch.SelectedItem).Value;
                // Value holds the tree node position recorded by the search.
                this.treeView1.SelectedNode = this.treeView1.Nodes[i];

                // If the new item is not found in History, then add it to history
                if (!comboBoxContains(cboHistory, cboSearch.SelectedItem.ToString()))
                {
                    var cItem = new ComboboxItem();

                    cItem.Text = cboSearch.SelectedItem.ToString();
                    cItem.Value = i;
                    cboHistory.Items.Add(cItem);
                }
            }
        }

        /// <summary>
        /// Tests by substring, not equality, so a target of EN counts as present when the box
        /// already holds ENABLE, and the shorter name is then not added to history.
        /// </summary>
        private bool comboBoxContains(ComboBox cbo, string target)
        {
            foreach (var item in cbo.Items)
            {
                if (item.ToString().Contains(target))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Navigates only; choosing from history never adds to it.
        /// </summary>
        private void cboHistory_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboHistory.SelectedItem != null)
            {
                var i = ((ComboboxItem)cboHistory.SelectedItem).Value;
                this.treeView1.SelectedNode = this.treeView1.Nodes[i];
                // I don't want to add to the history.
            }
        }

        private void btnResendAll_Click_1(object sender, EventArgs e)
        {
            Resend_ALL();
        }

        /// <summary>
        /// Sends the displayed register's whole stored value; the callback gets the field by ref,
        /// and if it changes the value the bits are re-synced and the view redrawn.
        /// </summary>
        private void btnSendRegister_Click(object sender, EventArgs e)
        {
            var reg = RegisterByAddress((uint)lastRegIndex);

            var currentRegValue = reg.Value;

            WriteRegisterCallback(ConvertRegIndex.Convert(reg.RegIndex), ref reg.Value);

            if (currentRegValue != reg.Value)
            {
                RegisterControl.ValueToBits(reg);
                DisplayRegister(lastRegIndex);
            }
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // This button starts hidden in the designer.
            DisplayRegister(lastRegIndex);
        }

        private void cboHistory_SelectedIndexChanged()
        {
        }

        /// <summary>
        /// Records the stored value, has register1 perform the read, then redraws the displayed
        /// register from its stored value.
        /// </summary>
        private void btnReadRegister_Click(object sender, EventArgs e)
        {
            if (lastSelected != null)
            {
                var reg = RegisterByAddress((uint)lastRegIndex);
                CurrentValue = reg.Value;
                register1.ReadFromCurrentRegister();
                DisplayRegister(lastRegIndex);
            }
        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // Go to Register By address...
            if (treeView1.Nodes.Count == 0)
                return;// Do nothing if  no register in tree.

            // TreeNode.ToString returns TreeNode: followed by the node text, so splitting on
            // spaces puts the hex address at position 1; a node labelled 1F CTRL yields 1F.
            if (e.KeyCode == Keys.F5)
            {
                string userSelection = "";
                var firstRegister = treeView1.Nodes[0].ToString().Split(' ')[1];
                var lastRegister = treeView1.Nodes[treeView1.Nodes.Count - 1].ToString().Split(' ')[1];

                int firstFoundRegIndex = 0;
                int lastFoundRegIndex = 0;
                int selectedRegIndex = 0;

                userSelection = InputBox.Show("Enter Hex Register Address (" + firstRegister + " to " + lastRegister + "):", "F5 - Go To Register #", "", this.Parent.Left + this.treeView1.Width, this.Parent.Top + this.Top);

                if (userSelection != "")
                {
                    if (!int.TryParse(userSelection, System.Globalization.NumberStyles.HexNumber, null, out selectedRegIndex) ||
                            (!int.TryParse(firstRegister, System.Globalization.NumberStyles.HexNumber, null, out firstFoundRegIndex)) ||
                            (!int.TryParse(lastRegister, System.Globalization.NumberStyles.HexNumber, null, out lastFoundRegIndex)))
                    {
                    }

                    // The entered address must fall within the first and last node addresses,
                    // compared as hex numbers.
                    if (selectedRegIndex >= firstFoundRegIndex && selectedRegIndex <= lastFoundRegIndex)
                    {
                        for (int idx = 0; idx < this.treeView1.Nodes.Count; idx++)
                        {
                            var thisline = treeView1.Nodes[idx].ToString().Split(' ');
                            if (thisline.GetUpperBound(0) > 0)
                            {
                                var thisRegStr = thisline[1];
                                // Matching is by text, ignoring case, so the entry must carry the
                                // same zero padding as the label: 0f finds 0F but f does not.
                                if (thisRegStr.ToUpper() == userSelection.ToUpper())
                                {
                                    SelectRegister(idx);
                                }
                            }
                        }
                    }
                } // End if valid string entered
            }//End if F5 key pressed
        }
    }
}
