using System;
using System.Collections.Generic;
using TelneVo.Data;

namespace TelneVo.Extensions
{
    /// <summary>
    /// A control that shows and edits one bit (or bit tuple).
    /// </summary>
    public interface IBitContained
    {
        IBit Bit { get; }
    }

    /// <summary>
    /// A named table of bit cells.
    /// </summary>
    public interface IBitTableLayoutPanel
    {
        event EventHandler TableNameChanged;

        IEnumerable<BitUICell> BitUICells { get; }

        string TableName { get; set; }
    }
}
