/*
 * Wraps an IBit in a BitControl, keeping the control's override and dirty flags in step with the
 * bit and building a combined tooltip. Create picks the concrete subclass from the bit's length,
 * read-only flag, value list and value formula. NotifyBitValueChanged queues work through
 * BestInvokeAsync, then copies IsValueOvr and IsValueDirty while updates and property-changed
 * events are suspended. OvrBitValue writes an override value into the bit while holding a one-time
 * flag on the bit's ValueChanged event tap.
 */
using System;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions {
   public abstract class BitControlIBitContained : BitControl, IBitContained {
      protected BitControlIBitContained(IBit bit)
         : base(bit)
      {
         // Bit is set before HandlePropertyChanged is called, because HandlePropertyChanged does
         // nothing while Bit is null.
         Bit = bit;
         this.HandlePropertyChanged();
      }
      public IBit Bit { get; private set; }
      public override String TipText {
         get {
            var sb = new System.Text.StringBuilder();
            // When both flags are set, only the dirty message appears.
            if (Ovr || Dirty) {
               sb.Append(Dirty ? "(Need to Sync with a Device)" : "(User has Changed)");
            }
            if (Bit != null && Bit.TipText.IsMeaningful()) {
               // Sections are separated only when earlier text exists, so a tip without status
               // text starts directly with the bit's tip.
               sb.AppendLineIfNotEmpty(1);
               sb.Append(Bit.TipText);
            }
            if (base.TipText.IsMeaningful()) {
               sb.AppendLineIfNotEmpty(2);
               sb.Append(base.TipText);
            }
            return sb.ToString();
         }
         set { base.TipText = value; }
      }
      public bool MonoFontRequired { get { return Bit.ValueDescriptionAvailable() && Bit.ValueDescriptor.MonoFontRequired; } }

      protected abstract Control CreateCustomBitControl(IBit bit);
      /// <summary>
      /// The base factory receives an argument array, and its first element is cast to IBit for the
      /// typed overload.
      /// </summary>
      protected sealed override Control CreateCustomBitControl(object[] args) { return CreateCustomBitControl((IBit)args[0]); }
      protected sealed override void HandlePropertyChanged(params String[] propertyNames) {
         if (Bit == null) return;
         HandleIBitContainedPropertyChanged(propertyNames);
      }
      protected virtual void HandleIBitContainedPropertyChanged(params String[] propertyNames) {
         base.HandlePropertyChanged(propertyNames);
      }
      public void NotifyBitValueChanged() { this.BestInvokeAsync(doNotifyBitValueChanged); }
      protected virtual void HandleBitValueChanged() {
         base.Ovr = Bit.IsValueOvr;
         base.Dirty = Bit.IsValueDirty;
      }
      protected void OvrBitValue(int value) {
         using (Bit.ValueChangedEventTap.GetOneTimeFlag((EventHandler)null)) {
            Bit.IsValueOvr = true;
            Bit.OvrValue = value;
         }
      }
      /// <summary>
      /// true is written as 1, false as 0.
      /// </summary>
      protected void OvrBitValue(bool value) { OvrBitValue(value ? 1 : 0); }
      private void doNotifyBitValueChanged() {
         using (var d1 = this.GetUpdateSuspensionOneTimeFlag()) {
            using (var d2 = this.GetPropertyChangedEventSuspensionOneTimeFlag()) {
               HandleBitValueChanged();
            }
         }
      }

      #region Static Methods
      /// <summary>
      /// The order of checks matters: a null bit or a length of 0 or less gives NullBitControl, and
      /// a read-only one-bit bit gets ReadOnlyBitControl rather than BooleanBitControl. A bit with
      /// a formula and a length of 4 or more gets a text box with a track bar, unless
      /// ReadonlyHTrackBarStatusText is set.
      /// </summary>
      public static BitControlIBitContained Create(IBit bit, bool readOnly) {
         if (bit == null || bit.BitLength <= 0) return new NullBitControl();
         if (readOnly) return new ReadOnlyBitControl(bit);
         if (bit.BitLength == 1) return new BooleanBitControl(bit);
         if (bit.ValueListAvailable()) return new ComboBoxBitControl(bit);
         if (bit.ValueFormulaAvailable()) {	//	Need a ValueConverter.
            if (!Setup.AppData.UserConfigs.ProgramConsts.ReadonlyHTrackBarStatusText && bit.BitLength >= 4) {
               return new TextBoxHtrackBarBitControl(bit);
            }
            return new LabelHtrackBarBitControl(bit);
         }
         return new TextBoxBitControl(bit);
      }
      #endregion
   }
}
