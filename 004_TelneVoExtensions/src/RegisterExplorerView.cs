/*
 * Builds the register explorer page, with a tree of slaves on one side and the register grid of
 * the selected slave on the other, and it only applies in register-explorer mode. A generic
 * context-menu base keeps its own list of items, each with a key stored in the item's Name and a
 * registered click handler. Clicks pass through an optional, cancellable Prompt before the handler
 * runs. Two subclasses carry the grid row or tree node the menu acts on as Target. Static helpers
 * parse a text command (operation, target, optional slave) to ask for confirmation or to run a
 * read, write or reset behind a progress box.
 */
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using TelneVo.Setup;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace TelneVo.Extensions
{
    /// <summary>
    /// The register explorer page: the slave tree beside the register grid of the selected slave.
    /// </summary>
    public class RegisterExplorerView : ExtClient
    {
        private readonly SlaveTreeView m_SlaveTreeView = new SlaveTreeView { Dock = DockStyle.Fill };
        private readonly RegisterGridView m_RegisterGridView = new RegisterGridView { Dock = DockStyle.Fill };

        public override string ButtonName { get { return "Register Explorer"; } }
        public SlaveTreeView SlaveTreeView { get { return m_SlaveTreeView; } }
        public RegisterGridView RegisterGridView { get { return m_RegisterGridView; } }

        public RegisterExplorerView()
        {
            var splitContainer = new SplitContainer { Dock = DockStyle.Fill };
            splitContainer.Panel1.Controls.Add(m_SlaveTreeView);
            splitContainer.Panel2.Controls.Add(m_RegisterGridView);
            Controls.Add(splitContainer);
            // A node's Tag is expected to be either a Slave or a Register; for a register node the
            // grid is pointed at the register's owning slave, so selecting any node shows a whole
            // slave.
            m_SlaveTreeView.AfterSelect += (_sender, _e) =>
                m_RegisterGridView.Slave = _e.Node.Tag as ProgramData.Slave ?? ((ProgramData.Register)_e.Node.Tag).Slave;
        }

        /// <summary>
        /// The explorer is TelneVo's page in REGEXPLORER mode only.
        /// </summary>
        public override bool Prereq(string id)
        {
            // The id argument is ignored; the page is offered exactly when the exec parameters
            // enable register-explorer mode.
            return UserConfigs.ExecParams.RegExplorerMode;
        }

        public override void Initialize()
        {
            // The tree starts empty and only shows slaves once this runs, so selection cannot
            // update the grid before Initialize.
            m_SlaveTreeView.LoadSlaves(AppData.ProgramData.Device.Slaves);
        }

        public abstract class ContextMenu<TKey> : ContextMenuStrip
        {
            /// <summary>
            /// Items registered with AddItem, kept apart from Items, which holds what is displayed;
            /// an item can be registered without being shown.
            /// </summary>
            private List<ToolStripItem> m_ToolStripItems = new List<ToolStripItem>();
            /// <summary>
            /// An item with no entry here is inert: OnItemClick returns without prompting.
            /// </summary>
            private Dictionary<ToolStripItem, EventHandler> m_ClickHandlers = new Dictionary<ToolStripItem, EventHandler>();

            /// <summary>
            /// The object the menu acts on; subclasses expose it with a concrete type, and it is
            /// set to null after a handled click or when the menu closes for any other reason.
            /// </summary>
            protected object Target { get; set; }
            public event EventHandler<CancelEventArgs> Prompt;
            /// <summary>
            /// Counts displayed items only, not registered ones.
            /// </summary>
            public bool Empty { get { return Items.Count <= 0; } }

            protected ContextMenu(IContainer container) : base(container) { }
            protected abstract TKey ParseKey(string str);

            private void OnItemClick(object sender, EventArgs e)
            {
                var item = (ToolStripItem)sender;

                // Items without a handler exit before Prompt is raised, so subscribers are only
                // asked about clicks that would do something.
                if (!m_ClickHandlers.ContainsKey(item)) return;
                if (m_ClickHandlers[item] == null) return;

                // Any subscriber can set Cancel to veto the click; the handler then does not run
                // and Target is left as it was.
                if (Prompt != null)
                {
                    var cancelArgs = new CancelEventArgs(false);
                    Prompt(item, cancelArgs);
                    if (cancelArgs.Cancel) return;
                }

                // Target is set to null only after the handler returns, so the handler can still
                // read the row or node the menu was opened for.
                m_ClickHandlers[item](item, EventArgs.Empty);
                Target = null;
            }
            protected override void OnOpening(CancelEventArgs e)
            {
                base.OnOpening(e);

                // Walks every registered item, including nested drop-down children, and attaches
                // OnItemClick on each opening, so handlers registered or replaced since the last
                // opening take effect.
                foreach (var item in BelongedToolStripItems())
                {
                    item.ClearClickEventHandlers();
                    item.Click += OnItemClick;
                }
            }
            protected override void OnClosed(ToolStripDropDownClosedEventArgs e)
            {
                base.OnClosed(e);
                // A close caused by an item click keeps Target, because the click's handler may
                // still need it; OnItemClick clears it afterwards.
                if (e.CloseReason != ToolStripDropDownCloseReason.ItemClicked) Target = null;
            }
            protected IEnumerable<ToolStripItem> BelongedToolStripItems()
            {
                // Breadth-first walk: top-level registered items first, then the children of each
                // drop-down item as it is reached, with each parent yielded before its children.
                var itemQ = new Queue<ToolStripItem>();
                m_ToolStripItems.ForEach(itemQ.Enqueue);

                while (itemQ.Count > 0)
                {
                    var item = itemQ.Dequeue();
                    yield return item;
                    if (item is ToolStripDropDownItem)
                    {
                        ((ToolStripDropDownItem)item).DropDownItems.Cast<ToolStripItem>().ForEach(itemQ.Enqueue);
                    }
                    if (itemQ.Count <= 0) yield break;
                }
            }

            //
            //public API
            //

            public TKey GetItemKey(ToolStripItem item)
            {
                // The key lives in the item's Name. A value that formats as a comma-separated list
                // of names, as a [Flags] enum combination does, is rebuilt by ParseKey in the
                // subclasses.
                return ParseKey(item.Name);
            }
            public void SetItemKey(ToolStripItem item, TKey key)
            {
                item.Name = key.ToString();
            }
            public void AddItem(ToolStripItem item, TKey key, EventHandler clickHandler)
            {
                // Re-adding an item already registered does not duplicate it but replaces its key
                // and handler.
                if (!m_ToolStripItems.Contains(item)) m_ToolStripItems.Add(item);
                SetItemKey(item, key);
                SetItemClickHandler(item, clickHandler);
            }
            public void AddItem(ToolStripItem item, EventHandler clickHandler)
            {
                // Items added without a key get default(TKey), so several of them share one key.
                AddItem(item, default(TKey), clickHandler);
            }
            public void RemoveItem(ToolStripItem item)
            {
                m_ToolStripItems.Remove(item);
            }
            public bool ContainsItem(ToolStripItem item)
            {
                return m_ToolStripItems.Contains(item);
            }
            public void SeparateItem()
            {
                // Skipped on an empty menu, so a menu never starts with a separator.
                if (!Empty) Items.Add(new ToolStripSeparator());
            }
            public void IncludeItem(ToolStripItem item)
            {
                Items.Add(item);
            }
            public void ExcludeAllItems()
            {
                Items.Clear();
            }
            public ToolStripItem FindItem(TKey key)
            {
                // SingleOrDefault throws if two registered items parse to the same key; keys must
                // be unique among all registered items, nested ones included.
                return BelongedToolStripItems().SingleOrDefault(_item => GetItemKey(_item).Equals(key));
            }
            public void SetItemClickHandler(ToolStripItem item, EventHandler clickHandler)
            {
                // Passing null unregisters the handler, making the item inert rather than storing
                // a null.
                if (clickHandler == null)
                {
                    m_ClickHandlers.Remove(item);
                    return;
                }
                m_ClickHandlers[item] = clickHandler;
            }
            public void SetItemClickHandler(TKey key, EventHandler clickHandler)
            {
                var item = FindItem(key);
                // Unknown keys are ignored silently.
                if (item == null) return;

                SetItemClickHandler(item, clickHandler);
            }
            public void PerformClick(ToolStripItem item)
            {
                // OnItemClick itself does not check Owner. Setting it here makes an item that is
                // not shown in any menu behave as if it belonged to it.
                if (item.Owner == null) item.Owner = this;
                OnItemClick(item, EventArgs.Empty);
            }
            public void PerformClick(TKey key)
            {
                var item = FindItem(key);
                // Unknown keys are ignored silently, as in SetItemClickHandler.
                if (item == null) return;

                PerformClick(item);
            }
        }

        public class RegisterGridViewContextMenu : ContextMenu<RegisterGridView.ContextMenuKey>
        {
            private const TelneVoFontType FONTTYPE = TelneVoFontType.RegisterGridViewContextMenu;

            /// <summary>
            /// The setter discards any value and the property is hidden from the designer, so the
            /// font chosen in the constructor cannot be replaced through Font.
            /// </summary>
            [Browsable(false)]
            [ReadOnly(true)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public override Font Font { get { return base.Font; } set { } }
            /// <summary>
            /// Set this before showing the menu; click handlers read the row from it.
            /// </summary>
            [Browsable(false)]
            public DataGridViewRow DataGridViewRow { get { return (DataGridViewRow)Target; } set { Target = value; } }
            public RegisterGridView RegisterGridView { get; set; }

            public RegisterGridViewContextMenu(IContainer container) : base(container)
            {
                // Writes through base.Font because the overridden setter ignores assignments.
                base.Font = FontManager.InheritFont(FONTTYPE, 1f, FontStyle.Regular);
            }

            protected override RegisterGridView.ContextMenuKey ParseKey(string str)
            {
                var result = RegisterGridView.ContextMenuKey.None;
                // Each comma-separated part that parses as a member name is OR-ed in; parts that
                // fail to parse are skipped, so unrecognised text yields None rather than an
                // exception.
                foreach (var key_str in str.SplitByComma(false))
                {
                    RegisterGridView.ContextMenuKey key;
                    if (Enum.TryParse(key_str, out key)) result |= key;
                }
                return result;
            }
        }

        public class SlaveTreeViewContextMenu : ContextMenu<SlaveTreeView.ContextMenuKey>
        {
            /// <summary>
            /// Uses the same font type as the grid menu, so both menus share one font setting.
            /// </summary>
            private const TelneVoFontType FONTTYPE = TelneVoFontType.RegisterGridViewContextMenu;

            [Browsable(false)]
            [ReadOnly(true)]
            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            public override Font Font { get { return base.Font; } set { } }
            /// <summary>
            /// Set this before showing the menu; click handlers read the node from it.
            /// </summary>
            [Browsable(false)]
            public TreeNode TreeNode { get { return (TreeNode)Target; } set { Target = value; } }
            public SlaveTreeView SlaveTreeView { get; set; }

            public SlaveTreeViewContextMenu(IContainer container) : base(container)
            {
                base.Font = FontManager.InheritFont(FONTTYPE, 1f, FontStyle.Regular);
            }

            protected override SlaveTreeView.ContextMenuKey ParseKey(string str)
            {
                var result = SlaveTreeView.ContextMenuKey.None;
                foreach (var key_str in str.SplitByComma(false))
                {
                    SlaveTreeView.ContextMenuKey key;
                    if (Enum.TryParse(key_str, out key)) result |= key;
                }
                return result;
            }
        }

        /// <summary>
        /// Example: "write coils in Slave 1" gives op "write", target "coils", where "Slave 1";
        /// "read coils Slave1" gives where "Slave1"; "read coils in" gives where "in", because "in"
        /// must be followed by whitespace to be dropped; "read" alone fails to match.
        /// </summary>
        private static void ParseCommand(string command, out string op, out string target, out string where)
        {
            /* space separated command string like "read(write, reset) [target(s)]  [in where]"
             * l_str     = OP_str  TARGET_str          WHERE_str    */

            var match = Regex.Match(command, String.Join(@"\s+",
                @"^(?<OP>\S+)",                // required, op: read, write, reset
                @"(?<TARGET>\S+)"              // required, target: name of reg/bit
                ) + @"(\s+(in\s+)?(?<WHERE>.+))?$", // maybe, where: slave name
                RegexOptions.IgnoreCase);

            // A command without both an op and a target is rejected by throwing here.
            if (!match.Success) throw Exceptions.New<ArgumentException>();

            op = match.Groups["OP"].Value;
            target = match.Groups["TARGET"].Value;
            where = match.Groups["WHERE"].Success ? match.Groups["WHERE"].Value : String.Empty;
        }
        public static bool PromptToIO(Form form, params string[] commands)
        {
            string op, target, where;
            // The commands are joined with spaces before parsing, so a caller may pass the command
            // whole or in pieces.
            ParseCommand(String.Join(" ", commands), out op, out target, out where);

            string caption, message;
            // The op is matched case-insensitively; an unknown op throws before any dialog is
            // shown.
            switch (op.ToLowerInvariant())
            {
                case "read": message = "will be new and read."; break;
                case "write": message = "will be written with current values."; break;
                case "reset": message = "will be reset to default."; break;
                default: throw Exceptions.New<InvalidOperationException>();
            }

            target = target.FirstCharToUpper();
            caption = MyString.New(op.FirstCharToUpper(), " ", target);
            // The where part is empty when the command named no slave, and the message then leaves
            // out the " in ..." clause.
            message = where.IsNotMeaningful()
                ? MyString.New(target, " ", message)
                : MyString.New(target, " in ", where, " ", message);

            // Returns whatever the yes/no box returns; this method only asks and performs no I/O.
            return YesNoMsgBox.Show(form, message.Append("\r\nAre you sure you want to continue?"), caption, null);
        }
        public static void PerformIO(Form form, IRegisterOrBit[] targets, params string[] commands)
        {
            string op, target, where;
            // Parsed exactly as in PromptToIO. The target and where text only label the dialog;
            // which registers or bits are processed comes solely from the targets array.
            ParseCommand(commands.JoinWithSpace<string>(), out op, out target, out where);

            string caption = MyString.New(op.FirstCharToUpper(), " ", target.FirstCharToUpper());
            string substance = where.IsNotMeaningful() ? target : target + " in " + where;
            IOProgressBox progBox;
            // Each op gets its own progress-box type, all cancellable; an unknown op throws here,
            // before any target is touched.
            switch (op.ToLowerInvariant())
            {
                case "read":
                    progBox = new ReadProgressBox(form);
                    progBox.Caption = caption;
                    progBox.Message = MyString.New("Reading ", substance);
                    progBox.Cancellable = true;
                    break;
                case "write":
                    progBox = new WriteProgressBox(form);
                    progBox.Caption = caption;
                    progBox.Message = MyString.New("Writing ", substance);
                    progBox.Cancellable = true;
                    break;
                case "reset":
                    progBox = new ResetProgressBox(form);
                    progBox.Caption = caption;
                    progBox.Message = MyString.New("Resetting ", substance);
                    progBox.Cancellable = true;
                    break;
                default:
                    throw Exceptions.New<InvalidOperationException>();
            }
            // Start runs inside this using block, so whatever GetOneTimeFlag returns is disposed
            // whether Start returns or throws.
            using (targets.ValueChangedEventTap().GetOneTimeFlag())
            {
                targets.SetValueOvr(false);
                // Failures during the I/O are shown in an error box under the same caption and do
                // not reach the caller; errors from parsing the command do.
                try { progBox.Start(targets); } catch (Exception ex)
                {
                    ErrMsgBox.Show(form, ex, caption);
                }
            }
        }
    }
}
