/*
 * Collection editor for MultiWaterfallChannels holding MultiWaterfallChannel items; the generic
 * base does all the work.
 */
using System;
using Ixvotix.PlotLab;
using Vcl;


namespace Ixvotix.PlotLab
{
    public class MultiWaterfallChannelsCollectionEditor : VCLCustomCollectionEditor<Ixvotix.PlotLab.MultiWaterfallChannels, Ixvotix.PlotLab.MultiWaterfallChannel>
    {
        public MultiWaterfallChannelsCollectionEditor(Type type) : base(type)
        {
        }
    }
}
