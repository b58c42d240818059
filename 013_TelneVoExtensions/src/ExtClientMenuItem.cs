using System;
using System.Windows.Forms;
using TelneVo.Library;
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
   * -----------------------------------------------------------------------------
   * SEQUENCE of attaching properties:
   * 0. Leave all event handlers except for Opening and Click event alone.
   * 1. Set the MANDATORY properties:
   *    Text		(String)
   *    Observable	(String)
   * 2. Attach the Opening event handler (if needed).
   * 3. Set relavant properties.
   *    ToolTip		(String)
   *    ServerData	(Object)
   *    Tag		(Object)
   * 4. Attach the Click event handler.
   * -----------------------------------------------------------------------------
   */
  public abstract class ExtClientMenuItem : ObservableContainer {
    /* Events
     */
    public event EventHandler Click;

    /* Properties - Observables
     */
    public bool Enabled {
      // Backed by observables keyed by name, so observers see changes under the keys "Enabled",
      // "Text" and "ToolTip".
      get{ return GetObservable<bool>("Enabled"); }
      set { SetObservable("Enabled", value); }
    }
    public virtual string Text {
      get { return GetObservable<string>("Text"); }
      set { SetObservable("Text", value); }
    }

    /* Properties - Others
     */
    public string ToolTip {
      get { return GetObservable<string>("ToolTip"); }
      set { SetObservable("ToolTip", value); }
    }
    /// <summary>
    /// Tag belongs to the client and ServerData to the server; neither side should use the other's.
    /// </summary>
    public object Tag { get; set; } /* Custom Client Data */
    public object ServerData { get; set; } /* Custom Server Data */

    /* Constructors
     */
    protected ExtClientMenuItem() : base(null, null, true, false) {
      // Items start enabled; a subclass must disable them explicitly.
      Enabled = true;
    }

    /* Functions
     */
    public virtual void PerformClick() {
      // Raised through GUIThreading; with no Click handler attached, nothing happens.
      GUIThreading.RaiseEvent(Click, this);
    }
  }
}
