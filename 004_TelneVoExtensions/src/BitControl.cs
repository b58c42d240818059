/*
 * Lays out one editor row as a three-column table: an index label, a name label, and a value
 * control supplied by the subclass. It keeps the row's look in step with observable properties
 * held in an ObservableContainer. Every change reaches onPropertiesChanged, which first calls
 * HandlePropertyChanged with the changed names to recolour the name, size or hide columns and
 * apply the if-expression results, then raises PropertyChanged. Two taps let callers batch work:
 * one suspends layout, the other holds change events until released. If-expressions are
 * re-evaluated when set and when an outside source calls the matching On...RegisterValueChanged
 * handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions
{
    /// <summary>
    /// One row of a bit editor: an index column, a name column and the value control that a
    /// subclass creates. Its properties are observable: a change calls HandlePropertyChanged and
    /// raises PropertyChanged with the changed names joined by commas.
    /// </summary>
    [ToolboxItem(false)]
    public abstract class BitControl : ExtUserControlBase, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing store for every observable property; the accessors pass a lambda naming the
        /// property they read or write.
        /// </summary>
        private readonly ObservableContainer m_Properties;
        private readonly Tap m_UpdateTap;
        private readonly TelneVo.Library.GUI.TableLayoutPanel m_RootPanel = new TelneVo.Library.GUI.TableLayoutPanel();
        private readonly Label m_IndexLabel = new Label();
        private readonly Label m_NameLabel = new Label();
        private readonly ToolTip m_ToolTip = new ToolTip();
        private readonly Control m_CustomBitControl;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Also the text of the name column, whose width starts at the width of the text.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set
            {
                base.Name = value;
                m_NameLabel.Text = value;
                // The width is the measured text plus the label's horizontal padding; for example,
                // text 52 pixels wide with 3 pixels each side gives 58. NameWidth is observable,
                // so the column resizes through HandlePropertyChanged.
                NameWidth = TextRenderer.MeasureText(value ?? "", m_NameLabel.Font).Width + m_NameLabel.Padding.Horizontal;
            }
        }

        public virtual string TipText
        {
            get { return GetObservableProperty(() => TipText); }
            set { SetObservableProperty(() => TipText, value); }
        }

        /// <summary>
        /// The base class never reacts to ValueText, IntValue or TextAlign; they are virtual so a
        /// subclass can tie them to its value control.
        /// </summary>
        public virtual string ValueText
        {
            get { return GetObservableProperty(() => ValueText); }
            set { SetObservableProperty(() => ValueText, value); }
        }

        public virtual HorizontalAlignment TextAlign
        {
            get { return GetObservableProperty(() => TextAlign); }
            set { SetObservableProperty(() => TextAlign, value); }
        }

        public virtual int IntValue
        {
            get { return GetObservableProperty(() => IntValue); }
            set { SetObservableProperty(() => IntValue, value); }
        }

        /// <summary>
        /// The value differs from the device's because the user has changed it.
        /// </summary>
        public bool Ovr
        {
            get { return GetObservableProperty(() => Ovr); }
            set { SetObservableProperty(() => Ovr, value); }
        }

        /// <summary>
        /// The value needs to be synchronized with the device.
        /// </summary>
        public bool Dirty
        {
            get { return GetObservableProperty(() => Dirty); }
            set { SetObservableProperty(() => Dirty, value); }
        }

        public bool Busy
        {
            get { return GetObservableProperty(() => Busy); }
            set { SetObservableProperty(() => Busy, value); }
        }

        public int IndexWidth
        {
            get { return GetObservableProperty(() => IndexWidth); }
            set { SetObservableProperty(() => IndexWidth, value); }
        }

        public int NameWidth
        {
            get { return GetObservableProperty(() => NameWidth); }
            set { SetObservableProperty(() => NameWidth, value); }
        }

        [DefaultValue(true)]
        public bool IndexVisible
        {
            get { return GetObservableProperty(() => IndexVisible); }
            set { SetObservableProperty(() => IndexVisible, value); }
        }

        [DefaultValue(true)]
        public bool NameVisible
        {
            get { return GetObservableProperty(() => NameVisible); }
            set { SetObservableProperty(() => NameVisible, value); }
        }

        /// <summary>
        /// An if-expression (see InlineIf); the control shows only while it holds. Its bits are
        /// watched by whoever subscribes OnVisibleIfRegisterValueChanged to them.
        /// </summary>
        public string VisibleIfExpr
        {
            get { return GetObservableProperty(() => VisibleIfExpr); }
            set { SetObservableProperty(() => VisibleIfExpr, value); updateVisibleByIf(); }
        }

        public string EnableIfExpr
        {
            get { return GetObservableProperty(() => EnableIfExpr); }
            set { SetObservableProperty(() => EnableIfExpr, value); updateEnabledByIf(); }
        }

        [DefaultValue(true)]
        public bool VisibleByIf
        {
            get { return GetObservableProperty(() => VisibleByIf); }
            private set { SetObservableProperty(() => VisibleByIf, value); }
        }

        [DefaultValue(true)]
        public bool EnabledByIf
        {
            get { return GetObservableProperty(() => EnabledByIf); }
            private set { SetObservableProperty(() => EnabledByIf, value); }
        }

        public bool IsUpdateSuspended { get { return m_UpdateTap.IsSuspended; } }

        protected Size CustomBitControlSize { get { return m_CustomBitControl.Size; } }

        /// <summary>
        /// args are handed to CreateCustomBitControl, which runs before any property is set.
        /// </summary>
        protected BitControl(params object[] args)
        {
            // The container is created first because the default resets below already write
            // through it.
            m_Properties = new ObservableContainer(this, onPropertiesChanged, true, false);
            m_UpdateTap = new Tap(this, onUpdateTapSuspended, onUpdateTapResumed);

            SuspendLayout();
            // This is a virtual call from the base constructor, so the subclass constructor body
            // has not run yet; whatever the value control needs must come through args or field
            // initializers.
            m_CustomBitControl = CreateCustomBitControl(args);
            // Defaults are set with events held back and then discarded, so no PropertyChanged is
            // raised for them; the HandlePropertyChanged call at the end applies every property
            // instead.
            using (GetPropertyChangedEventSuspensionOneTimeFlag())
            {
                ResetPropertyDefault(() => IndexVisible);
                ResetPropertyDefault(() => NameVisible);
                // Through their DefaultValue both start true, so a row without if-expressions is
                // shown and enabled.
                ResetPropertyDefault(() => VisibleByIf);
                ResetPropertyDefault(() => EnabledByIf);
                m_Properties.DiscardPendingPropertyChanged();
            }

            // The labels have fixed size and fill their cells, so the column widths decide how
            // much text shows, and AutoEllipsis marks a cut name.
            foreach (var label in new[] { m_IndexLabel, m_NameLabel })
            {
                label.AutoSize = false;
                label.Dock = DockStyle.Fill;
                label.Margin = Padding.Empty;
                label.TextAlign = ContentAlignment.MiddleLeft;
                label.AutoEllipsis = true;
            }
            m_CustomBitControl.AutoSize = true;
            m_CustomBitControl.Dock = DockStyle.Fill;
            m_CustomBitControl.Margin = new Padding(0, 1, 0, 1);

            m_RootPanel.SuspendLayout();
            m_RootPanel.AutoSize = true;
            m_RootPanel.Dock = DockStyle.Fill;
            m_RootPanel.Margin = Padding.Empty;
            m_RootPanel.ColumnCount = 3;
            // Columns 0 and 1 start at zero width and are later sized as ColumnStyles[0] and [1];
            // column 2 takes the rest for the value control.
            m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
            m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
            m_RootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            m_RootPanel.RowCount = 1;
            m_RootPanel.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            m_RootPanel.Controls.Add(m_IndexLabel, 0, 0);
            m_RootPanel.Controls.Add(m_NameLabel, 1, 0);
            m_RootPanel.Controls.Add(m_CustomBitControl, 2, 0);
            m_RootPanel.ResumeLayout(false);
            Controls.Add(m_RootPanel);

            // With no names every branch runs, so the new controls reflect all defaults.
            HandlePropertyChanged();
            ResumeLayout(false);
            PerformLayout();
        }

        protected abstract Control CreateCustomBitControl(object[] args);

        protected virtual void HandleBusyChanged() { }

        /// <summary>
        /// With no names every property counts as changed.
        /// </summary>
        protected virtual void HandlePropertyChanged(params string[] propertyNames)
        {
            if (CheckPropertyChanged(propertyNames, () => Busy))
                HandleBusyChanged();

            if (CheckPropertyChanged(propertyNames, () => Ovr) || CheckPropertyChanged(propertyNames, () => Dirty) || CheckPropertyChanged(propertyNames, () => TipText))
            {
                var consts = UserConfigs.ProgramConsts;
                // Dirty wins over Ovr: red when dirty and the dirty indicator is on, else blue
                // when overridden and the override indicator is on, else the normal text colour.
                m_NameLabel.ForeColor = (Dirty && consts.UseDirtyIndicator) ? Color.Red : (Ovr && consts.UseOvrIndicator) ? Color.Blue : SystemColors.ControlText;
                m_ToolTip.SetToolTip(m_NameLabel, TipText);
            }

            if (CheckPropertyChanged(propertyNames, () => IndexWidth) || CheckPropertyChanged(propertyNames, () => IndexVisible)
                || CheckPropertyChanged(propertyNames, () => NameWidth) || CheckPropertyChanged(propertyNames, () => NameVisible))
            {
                m_IndexLabel.Visible = IndexVisible;
                m_NameLabel.Visible = NameVisible;
                // A hidden column gets zero width instead of being removed, so the column indexes
                // stay fixed.
                m_RootPanel.ColumnStyles[0].Width = IndexVisible ? IndexWidth : 0;
                updateNameColumn();
            }

            if (CheckPropertyChanged(propertyNames, () => VisibleByIf))
                Visible = VisibleByIf;

            if (CheckPropertyChanged(propertyNames, () => EnabledByIf))
                Enabled = EnabledByIf;
        }

        protected override void OnClientSizeChanged(EventArgs e)
        {
            base.OnClientSizeChanged(e);
            updateNameColumn();
        }

        public DisposableFlag GetUpdateSuspensionOneTimeFlag()
        {
            return m_UpdateTap.GetOneTimeFlag();
        }

        /// <summary>
        /// Changes made while the flag lives are raised once, together, when it is disposed.
        /// </summary>
        public DisposableFlag GetPropertyChangedEventSuspensionOneTimeFlag()
        {
            return m_Properties.PropertyChangedEventTap.GetOneTimeFlag();
        }

        public T GetObservableProperty<T>(Expression<Func<T>> property)
        {
            return m_Properties.GetObservable(property);
        }

        public void SetObservableProperty<T>(Expression<Func<T>> property, T value)
        {
            m_Properties.SetObservable(property, value);
        }

        /// <summary>
        /// Sets the value given by the property's DefaultValue attribute, or default(T).
        /// </summary>
        public void ResetPropertyDefault<T>(Expression<Func<T>> property)
        {
            // The lambda body must be a plain member access such as () => Busy, or this cast
            // fails, and the attribute's value must be of type T. The write bypasses the property
            // setter, so private setters work too.
            var attr = ((MemberExpression)property.Body).Member.GetCustomAttribute<DefaultValueAttribute>();
            SetObservableProperty(property, attr == null ? default(T) : (T)attr.Value);
        }

        /// <summary>
        /// No names at all count as every property changed.
        /// </summary>
        public bool CheckPropertyChanged<T>(IEnumerable<string> propertyNames, Expression<Func<T>> property)
        {
            return propertyNames.NullOrEmpty() || m_Properties.CheckPropertyChanged(propertyNames, property);
        }

        public void OnVisibleIfRegisterValueChanged(object sender, EventArgs e)
        {
            // Re-evaluation is handed to BestInvokeAsync instead of running in the caller's event.
            this.BestInvokeAsync(updateVisibleByIf);
        }

        public void OnEnableIfRegisterValueChanged(object sender, EventArgs e)
        {
            this.BestInvokeAsync(updateEnabledByIf);
        }

        /// <summary>
        /// A long name takes at most half the row, so the value stays in view; the tip shows it whole.
        /// </summary>
        private void updateNameColumn()
        {
            // Before the control has a width the name gets its full width, and after that at most
            // half the row: NameWidth 200 gives 150 in a 300-pixel row and stays 200 in a
            // 500-pixel row.
            var width = (ClientSize.Width > 0) ? Math.Min(NameWidth, ClientSize.Width / 2) : NameWidth;
            m_RootPanel.ColumnStyles[1].Width = NameVisible ? width : 0;
        }

        private void updateVisibleByIf()
        {
            // The result reaches Visible only through HandlePropertyChanged, so while change
            // events are suspended the control keeps its old visibility.
            VisibleByIf = InlineIf.TestIf(VisibleIfExpr);
        }

        private void updateEnabledByIf()
        {
            EnabledByIf = InlineIf.TestIf(EnableIfExpr);
        }

        private void onPropertiesChanged(object sender, PropertyChangedEventArgs e)
        {
            // The row updates its own look before outside listeners are told, so they see it
            // already changed.
            HandlePropertyChanged(e.PropertyNames());
            PropertyChanged?.Invoke(this, e);
        }

        private void onUpdateTapSuspended(object sender, EventArgs e)
        {
            SuspendLayout();
        }

        private void onUpdateTapResumed(object sender, EventArgs e)
        {
            // WinForms counts nested SuspendLayout calls; resuming lays out once for everything
            // changed meanwhile.
            ResumeLayout(false);
            PerformLayout();
        }
    }

    public static class BitControlCollectionExtension
    {
        /// <summary>
        /// Each control raises its own Busy change, so HandleBusyChanged runs separately for each
        /// one.
        /// </summary>
        public static void SetBusy(this IEnumerable<BitControl> bitControls, bool busy)
        {
            bitControls.ForEach(_bitControl => _bitControl.Busy = busy);
        }

        public static void AddPropertyChangedEventListener(this IEnumerable<BitControl> bitControls, PropertyChangedEventHandler handler)
        {
            // The same handler goes to every control; the sender tells which row changed.
            bitControls.ForEach(_bitControl => _bitControl.PropertyChanged += handler);
        }
    }
}
