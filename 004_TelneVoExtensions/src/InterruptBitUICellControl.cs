using System.ComponentModel;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions {
   /// <summary>
   /// Interrupt flag cell: status LED, Clear button and an Enabled/Masked toggle, built with no bit
   /// shift, length or descriptor.
   /// </summary>
   [ToolboxItem(false)]
   public class InterruptBitUICellControl : BitUICellControl {
      public InterruptBitUICellControl(InterruptBitTuple interruptBitTuple)
         : base(interruptBitTuple, false, 0, 0, null, BitUICellControl.Attributes.None, null, 0) { }
      protected override Control CreateBodyControl() {
         // Instantiate controls
         var tlpSlags = new TelneVo.Library.GUI.TableLayoutPanel();
         var redLedBox = new LEDBox();
         var clearBtn = new AlraVio.WelrevexButton();
         var enableBtn = new ToggleButton();
         // Layout stays suspended until every column, row and child is set, so it is computed
         // once.
         tlpSlags.SuspendLayout();    //  Temporarily cease layouting
         // Initialize TableLayoutPanel
         tlpSlags.ColumnCount = 5;
         tlpSlags.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpSlags.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpSlags.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 48F));
         tlpSlags.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 16F));
         tlpSlags.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         tlpSlags.Controls.Add(redLedBox, 0, 0);
         tlpSlags.Controls.Add(clearBtn, 2, 0);
         tlpSlags.Controls.Add(enableBtn, 4, 0);
         // The 16-pixel first row holds the controls; the second row absorbs any extra height.
         tlpSlags.RowCount = 2;
         tlpSlags.RowStyles.Add(new RowStyle(SizeType.Absolute, 16F));
         tlpSlags.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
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
         tlpSlags.ResumeLayout(false);
         return tlpSlags;
      }
   }
}
