/*
 * Declares one collection editor per PlotLab collection type, each a closed
 * VCLCustomCollectionEditor over a collection type and the item type it stores. None adds members.
 * Every constructor passes its Type argument unchanged to the base, so all editing logic lives in
 * the generic base and these classes only fix the two type arguments. A new collection needs one
 * more subclass of the same shape, with the item argument matching the element type the collection
 * really holds.
 */
using System;
using Ixvotix.PlotLab;
using Vcl;

namespace Ixvotix.PlotLab
{
    /// <summary>
    /// The item argument is ScopeChannelMarker, the element type of ScopeChannelMarkers.
    /// </summary>
    public class ScopeChannelMarkersCollectionEditor : VCLCustomCollectionEditor<ScopeChannelMarkers, ScopeChannelMarker>
    {
        /// <summary>
        /// This is the only constructor, so whoever creates the editor must supply the type.
        /// </summary>
        public ScopeChannelMarkersCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class DisplayCursorChannelLinksCollectionEditor : VCLCustomCollectionEditor<DisplayCursorChannelLinks, DisplayCursorChannelLink>
    {
        public DisplayCursorChannelLinksCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Scope cursor links use their own ScopeCursorLink item, unlike WaterfallCursorLinks further
    /// down, which holds DisplayCursorLink.
    /// </summary>
    public class ScopeCursorLinksCollectionEditor : VCLCustomCollectionEditor<ScopeCursorLinks, ScopeCursorLink>
    {
        public ScopeCursorLinksCollectionEditor( Type type ) : base( type )
        {
        }

    }

    public class DisplayChannelLinksCollectionEditor : VCLCustomCollectionEditor<DisplayChannelLinks, DisplayChannelLink>
    {
        public DisplayChannelLinksCollectionEditor( Type type ) : base( type )
        {
        }

    }

    public class ScopeCursorsCollectionEditor : VCLCustomCollectionEditor<ScopeCursors, ScopeCursor>
    {
        public ScopeCursorsCollectionEditor( Type type ) : base( type )
        {
        }

    }

    /// <summary>
    /// Y and X axes get separate editors because each axes collection has its own item type.
    /// </summary>
    public class ScopeYAxesCollectionCollectionEditor : VCLCustomCollectionEditor<ScopeYAxesCollection, ScopeYAxesCollectionItem>
    {
        public ScopeYAxesCollectionCollectionEditor( Type type ) : base( type )
        {
        }

    }

    public class ScopeXAxesCollectionCollectionEditor : VCLCustomCollectionEditor<ScopeXAxesCollection, ScopeXAxesCollectionItem>
    {
        public ScopeXAxesCollectionCollectionEditor( Type type ) : base( type )
        {
        }

    }

    public class ScopeChannelsCollectionEditor : VCLCustomCollectionEditor<ScopeChannels, ScopeChannel>
    {
        public ScopeChannelsCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Waterfall markers hold DisplayMarker items rather than a Waterfall-prefixed type, so the
    /// item argument does not follow the collection's prefix.
    /// </summary>
    public class WaterfallMarkersCollectionEditor : VCLCustomCollectionEditor<WaterfallMarkers, DisplayMarker>
    {
        public WaterfallMarkersCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Marker groups do have a Waterfall-prefixed item type, WaterfallMarkerGroup.
    /// </summary>
    public class WaterfallMarkerGroupsCollectionEditor : VCLCustomCollectionEditor<WaterfallMarkerGroups, WaterfallMarkerGroup>
    {
        public WaterfallMarkerGroupsCollectionEditor( Type type ) : base( type )
        {
        }

    }

    /// <summary>
    /// Uses DisplayTextLabel items, whereas ScopeTextLabels below stores ScopeTextLabel.
    /// </summary>
    public class WaterfallTextLabelsCollectionEditor : VCLCustomCollectionEditor<WaterfallTextLabels, DisplayTextLabel>
    {
        public WaterfallTextLabelsCollectionEditor( Type type ) : base( type )
        {
        }

    }

    public class WaterfallCursorsCollectionEditor : VCLCustomCollectionEditor<WaterfallCursors, WaterfallCursor>
    {
        public WaterfallCursorsCollectionEditor( Type type ) : base( type )
        {
        }

    }

    /// <summary>
    /// Holds DisplayCursorLink items, not a Waterfall-prefixed link type.
    /// </summary>
    public class WaterfallCursorLinksCollectionEditor : VCLCustomCollectionEditor<WaterfallCursorLinks, DisplayCursorLink>
    {
        public WaterfallCursorLinksCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Zones and elliptic zones are separate collections with separate item types, DisplayZone and
    /// DisplayEllipticZone, so each gets its own editor.
    /// </summary>
    public class DataDisplayZonesCollectionEditor : VCLCustomCollectionEditor<DataDisplayZones, DisplayZone>
    {
        public DataDisplayZonesCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class DataDisplayEllipticZonesCollectionEditor : VCLCustomCollectionEditor<DataDisplayEllipticZones, DisplayEllipticZone>
    {
        public DataDisplayEllipticZonesCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class DisplayZoneChannelLinksCollectionEditor : VCLCustomCollectionEditor<DisplayZoneChannelLinks, DisplayZoneChannelLink>
    {
        public DisplayZoneChannelLinksCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// The DataChart zone editors mirror the DataDisplay pair above, but with chart-specific items:
    /// DataChartZone and DataChartEllipticZone.
    /// </summary>
    public class DataChartZonesCollectionEditor : VCLCustomCollectionEditor<DataChartZones, DataChartZone>
    {
        public DataChartZonesCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class DataChartEllipticZonesCollectionEditor : VCLCustomCollectionEditor<DataChartEllipticZones, DataChartEllipticZone>
    {
        public DataChartEllipticZonesCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Scope markers and marker groups parallel the Waterfall pair, with Scope-prefixed items in
    /// both.
    /// </summary>
    public class ScopeMarkersCollectionEditor : VCLCustomCollectionEditor<ScopeMarkers, ScopeMarker>
    {
        public ScopeMarkersCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class ScopeMarkerGroupsCollectionEditor : VCLCustomCollectionEditor<ScopeMarkerGroups, ScopeMarkerGroup>
    {
        public ScopeMarkerGroupsCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Like the axis and legend group editors, this one works on a type named ...Collection whose
    /// items are named ...CollectionItem.
    /// </summary>
    public class DisplayTitleCollectionCollectionEditor : VCLCustomCollectionEditor<DisplayTitleCollection, DisplayTitleCollectionItem>
    {
        public DisplayTitleCollectionCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class ScopeTextLabelsCollectionEditor : VCLCustomCollectionEditor<ScopeTextLabels, ScopeTextLabel>
    {
        public ScopeTextLabelsCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Zone points have their own collection editor, separate from the zone editors above.
    /// </summary>
    public class DisplayZonePointsCollectionEditor : VCLCustomCollectionEditor<DisplayZonePoints, DisplayZonePoint>
    {
        public DisplayZonePointsCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Custom legend items and legend groups are separate collections, each with its own editor.
    /// </summary>
    public class CustomLegendItemsCollectionEditor : VCLCustomCollectionEditor<CustomLegendItems, CustomLegendItem>
    {
        public CustomLegendItemsCollectionEditor( Type type ) : base( type )
        {
        }
    }

    public class LegendGroupCollectionCollectionEditor : VCLCustomCollectionEditor<LegendGroupCollection, LegendGroupCollectionItem>
    {
        public LegendGroupCollectionCollectionEditor( Type type ) : base( type )
        {
        }
    }

    /// <summary>
    /// Level display colors hold LevelDisplayColor items. The constructor passes the type through
    /// like every other editor here.
    /// </summary>
    public class LevelDisplayColorsCollectionEditor : VCLCustomCollectionEditor<LevelDisplayColors, LevelDisplayColor>
    {
        public LevelDisplayColorsCollectionEditor( Type type ) : base( type )
        {
        }
    }
}
