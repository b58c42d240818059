/*
 * Collection editor for MultiWaterfallCursors holding MultiWaterfallCursor items; the generic base
 * does all the work.
 */
using System;
using Ixvotix.PlotLab;
using Vcl;

namespace Ixvotix.PlotLab
{
    public class MultiWaterfallCursorsCollectionEditor : VCLCustomCollectionEditor<Ixvotix.PlotLab.MultiWaterfallCursors, Ixvotix.PlotLab.MultiWaterfallCursor>
    {
        public MultiWaterfallCursorsCollectionEditor(Type type) : base(type)
        {
        }
    }
}
