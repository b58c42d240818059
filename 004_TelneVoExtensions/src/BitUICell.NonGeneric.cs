/*
 * Lays out one bit row as three columns: index label, display label, and whatever BitUICellControl
 * is attached in column 2. Edits from the cell control mark the cell dirty and are forwarded as
 * ValueChanged, either at once or, while ValueChangedEventTap is suspended, once at resume.
 * Visibility and enabled state are re-evaluated from two if-expressions whenever a bit they read
 * changes. The extension class lines up column widths across many cells by giving each cell the
 * widest preferred width.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Setup;

namespace TelneVo.Extensions {
   /// <summary>
   /// One row of a bit table: the bit index, the display name and a BitUICellControl holding the
   /// value. ValueChanged is raised for the user's edits in the cell control; a Value set in code
   /// is shown without it.
   /// </summary>
   [ToolboxItem(false)]
   public class BitUICell : TelneVo.Library.GUI.TableLayoutPanel, INotifyValueChanged {
      /// <summary>
      /// Static, so one tooltip serves every cell; its text is set when the mouse enters a display
      /// label, which lets each cell show its own current TipOnDisplay.
      /// </summary>
      private static readonly ToolTip s_ToolTip = new ToolTip();
      private readonly Label m_IndexLabel = new Label();
      private readonly Label m_DisplayLabel = new Label();
      private BitUICellControl m_CellControl;
      /// <summary>
      /// Set by every cell-control edit and cleared whenever ValueChanged is raised or discarded,
      /// so a resume raises the event only if an edit came in meanwhile.
      /// </summary>
      private bool m_IsValueDirty;

      public event EventHandler ValueChanged;

      [Browsable(false)]
      public ObservableContainer ObservableProperties { get; private set; }
      /// <summary>
      /// Layout is suspended while it is.
      /// </summary>
      [Browsable(false)]
      public Tap UpdateTap { get; private set; }
      /// <summary>
      /// While it is suspended the user's edits are held back; the last one is raised at resume.
      /// </summary>
      [Browsable(false)]
      public Tap ValueChangedEventTap { get; private set; }
      [Browsable(false)]
      public bool IsValueDirty { get { return m_IsValueDirty; } }
      [Browsable(false)]
      public object Source { get { return m_CellControl?.Source; } }

      [Browsable(false)]
      public BitUICellControl CellControl {
         get { return m_CellControl; }
         // The old control's handler is detached and the control removed first, so its later edits
         // no longer reach this cell; setting null leaves the index label and width as they were.
         set {
            if (m_CellControl != null) {
               m_CellControl.ValueChanged -= onCellControlValueChanged;
               Controls.Remove(m_CellControl);
            }
            m_CellControl = value;
            if (value != null) {
               value.Dock = DockStyle.Fill;
               value.Margin = Padding.Empty;
               // Sized by its preferred height; the row takes the cell's height from it.
               value.AutoSize = true;
               Controls.Add(value, 2, 0);
               value.ValueChanged += onCellControlValueChanged;
               m_IndexLabel.Text = value.GetBitIndexString();
               IndexWidth = preferredWidth(m_IndexLabel);
            }
         }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public int Value {
         // Needs CellControl to be set, since both accessors go straight to it.
         get { return m_CellControl.Value; }
         set {
            // The cell control would report the change as an edit; it is shown and dropped.
            using (m_CellControl.ValueChangedEventTap.GetOneTimeFlag()) {
               m_CellControl.Value = value;
               m_CellControl.DiscardPendingValueChanged();
            }
         }
      }

      [DefaultValue(null)]
      public virtual String TipOnDisplay {
         get { return ObservableProperties.GetObservable<string>(() => TipOnDisplay); }
         set { ObservableProperties.SetObservable<string>(() => TipOnDisplay, value); }
      }

      public bool ShowOvr {
         get { return ObservableProperties.GetObservable<bool>(() => ShowOvr); }
         // The label colour is recomputed on each set, so the indicator follows the flag at once.
         set { ObservableProperties.SetObservable<bool>(() => ShowOvr, value); updateIndicator(); }
      }

      public bool ShowDirty {
         get { return ObservableProperties.GetObservable<bool>(() => ShowDirty); }
         set { ObservableProperties.SetObservable<bool>(() => ShowDirty, value); updateIndicator(); }
      }

      [DefaultValue(true)]
      public bool IndexVisible {
         get { return m_IndexVisible; }
         // Reassigning IndexWidth to itself re-applies the stored width, so column 0 shrinks to 0
         // when hidden and returns to that width when shown again.
         set { m_IndexVisible = m_IndexLabel.Visible = value; IndexWidth = IndexWidth; ObservableProperties.NotifyPropertyChanged<bool>(() => IndexVisible); }
      } bool m_IndexVisible = true;

      public String Display {
         get { return m_DisplayLabel.Text; }
         // The column takes the new text's own width; EvenlyDistributeDisplayColumns can widen it
         // afterwards.
         set { m_DisplayLabel.Text = value; DisplayWidth = preferredWidth(m_DisplayLabel); ObservableProperties.NotifyPropertyChanged<string>(() => Display); }
      }

      /// <summary>
      /// An if-expression (see InlineIf); the cell shows only while it holds, and follows the bits
      /// it names.
      /// </summary>
      public String VisibleIfExpr {
         get { return ObservableProperties.GetObservable<string>(() => VisibleIfExpr); }
         // The named bits are watched first, then the expression is tested once, so the cell's
         // state is right before any bit changes.
         set { ObservableProperties.SetObservable<string>(() => VisibleIfExpr, value); watchIfBits(value); updateByIf(); }
      }

      public String EnableIfExpr {
         get { return ObservableProperties.GetObservable<string>(() => EnableIfExpr); }
         set { ObservableProperties.SetObservable<string>(() => EnableIfExpr, value); watchIfBits(value); updateByIf(); }
      }

      internal int IndexWidth {
         get { return m_IndexWidth; }
         // Only the column is set to 0 while the index is hidden; m_IndexWidth keeps the width for
         // when it is shown again.
         set { m_IndexWidth = value; ColumnStyles[0].Width = IndexVisible ? value : 0; }
      } int m_IndexWidth;

      internal int DisplayWidth {
         // No separate field: the width lives in the column style only.
         get { return (int)ColumnStyles[1].Width; }
         set { ColumnStyles[1].Width = value; }
      }

      internal int PreferredIndexWidth { get { return preferredWidth(m_IndexLabel); } }
      internal int PreferredDisplayWidth { get { return preferredWidth(m_DisplayLabel); } }

      protected BitUICell() {
         ObservableProperties = new ObservableContainer(this, null, true, false);
         // Suspending this tap suspends layout, and resuming it lays the cell out again.
         UpdateTap = new Tap(this, onUpdateTapSuspended, onUpdateTapResumed);
         // No suspend hook: suspension only matters to onCellControlValueChanged, which checks
         // IsSuspended.
         ValueChangedEventTap = new Tap(this, null, onValueChangedEventTapResumed);

         SuspendLayout();
         ColumnCount = 3;
         // Columns 0 and 1 start at width 0 and are sized later through IndexWidth and
         // DisplayWidth; column 2 takes the rest.
         ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
         ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
         ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
         RowCount = 1;
         // An AutoSize row, so the row's height follows the cell control's preferred height.
         RowStyles.Add(new RowStyle(SizeType.AutoSize));
         foreach (var label in new[] { m_IndexLabel, m_DisplayLabel }) {
            // Fixed-size labels that fill their cell, so the text width is set by the column
            // rather than by the label.
            label.AutoSize = false;
            label.Dock = DockStyle.Fill;
            label.Margin = Padding.Empty;
            label.TextAlign = ContentAlignment.MiddleLeft;
         }
         m_DisplayLabel.MouseEnter += onDisplayLabelMouseEnter;
         Controls.Add(m_IndexLabel, 0, 0);
         Controls.Add(m_DisplayLabel, 1, 0);
         ResumeLayout(false);
      }

      public void ClearValueText() { m_CellControl.ClearValueText(); }

      public void UserValueText(String text) { m_CellControl.UserValueText(text); }

      public void NotifyValueChanged() {
         // The flag is cleared before raising, so a later resume does not raise the same edit
         // again.
         m_IsValueDirty = false;
         OnValueChanged(EventArgs.Empty);
      }

      public void DiscardPendingValueChanged() { m_IsValueDirty = false; }

      protected virtual void OnValueChanged(EventArgs e) {
         ValueChanged?.Invoke(this, e);
      }

      private static int preferredWidth(Label label) {
         // Text that is not meaningful gives 0, which collapses the column; otherwise the measured
         // text width plus the label's padding and 6 px, e.g. 40 px of text with no padding gives
         // 46.
         return label.Text.IsNotMeaningful() ? 0 : TextRenderer.MeasureText(label.Text, label.Font).Width + label.Padding.Horizontal + 6;
      }

      private void updateIndicator() {
         var consts = AppData.UserConfigs.ProgramConsts;
         // Dirty has precedence over override: red if ShowDirty is set and the dirty indicator is
         // enabled in the configuration, otherwise blue for an enabled override indicator,
         // otherwise the normal text colour.
         m_DisplayLabel.ForeColor = (ShowDirty && consts.UseDirtyIndicator) ? Color.Red : (ShowOvr && consts.UseOvrIndicator) ? Color.Blue : SystemColors.ControlText;
      }

      private void watchIfBits(String expr) {
         foreach (var bit in InlineIf.SelectIfBits(expr)) bit.ValueChanged += onIfBitValueChanged;
      }

      private void updateByIf() {
         Visible = InlineIf.TestIf(VisibleIfExpr);
         Enabled = InlineIf.TestIf(EnableIfExpr);
      }

      /// <summary>
      /// Goes through BestInvokeAsync, as BitBox does for UpdateBitsPanel, instead of changing
      /// Visible and Enabled inside the bit's event.
      /// </summary>
      private void onIfBitValueChanged(object sender, EventArgs e) { this.BestInvokeAsync(updateByIf); }

      private void onDisplayLabelMouseEnter(object sender, EventArgs e) { s_ToolTip.SetToolTip(m_DisplayLabel, TipOnDisplay); }

      /// <summary>
      /// While the tap is suspended, several edits set the same flag, so at resume they are
      /// reported as a single ValueChanged.
      /// </summary>
      private void onCellControlValueChanged(object sender, EventArgs e) {
         m_IsValueDirty = true;
         if (!ValueChangedEventTap.IsSuspended) NotifyValueChanged();
      }

      private void onValueChangedEventTapResumed(object sender, EventArgs e) {
         if (m_IsValueDirty) NotifyValueChanged();
      }

      private void onUpdateTapSuspended(object sender, EventArgs e) { SuspendLayout(); }

      private void onUpdateTapResumed(object sender, EventArgs e) {
         ResumeLayout(false);
         // ResumeLayout(false) lays nothing out, so the layout is forced here.
         PerformLayout();
      }
   }

   public static class BitUICellExtension {
      /// <summary>
      /// Gives every cell the index column width of the widest index.
      /// </summary>
      public static void EvenlyDistributeIndexColumns(this IEnumerable<BitUICell> cells) {
         // DefaultIfEmpty(0) makes an empty sequence give 0 instead of Max throwing; with
         // preferred widths 20, 34 and 0, every cell gets 34.
         int width = cells.Select(_cell => _cell.PreferredIndexWidth).DefaultIfEmpty(0).Max();
         cells.ForEach(_cell => _cell.IndexWidth = width);
      }

      public static void EvenlyDistributeDisplayColumns(this IEnumerable<BitUICell> cells) {
         // Written straight into column 1's style of each cell.
         int width = cells.Select(_cell => _cell.PreferredDisplayWidth).DefaultIfEmpty(0).Max();
         cells.ForEach(_cell => _cell.DisplayWidth = width);
      }

      public static IEnumerable<T> Sources<T>(this IEnumerable<BitUICell> cells) {
         // Cells without a control have a null Source, and OfType drops those together with
         // sources of any other type.
         return cells.Select(_cell => _cell.Source).OfType<T>();
      }
   }
}
