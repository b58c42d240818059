using System;
using System.Collections.Generic;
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
   * SEQUENCE of attaching proeprties:
   * 0. Leave all event handlers except for Opening and Click event alone.
   * 1. Set the MANDATORY properties:
   *    Text		(String)
   *    Observable	(String)
   * 2. If the button has menu items, add the menu items (and their children, if any).
   *    MenuItems	(List<ExtClientMenu>)
   * 3. Attach the Opening event handler (if needed) for either button or menu item.
   * 4. Set other properties.
   *    ToolTip		(String)
   *    ServerData	(Object)
   *    Tag		(Object)
   * 5. Attach the Click event handler.
   * -----------------------------------------------------------------------------
   */
  public class ExtClientButton : ExtClientMenuItem {
    /* Properties - Extra */
    public List<ExtClientMenu> MenuItems { get; set; }

    /// <summary>
    /// Starts with an empty list so MenuItems is never null unless a caller assigns null.
    /// </summary>
    public ExtClientButton() {
      MenuItems = new List<ExtClientMenu>();
    }

    /* Functions */
    public override void PerformClick() {
      // A button with menu items acts as a drop-down, so clicking it directly throws.
      if(MenuItems.Count > 0) throw Exceptions.New<InvalidOperationException>();
      base.PerformClick();
    }
  }

  /// <summary>
  /// A separator has no text: reads return null and writes are discarded.
  /// </summary>
  public class ExtClientButtonSeparator : ExtClientButton {
    public override string Text {
      get { return null; }
      set {}
    }
  }
}
