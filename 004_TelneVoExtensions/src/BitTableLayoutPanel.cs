/*
 * An abstract table layout panel, hidden from the toolbox, that exposes its bit cells, a table
 * name and a busy state with change events. Subclasses supply all of these, including the
 * disposable one-time busy flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using TelneVo.Data;
using TelneVo.Library;
using TelneVo.Library.GUI;

namespace TelneVo.Extensions {
   [ToolboxItem(false)]
   public abstract class BitTableLayoutPanel : TelneVo.Library.GUI.TableLayoutPanel, IBitTableLayoutPanel, IBusyFlagContainer {
      public abstract event EventHandler BusyChanged;
      public abstract event EventHandler TableNameChanged;
      public abstract bool Busy { get; set; }

      public abstract IEnumerable<BitUICell> BitUICells { get; }
      public abstract String TableName { get; set; }

      public abstract DisposableFlag GetBusyOneTimeFlag();

      protected BitTableLayoutPanel() { }
   }
}
