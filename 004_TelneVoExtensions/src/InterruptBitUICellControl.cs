/*
 * Table-cell form of an interrupt bit tuple: the body holds a status LED, a Clear button and an
 * Enabled/Masked toggle. updateStatus refreshes the LED and the toggle at construction, and again
 * when the tuple's value changes or CmodComm connects or disconnects, with each refresh queued
 * through BestInvokeAsync. Dispose removes these handlers. Button clicks write bits through
 * InterruptTypeBitBox.WriteIntBit and show any exception in an error box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;
using TelneVo.Resources;
using TelneVo.Setup;

namespace TelneVo.Extensions {
   [ToolboxItem(false)]
   public class InterruptBitUICellControl : BitUICellControl {
      private LEDBox m_LEDBox;
      private ToggleButton m_EnableButton;

      /// <summary>
      /// The base receives zero shift and length and a null descriptor and name; the tuple is kept
      /// as Source.
      /// </summary>
      public InterruptBitUICellControl(InterruptBitTuple interruptBitTuple)
         : base(interruptBitTuple, false, 0, 0, null, BitUICellControl.Attributes.None, null, 0) {
         // The LED and the toggle follow the bits and the connection, as InterruptBitControl does.
         interruptBitTuple.ValueChanged += onStatusChanged;
         AppData.CmodComm.Connected += onStatusChanged;
         AppData.CmodComm.Disconnected += onStatusChanged;
         // updateStatus dereferences m_LEDBox and m_EnableButton, so CreateBodyControl must
         // already have run by this point.
         updateStatus();
      }
      protected override void Dispose(bool disposing) {
         if (disposing) {
            // Without unsubscribing, the CmodComm events would keep this disposed control
            // reachable and keep invoking its handlers.
            Tuple.ValueChanged -= onStatusChanged;
            AppData.CmodComm.Connected -= onStatusChanged;
            AppData.CmodComm.Disconnected -= onStatusChanged;
         }
         base.Dispose(disposing);
      }
      protected override Control CreateBodyControl() {
         // Instantiate controls
         var tlpBody = new TelneVo.Library.GUI.TableLayoutPanel();
         var redLedBox = new LEDBox();
         var clearBtn = new AlraVio.WelrevexButton();
         var enableBtn = new ToggleButton();
         tlpBody.SuspendLayout();    //  Temporarily cease layouting
         // Initialize TableLayoutPanel
         tlpBody.ColumnCount = 5;
         tlpBody.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpBody.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpBody.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48F));
         tlpBody.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpBody.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         tlpBody.Controls.Add(redLedBox, 0, 0);
         tlpBody.Controls.Add(clearBtn, 2, 0);
         tlpBody.Controls.Add(enableBtn, 4, 0);
         tlpBody.RowCount = 2;
         tlpBody.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
         tlpBody.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         // Initialize component controls
         redLedBox.AutoSize = true;
         redLedBox.Dock = DockStyle.Fill;
         redLedBox.Margin = new Padding(0);
         clearBtn.AutoSize = true;
         clearBtn.Dock = DockStyle.Fill;
         clearBtn.Margin = new Padding(0);
         clearBtn.Text = "Clear";
         clearBtn.UseVisualStyleBackColor = true;
         enableBtn.AutoSize = true;
         enableBtn.Dock = DockStyle.Fill;
         enableBtn.Margin = new Padding(0);
         enableBtn.TextOnChecked = "Enabled";
         enableBtn.TextOnUnchecked = "Masked";
         // Clicking does not flip the toggle; Checked changes only in updateStatus, after the mask
         // bit itself changes.
         enableBtn.AutoCheck = false;
         clearBtn.Click += onClearButtonClick;
         enableBtn.Click += onEnableButtonClick;
         m_LEDBox = redLedBox;
         m_EnableButton = enableBtn;
         tlpBody.ResumeLayout(false);
         return tlpBody;
      }

      private InterruptBitTuple Tuple { get { return (InterruptBitTuple)Source; } }

      private void onStatusChanged(object sender, EventArgs e) { this.BestInvokeAsync(updateStatus); }

      /// <summary>
      /// Lit while connected and the interrupt bit holds IntVal; Enabled while the mask bit does
      /// not hold MaskVal.
      /// </summary>
      private void updateStatus() {
         m_LEDBox.LEDState = (AppData.IsCmodConnected && Tuple.IntBit != null && Tuple.IntBit.IntValue == Tuple.IntVal) ? LEDState.Lit : LEDState.Off;
         // Without a mask bit, the toggle always shows Enabled.
         m_EnableButton.Checked = (Tuple.MaskBit == null) || (Tuple.MaskBit.IntValue != Tuple.MaskVal);
      }

      private void onClearButtonClick(object sender, EventArgs e) {
         // Clear writes ClrVal into ClrBit.
         try { InterruptTypeBitBox.WriteIntBit(Tuple.ClrBit, Tuple.ClrVal); }
         catch (Exception _e) { ErrMsgBox.Show(FindForm(), _e, "Clear " + Tuple.DisplayName, TelneVoFontType.Message); }
      }

      /// <summary>
      /// An enabled interrupt gets masked, a masked one unmasked with the complement of MaskVal.
      /// </summary>
      private void onEnableButtonClick(object sender, EventArgs e) {
         // With MaskVal 1, an Enabled toggle writes 1, which masks the interrupt; a Masked toggle
         // writes ~1, which is -2.
         try { InterruptTypeBitBox.WriteIntBit(Tuple.MaskBit, m_EnableButton.Checked ? Tuple.MaskVal : ~Tuple.MaskVal); }
         catch (Exception _e) { ErrMsgBox.Show(FindForm(), _e, "Mask/Unmask " + Tuple.DisplayName, TelneVoFontType.Message); }
      }
   }
}
