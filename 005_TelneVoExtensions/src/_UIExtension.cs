/*
 * Arranges UI box controls into tabs, rows and columns keyed by strings taken from each box's Tab
 * and Cell properties, then builds WinForms table panels from that structure. AddUIBox resolves a
 * tab through getTab, picks or creates a row from the row part of the Cell index, and adds the box
 * as a column. Tabs, rows and cells sit in case-insensitive sorted dictionaries, so display order
 * follows key order rather than insertion order. The bit-box classes parse unnamed data items into
 * ordered bit groups with optional visibility and enable expressions, then build one bit control
 * per bit tuple in a single-column panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Data;
using TelneVo.Setup;
using X = TelneVo.Resources.MultiLanguageText;
using TableLayoutPanel = TelneVo.Library.GUI.TableLayoutPanel;

namespace TelneVo.Extensions
{
    public class UIBoxLayout<TTab, TRow, TUIBox>
        where TTab : UIBoxLayout<TTab, TRow, TUIBox>.Tab, new()
        where TRow : UIBoxLayout<TTab, TRow, TUIBox>.Row, new()
        where TUIBox : Control
    {
        /// <summary>
        /// 新しいラベルを追加する際のインデックスに使用するキーワードを取得します。
        /// </summary>
        private const string NewIndexKeyWord = "+";
        /// <summary>
        /// タブが指定されて行が指定されていない場合に使用する単列のインデックスを取得します。
        /// </summary>
        private const string SingleColumnIndex = "!";

        /// <summary>
        /// タブ コレクションを取得します。
        /// </summary>
        public IEnumerable<TTab> Tabs { get { return m_Tabs.Values; } }

        /// <summary>
        /// Keys are tab indices compared case-insensitively and kept sorted, so Last() below
        /// returns the tab with the greatest key, which need not be the most recently added one.
        /// </summary>
        SortedDictionary<string, TTab> m_Tabs = new SortedDictionary<string, TTab>(StringComparer.InvariantCultureIgnoreCase);

        #region Methods

        /// <summary>
        /// UIBox をレイアウトに追加します。
        /// </summary>
        public void AddUIBox(UIBoxProperty uiBoxProp, TUIBox uiBox)
        {
            // The tab is resolved first because getTab may create it or overwrite its name and
            // attributes before a row is chosen inside it.
            var tab = getTab(uiBoxProp);
            // The Cell value splits into a row part and a column part, e.g. "2/a" gives row "2"
            // and column "a".
            var index = splitIndexProperty(uiBoxProp.Cell);
            TRow row;
            // An empty row part reuses the last row in key order, or creates one when the tab has
            // none; "+" always creates a fresh auto-indexed row; an unknown key creates a row
            // under that key.
            if(index[0].IsNotMeaningful()) row = tab.Rows.NullOrEmpty() ? newRow(tab) : (TRow)tab.Rows.Last();
            else if(index[0] == NewIndexKeyWord) row = newRow(tab);
            else if(!tab.ContainsRow(index[0])) row = newRow(tab, index[0]);
            else row = (TRow)tab[index[0]];

            // A box with no column part is stored under "!", which getPreferredColumnCount later
            // recognises so a lone box can span the whole row; duplicate keys are made unique
            // inside AddColumn.
            row.AddColumn(index[1].IsMeaningful() ? index[1] : SingleColumnIndex, uiBox);
        }

        /// <summary>
        /// すべてのリソースを表す文字列を返します。
        /// </summary>
        public override string ToString()
        {
            return m_Tabs.Values.JoinWithComma();
        }
        #endregion

        #region utility
        /// <summary>
        /// Always returns two elements, the parts before and after the first '/': null or empty
        /// gives ["",""], "A" gives ["A",""] unchanged, "/x" gives ["","x"], and "A / x" gives the
        /// trimmed pair ["A","x"].
        /// </summary>
        string[] splitIndexProperty(string value)
        {
            if(value.IsNotMeaningful()) return new string[] { "", "" };

            var vCIndex = value.IndexOf('/');
            if(vCIndex < 0 || vCIndex >= value.Length) return new string[] { value, "" };
            if(vCIndex == 0) return new string[] { "", value.Substring(1) };
            return new string[] { value.Substring(0, vCIndex).Trim(), value.Substring(vCIndex + 1).Trim() };
        }
        /// <summary>
        /// Builds a key from "+" followed by the current entry count formatted by HexString, so
        /// each automatic key differs from the earlier automatic keys in the same collection.
        /// </summary>
        string autoIndex<T>(IEnumerable<T> target)
        {
            return NewIndexKeyWord + target.Count().HexString();
        }
        TRow newRow(TTab tab, string index = null)
        {
            var _row = new TRow();
            // AddRow uses Dictionary.Add, so an index that already exists in the tab throws
            // instead of replacing the row.
            tab.AddRow(index.IsMeaningful() ? index : autoIndex(tab.Rows), _row);
            return _row;
        }
        TTab newTab(string index = null)
        {
            var _tab = new TTab();
            // As with rows, adding a tab under an existing key throws, which is why getTab checks
            // ContainsKey before calling this with a given index.
            m_Tabs.Add(index.IsMeaningful() ? index : autoIndex(m_Tabs), _tab);
            return _tab;
        }
        TTab getTab(UIBoxProperty uiBoxProp)
        {
            TTab tab;
            var index = splitIndexProperty(uiBoxProp.Tab);
            // Same selection rules as rows: an empty tab part reuses the greatest-keyed tab, "+"
            // forces a new one, an unknown key creates it.
            if(index[0].IsNotMeaningful()) tab = m_Tabs.NullOrEmpty() ? newTab() : m_Tabs.Last().Value;
            else if(index[0] == NewIndexKeyWord) tab = newTab();
            else if(!m_Tabs.ContainsKey(index[0])) tab = newTab(index[0]);
            else tab = m_Tabs[index[0]];

            // Attributes supplied on a later box replace those of the tab, and only a debug line
            // records that earlier values existed.
            if(uiBoxProp.TabAttrs.NotEmpty()) {
                if(tab.Attrs.NotEmpty()) AppData.DataLoadLog.DebugLine("Tab \"{0}\" attributes have been overwritten.", tab.Name);
                tab.Attrs.SetValues(uiBoxProp.TabAttrs);
            }
            // The part after '/' in the Tab property names the tab, e.g. "1/General" selects key
            // "1" and sets Name to "General", replacing any earlier name.
            if(index[1].IsMeaningful()) {
                if(tab.Name.IsMeaningful()) AppData.DataLoadLog.DebugLine("Tab \"{0}\" name has been overwritten to \"{1}\".", tab.Name, index[1]);
                tab.Name = index[1];
            }
            return tab;
        }
        #endregion

        #region layout structure
        /// <summary>
        /// レイアウトの行を表現するクラスです。
        /// </summary>
        public class Row
        {
            /// <summary>
            /// コントロール コレクションを取得します。
            /// </summary>
            public IEnumerable<TUIBox> UIBoxes { get { return m_Cells.Values; } }

            /// <summary>
            /// Cell keys decide column order; a key of "!" or "!@..." marks a box given without a
            /// column index.
            /// </summary>
            SortedDictionary<string, TUIBox> m_Cells = new SortedDictionary<string, TUIBox>(StringComparer.InvariantCultureIgnoreCase);

            #region Methods
            /// <summary>
            /// 指定したキーを持つ列が含まれているかどうかを調べます。
            /// </summary>
            public bool ContainsColumn(string key)
            {
                return m_Cells.ContainsKey(key);
            }
            /// <summary>
            /// 列を追加します。
            /// </summary>
            public void AddColumn(string key, TUIBox value)
            {
                // A duplicate key gets '@' and the current tick count appended, retried until
                // unique, e.g. a second "!" becomes "!@" plus ticks; the original box stays under
                // the plain key.
                var _key = key;
                while(m_Cells.ContainsKey(_key)) _key = key + '@' + DateTime.Now.Ticks;
                m_Cells.Add(_key, value);
            }

            /// <summary>
            /// この行を表示する System.Windows.Forms.Panel オブジェクトを作成します。
            /// </summary>
            public Panel CreateRowPanel(int columnAlign)
            {
                // The column count can exceed the number of cells, leaving trailing columns empty.
                var _columnCount = getPreferredColumnCount(columnAlign);
                var _rowPanel = new TableLayoutPanel();
                _rowPanel.SuspendLayout();
                _rowPanel.Margin = Padding.Empty;
                _rowPanel.Padding = Padding.Empty;
                _rowPanel.ColumnCount = _columnCount;

                for(var _index = 0; _index < _columnCount; _index++) {
                    // Every column gets an equal share of the width, e.g. three columns give 33.3
                    // percent each, whether or not a box fills it.
                    _rowPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / _columnCount));
                    if(_index < m_Cells.Count) {
                        // ElementAt walks the sorted dictionary, so the n-th column holds the box
                        // with the n-th key in case-insensitive order.
                        var _uiBox = m_Cells.ElementAt(_index).Value;
                        _uiBox.AutoSize = true;
                        _uiBox.Dock = DockStyle.Fill;
                        _rowPanel.Controls.Add(_uiBox, _index, 0);
                    }
                }
                _rowPanel.RowCount = 1;
                _rowPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
                _rowPanel.ResumeLayout(false);
                _rowPanel.PerformLayout();
                return _rowPanel;
            }
            /// <summary>
            /// この行を表すオブジェクトを表す文字列を返します。
            /// </summary>
            public override string ToString()
            {
                return m_Cells.Values.JoinWithComma();
            }
            #endregion

            #region Utility
            /// <summary>
            /// Below an alignment of 2 the row uses exactly as many columns as it has cells.
            /// </summary>
            int getPreferredColumnCount(int columnAlign)
            {
                if(columnAlign < 2) return m_Cells.Count;
                if(m_Cells.Count == 1) {
                    var _key = m_Cells.First().Key;
                    // A single box added without a column index takes the full row width instead
                    // of being aligned to the tab's column count.
                    if(_key == SingleColumnIndex || _key.StartsWith(SingleColumnIndex + "@")) return 1;
                }
                // Otherwise the cell count is passed to Align with the tab's alignment, so rows in
                // one tab can share a column grid.
                return m_Cells.Count.Align(columnAlign);
            }
            #endregion
        }
        /// <summary>
        /// UIBox を含むレイアウトのタブ項目を表すパネルです。
        /// </summary>
        internal class TabPanel : TableLayoutPanel
        {
            /// <summary>
            /// タブを取得します。
            /// </summary>
            internal TTab Tab { get; private set; }

            /// <summary>
            /// TabPanel クラスのインスタンスを初期化します。
            /// </summary>
            internal TabPanel(TTab tab)
                : base()
            {
                // The panel starts with one full-width column and no rows; CreateTabPanel adds one
                // auto-sized row per layout row.
                Tab = tab;
                SuspendLayout();
                //==========Initialize properties
                Margin = Padding.Empty;
                Padding = Padding.Empty;

                ColumnCount = 1;
                ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
                RowCount = 0;

                AutoSize = false;
                Dock = DockStyle.None;
                ResumeLayout(false);
                PerformLayout();
            }
        }
        /// <summary>
        /// UIBox を含むレイアウトのタブ項目を表現するクラスです。
        /// </summary>
        public class Tab : INameable, IHideable, IAttributable
        {
            /// <summary>
            /// このタブの属性コレクションを取得します。
            /// </summary>
            public AttrCollection Attrs { get { return m_Attrs; } }
            /// <summary>
            /// 名前を取得します。
            /// </summary>
            public string Name { get { return Attrs["NAME"]; } internal set { Attrs.SetValue("NAME", value); } }
            /// <summary>
            /// 見えない属性かどうかを取得します。
            /// </summary>
            public bool Secret { get { return Attrs["INVISIBLE"].StringToBool(); } }
            /// <summary>
            /// 自動読込ボタンを非表示にするかを取得します。
            /// </summary>
            public bool HideAutoReadUI { get { return Attrs["HIDE_AUTOREAD_UI"].StringToBool(); } }
            /// <summary>
            /// 列の並びを取得します。
            /// </summary>
            public int ColumnAlign
            {
                // A tab without COLUMNALIGN uses 2; a given value is converted and raised to at
                // least 1, e.g. "0" becomes 1, which makes each row use its own cell count.
                get
                {
                    if(!Attrs.ContainsKey("COLUMNALIGN")) return 2;
                    return Attrs["COLUMNALIGN"].ConvertSigned().LimitMin(1);
                }
            }
            /// <summary>
            /// 行コレクションを取得します。
            /// </summary>
            public IEnumerable<TRow> Rows { get { return m_Rows.Values; } }
            /// <summary>
            /// 指定したキーを持つ値を取得します。
            /// </summary>
            public TRow this[string key] { get { return m_Rows[key]; } }

            /// <summary>
            /// Holds every tab attribute, including NAME; Name, Secret, HideAutoReadUI and
            /// ColumnAlign all read from this one collection.
            /// </summary>
            AttrCollection m_Attrs = new AttrCollection("ATTR");
            SortedDictionary<string, TRow> m_Rows = new SortedDictionary<string, TRow>(StringComparer.InvariantCultureIgnoreCase);

            /// <summary>
            /// Tab クラスのインスタンスを初期化します。
            /// </summary>
            public Tab(IEnumerable<KeyValuePair<string, string>> attrs)
            {
                // A null or empty attribute set leaves the collection empty, which is the state
                // the new() constraint produces when AddUIBox creates tabs.
                if(attrs.NotEmpty()) Attrs.SetValues(attrs);
            }

            #region Methods
            /// <summary>
            /// 指定したキーを持つ行が含まれているかどうかを調べます。
            /// </summary>
            public bool ContainsRow(string key)
            {
                return m_Rows.ContainsKey(key);
            }
            /// <summary>
            /// 行を追加します。
            /// </summary>
            public void AddRow(string key, TRow value)
            {
                // Throws on a duplicate key; callers check ContainsRow or use an automatic key
                // first.
                m_Rows.Add(key, value);
            }

            /// <summary>
            /// このタブに含まれるUIBoxレイアウトを示すパネルを作成します。
            /// </summary>
            internal TabPanel CreateTabPanel()
            {
                // The cast relies on TTab deriving from Tab, which the class's type constraint
                // guarantees.
                var _tabPanel = new TabPanel((TTab)this);
                _tabPanel.SuspendLayout();
                //==========Registering each of rows
                for(var _rowIndex = 0; _rowIndex < m_Rows.Count; _rowIndex++) {
                    // The post-increment yields the old RowCount as the target row index while
                    // growing the panel by one row.
                    var _displayRowIndex = _tabPanel.RowCount++;
                    _tabPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                    // Rows are rendered in sorted key order, each laid out against this tab's
                    // ColumnAlign.
                    var _rowPanel = m_Rows.ElementAt(_rowIndex).Value.CreateRowPanel(ColumnAlign);
                    _rowPanel.AutoSize = true;
                    _rowPanel.Dock = DockStyle.Fill;
                    _tabPanel.Controls.Add(_rowPanel, 0, _displayRowIndex);
                }
                _tabPanel.ResumeLayout(false);
                _tabPanel.PerformLayout();
                return _tabPanel;
            }
            /// <summary>
            /// このタブを表すオブジェクトを表す文字列を返します。
            /// </summary>
            public override string ToString()
            {
                return Name + "{" + m_Rows.Count + "}";
            }
            #endregion
        }
        #endregion
    }

    /// <summary>
    /// Passes null for the read, write and reset support arguments and for nothing else, so only
    /// the property and items reach the base.
    /// </summary>
    public class ControlBitBox : GeneralTypeBitBox
    {
        public ControlBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems)
            : base(null, null, null, property, extUIDataItems)
        {
        }
    }

    public class ControlRegBox : GeneralTypeRegBox
    {
        public ControlRegBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems)
            : base(null, null, null, property, extUIDataItems)
        {
        }
    }

    /// <summary>
    /// Passes false for read, write and reset support; Initialize ignores the data items and hides
    /// the box, and UpdateBitsPanel does nothing.
    /// </summary>
    public class EmptyBitBox : BitBox
    {
        public EmptyBitBox(UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems)
            : base(false, false, false, property, extUIDataItems)
        {
        }
        protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
        {
            Visible = false;
        }
        /// <summary>
        /// ビットパネルを更新します。
        /// </summary>
        protected override void UpdateBitsPanel()
        {
        }
    }

    public class GeneralTypeBitBox : BitBox
    {
        /// <summary>
        /// Stays null until InstallBitsPanel runs, and remains null when the box has no bits.
        /// </summary>
        BitControlIBitContained[] m_BitControls;

        protected GeneralTypeBitBox(bool? supportsRead, bool? supportsWrite, bool? supportsReset, UIBoxProperty property, IEnumerable<ExtUIDataItem> extUIDataItems)
            : base(supportsRead, supportsWrite, supportsReset, property, extUIDataItems)
        {
        }

        /// <summary>
        /// UIBox を初期化します。
        /// </summary>
        protected override void Initialize(IEnumerable<ExtUIDataItem> extUIDataItems)
        {
            // Errors are gathered per item so one bad definition does not stop the others, then
            // raised together after the loop.
            var _exceptions = new List<Exception>();
            /* BITリスト
             * [0] BIT / addr:B          ... OK BIT        addr:B         条件「B <> -1」
             * [1] BITS / addr:B₀-Bᵈ    ... OK BITS       B₀+d ... B₀     条件「B₀ <> -1」
             * [2] BITS / addr:B₀+Bᵈ    ... OK BITS       B₀     ... B₀-d 条件「B₀ <> -1」
             * [3] VISIBLEIF            ... OK VALUE      visibility condition of previous tag
             * [4] ENABLEIF             ... OK VALUE      enable condition of previous tag
             * [?] WRITELSBFIRST        ... OK VALUE      when writing bits, write data into low-order bit*/
            foreach(var _item in extUIDataItems.NoNamed()) {
                try {
                    var _items = _item.Children;
                    // The first child holds the bit specification in one of the formats listed
                    // above; an item with no bits is rejected with a FormatException.
                    var _bitsItem = _items.ElementAt(0);
                    var _bits = _bitsItem.ValueToBitGroup();
                    if(_bits.NullOrEmpty()) throw Exceptions.New<FormatException>("\"{0}\" bit is not found.", _bitsItem.Value);
                    // The display name comes from the one unnamed child after the bit
                    // specification; more than one makes SingleOrDefault throw, which is caught
                    // and collected.
                    var _nameItem = _items.Skip(1).NoNamed().SingleOrDefault();
                    var _name = _nameItem == null ? null : _nameItem.Value;
                    var _valdes = _items.CreateValueDescriptors();

                    // Bits are connected in MSB-first order, so the reversal flags below are
                    // relative to that order.
                    var _connectedBits = ConnectOrderedBits(_bits, OrderedBitTuple.Order.MSBFirst, _name, _valdes);
                    //+++++Read, Write settings
                    var _writeInLSBFirstItem = _items.Named("WRITELSBFIRST").SingleOrDefault();
                    // WRITELSBFIRST reverses both writing and resetting together, while reading is
                    // always left in MSB-first order.
                    _connectedBits.ReverseWriting = _writeInLSBFirstItem != null && _writeInLSBFirstItem.Value.StringToBool();
                    _connectedBits.ReverseResetting = _connectedBits.ReverseWriting;
                    _connectedBits.ReverseReading = false;
                    //+++++VisibleIf
                    var _visibleIfItem = _items.Named("VISIBLEIF").SingleOrDefault();
                    if(_visibleIfItem != null && _visibleIfItem.Value.IsMeaningful()) {
                        // Surrounding double quotes are removed and global environment values
                        // substituted before the expression is stored against the connected bits
                        // for createBitControl.
                        var _visibleIfExpr = _visibleIfItem.Value.TrimDoubleQutoes();
                        InlineFunction.SubstituteGEnvs(ref _visibleIfExpr);
                        VisibleIfDictionary.Add(_connectedBits, _visibleIfExpr);
                    }
                    //+++++EnabledIf
                    var _enabledIfItem = _items.Named("ENABLEIF").SingleOrDefault();
                    if(_enabledIfItem != null && _enabledIfItem.Value.IsMeaningful()) {
                        var _enabledIfExpr = _enabledIfItem.Value.TrimDoubleQutoes();
                        InlineFunction.SubstituteGEnvs(ref _enabledIfExpr);
                        EnableIfDictionary.Add(_connectedBits, _enabledIfExpr);
                    }
                }
                catch(Exception _ex) { _exceptions.Add(_ex); }
            }
            // The panel is built only when every item parsed, since any collected error is thrown
            // here first.
            _exceptions.ThrowIfNotEmpty();

            InstallBitsPanel();
        }

        /// <summary>
        /// ビットパネルを更新します。
        /// </summary>
        protected override void UpdateBitsPanel()
        {
            // Each control is told that its bit value changed; the controls read the new value
            // themselves.
            foreach(var _control in m_BitControls) _control.NotifyBitValueChanged();
        }
        protected override void HandleButtonLockChanged()
        {
            base.HandleButtonLockChanged();
        }

        protected override void HandleBusyOrButtonLockChanged()
        {
            base.HandleBusyOrButtonLockChanged();
            // The busy state is pushed down to every bit control after the base handles the
            // change.
            m_BitControls.SetBusy(Busy);
        }
        /// <summary>
        /// インスタンスをレイアウトしなおします。 
        /// </summary>
        protected void InstallBitsPanel()
        {
            // With no bits, no controls or panel are created.
            if(BitCount <= 0) return;

            //==========Create and layout tag controls
            m_BitControls = BitTuples.Select(_bitTuple => createBitControl(_bitTuple)).ToArray();
            m_BitControls.AddPropertyChangedEventListener(onBitControlPropertyChanged);
            // The lock is computed once here; afterwards onBitControlPropertyChanged keeps it
            // current.
            updateButtonLockStatus();

            //==========Layout actual data area

            var _layout = new TableLayoutPanel();
            _layout.SuspendLayout();
            _layout.ColumnCount = 1;

            _layout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            foreach(var _control in m_BitControls) {
                _control.SuspendLayout();
                _control.Margin = new Padding(0);
                _control.AutoSize = true;
                _control.Dock = DockStyle.Fill;

                _layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
                // Each control goes into a new auto-sized row, with the post-increment supplying
                // its row index.
                _layout.Controls.Add(_control, 0, _layout.RowCount++);
                _control.ResumeLayout(false);
                _control.PerformLayout();

            }
            // Name columns are distributed only after every control is in the layout.
            m_BitControls.DistributeNameColumns();
            // A final percent-sized filler row takes the spare height, keeping the auto-sized bit
            // rows packed at the top.
            _layout.RowCount++;
            _layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100));
            InstallBitsPanel(_layout);
            _layout.ResumeLayout(false);
            _layout.PerformLayout();
        }
        BitControlIBitContained createBitControl(BitTuple bitTuple)
        {
            // A control is read-only when either the whole box or its own bit tuple is read-only.
            var _bitControl = BitControlIBitContained.Create(bitTuple, this.ReadOnly() || bitTuple.ReadOnly());
            _bitControl.IndexVisible = false;
            _bitControl.NameVisible = true;
            _bitControl.Name = bitTuple.DisplayName;
            _bitControl.VisibleIfExpr = VisibleIfDictionary.ContainsKey(bitTuple) ? VisibleIfDictionary[bitTuple] : null;
            // Tuples without a condition get a null expression; the control's handler is
            // subscribed to value changes of whatever SelectIfBits yields for it.
            _bitControl.VisibleIfExpr.SelectIfBits(null).AddValueChangedListener(_bitControl.OnVisibleIfRegisterValueChanged);
            _bitControl.EnableIfExpr = EnableIfDictionary.ContainsKey(bitTuple) ? EnableIfDictionary[bitTuple] : null;
            _bitControl.EnableIfExpr.SelectIfBits(null).AddValueChangedListener(_bitControl.OnEnableIfRegisterValueChanged);
            return _bitControl;
        }
        void updateButtonLockStatus()
        {
            // Only boxes that support read, write or reset are affected; buttons lock when no
            // control is both visible and enabled by its conditions.
            if(Readable || Writeable || Resetable) ButtonLock = m_BitControls.Where(_bitControl => _bitControl.VisibleByIf && _bitControl.EnabledByIf).NullOrEmpty();
        }

        void onBitControlPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var _bitControl = (BitControlIBitContained)sender;
            var _propNames = e.PropertyNames();
            // Only changes to VisibleByIf or EnabledByIf recompute the lock; other property
            // changes are ignored.
            if(_bitControl.CheckPropertyChanged(_propNames, () => _bitControl.VisibleByIf) ||
                _bitControl.CheckPropertyChanged(_propNames, () => _bitControl.EnabledByIf)) updateButtonLockStatus();
        }
    }
}
