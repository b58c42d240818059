using System;
using System.Windows.Forms;
using TelneVo.Library.GUI;
using TelneVo.Data;

namespace TelneVo.Extensions {
  /* -----------------------------------------------------------------------------
   * MANDATORY properties are as follows:
   * EITHER of the following two must be assigned.
   *   Text		(String)
   *   Observable	(String) => "Text"
   *
   * Click event MUST be set:
   *   Click		(Action)
   *
   * If "CheckBox" is TRUE:
   *   EITHER of the following two must be assigned.
   *   CheckState	(CheckState)
   *   Observable	(String) => "CheckState"
   * -----------------------------------------------------------------------------
   * SEQUENCE of attaching properties:
   * 0. Leave all event handlers except for Opening and Click event alone.
   * 1. Set the MANDATORY properties:
   *    Text		(String)
   *    Observable	(String)
   *    CheckState	(CheckState, if "CheckBox" is TRUE) <= as needed
   * 2. Attach the Opening event handler (if needed).
   * 3. Set relavant properties.
   *    ToolTip		(String)
   *    ServerData	(Object)
   *    Tag		(Object)
   * 4. Attach the Click event handler.
   * -----------------------------------------------------------------------------
   */
  public class ExtClientMenu : ExtClientMenuItem {
    /* Events */
    public event EventHandler Opening;

    /* Properties - CheckBox */
    public bool CheckBox { get; set; }
    /// <summary>
    /// Only meaningful when CheckBox is true; it is stored as an observable named "CheckState".
    /// </summary>
    public CheckState CheckState {
      get { return GetObservable<CheckState>("CheckState"); }
      set { SetObservable("CheckState", value); }
    }
    public bool Checked {
      // Indeterminate counts as checked.
      get { return CheckState != CheckState.Unchecked; }
      // Only writes when the value differs, so setting true keeps an Indeterminate state instead
      // of forcing Checked.
      set { if(Checked != value) CheckState = value ? CheckState.Checked : CheckState.Unchecked; }
    }

    /* Called From External */
    public void NotifyOpening() {
      // Called by the host just before the menu is shown, so handlers can update Enabled, Text or
      // CheckState.
      GUIThreading.RaiseEvent(Opening, this);
    }
  }

  /// <summary>
  /// A separator has no text: reads return null and writes are discarded.
  /// </summary>
  public class ExtClientMenuSeparator : ExtClientMenu {
    public override string Text {
      get { return null; }
      set {}
    }
  }
}
