/*
 * Binds a bitwise source to a table cell. The constructors build a BitUICellControl from the
 * source's sign, shift, length, descriptor and name. When the source is an IBit, they also seed
 * Display and Value from it and subscribe to its ValueChanged event. Edits flow back through
 * OnValueChanged, which writes an override value into the bit, and bit changes flow in through
 * onIBitSourceValueChanged. Setup runs inside one-time flags on the update taps.
 */
using System;
using System.ComponentModel;
using System.Text;
using TelneVo.Data;
using TelneVo.Library;

namespace TelneVo.Extensions {
   public class BitUICell<TSource> : BitUICell
      where TSource : IBitwiseOperable, IValueDescriptable
   {
      private bool IsIBitSource { get { return Source is IBit; } }

      [Browsable(false)]
      public new TSource Source { get { return (TSource)base.Source; } }
      [DefaultValue(null)]
      public override String TipOnDisplay {
         get {
            // Sources that are not IBit use the base tip unchanged.
            if (!IsIBitSource) return base.TipOnDisplay;
            var bit = (IBit)Source;
            StringBuilder sb = new StringBuilder();
            // As in the other bit controls, dirty wins over override when both are shown.
            if (ShowOvr || ShowDirty) {
               sb.Append(ShowDirty ? "(Need to Sync with a Device)" : "(User has Changed)");
            }
            if (bit.TipText.IsMeaningful()) {
               sb.AppendLineIfNotEmpty(1);
               sb.Append(bit.TipText);
            }
            if (base.TipOnDisplay.IsMeaningful()) {
               sb.AppendLineIfNotEmpty(2);
               sb.Append(base.TipOnDisplay);
            }
            return sb.ToString();
         }
         set { base.TipOnDisplay = value; }
      }

      public BitUICell(TSource source, BitUICellControl.Attributes attrs)
         : base()
      {
         using (UpdateTap.GetOneTimeFlag((EventHandler)null)) {
            var bitCellControl = new BitUICellControl(
               source, source.HasSignBit, source.BitShift, source.BitLength,
               source.ValueDescriptor, attrs, source.BitName, 0);
            using (bitCellControl.UpdateTap.GetOneTimeFlag((EventHandler)null)) {
               CellControl = bitCellControl;
               if (IsIBitSource) {
                  Display = ((IBit)Source).Name;
                  // The bit's reset value, cast to int, is the cell's starting value.
                  Value = ((IBit)Source).ResetValue.SafeCast<int>();
                  ((IBit)Source).ValueChanged += new EventHandler(onIBitSourceValueChanged);
               }
            }
         }
      }
      /// <summary>
      /// Identical to the constructor above, except that opt is passed on to BitUICellControl
      /// instead of 0.
      /// </summary>
      public BitUICell(TSource source, BitUICellControl.Attributes attrs, int opt)
         : base()
      {
         using (UpdateTap.GetOneTimeFlag((EventHandler)null)) {
            var bitCellControl = new BitUICellControl(
               source, source.HasSignBit, source.BitShift, source.BitLength,
               source.ValueDescriptor, attrs, source.BitName,opt);
            using (bitCellControl.UpdateTap.GetOneTimeFlag((EventHandler)null)) {
               CellControl = bitCellControl;
               if (IsIBitSource) {
                  Display = ((IBit)Source).Name;
                  Value = ((IBit)Source).ResetValue.SafeCast<int>();
                  ((IBit)Source).ValueChanged += new EventHandler(onIBitSourceValueChanged);
               }
            }
         }
      }
      /// <summary>
      /// The cell is created with the ReadOnly attribute when the bit reports ReadOnly(). The cast
      /// to TSource throws InvalidCastException if the bit is not a TSource.
      /// </summary>
      public BitUICell(IBit source, String visibleIfExpr, String enableIfExpr)
         : this((TSource)source, source.ReadOnly() ? BitUICellControl.Attributes.ReadOnly : BitUICellControl.Attributes.None)
      {
         using (ObservableProperties.PropertyChangedEventTap.GetOneTimeFlag((EventHandler)null)) {
            this.IndexVisible = false;
            // This replaces the Name set by the chained constructor: a BitTuple uses DisplayName,
            // a ProgramData.Bit uses Description, and anything else uses Name.
            if (source is BitTuple) this.Display = ((BitTuple)source).DisplayName;
            else if (source is ProgramData.Bit) this.Display = ((ProgramData.Bit)source).Description;
            else this.Display = source.Name;
            this.VisibleIfExpr = visibleIfExpr;
            this.EnableIfExpr = enableIfExpr;
            // Property changes queued during setup are dropped, so no change notification is
            // raised for the initial values.
            ObservableProperties.DiscardPendingPropertyChanged();
         }
      }
      /// <summary>
      /// Writes the cell's new value into the bit as an override and sets IsValueOvr, with a
      /// one-time flag held on the bit's ValueChanged tap.
      /// </summary>
      protected override void OnValueChanged(EventArgs e) {
         base.OnValueChanged(e);
         if (IsIBitSource) {
            var bit = (IBit)Source;
            using (bit.ValueChangedEventTap.GetOneTimeFlag((EventHandler)null)) {
               bit.IsValueOvr = true;
               bit.OvrValue = Value;
            }
         }
      }
      private void onIBitSourceValueChanged(object sender, EventArgs e) {
         using (ObservableProperties.PropertyChangedEventTap.GetOneTimeFlag((EventHandler)null)) {
            ShowOvr = ((IBit)sender).IsValueOvr;
            ShowDirty = ((IBit)sender).IsValueDirty;
            // The cell shows the bit's decoded integer value, not its raw value.
            Value = ((IBit)sender).DecodedIntValue();
         }
      }
   }
}
