/*
 * Describes one item drawn over the graph: a text label at a pixel Location, or a line between two
 * pixel points. MaximGraphBackend.DrawOverlays reads these properties and writes back
 * _renderedRectangle.
 */
using System;
using System.Drawing;
using AlraVio.Support;

namespace QuasaTra.Support
{
    public class Overlay
    {
        public string Name { get; set; }

        public TextLayoutHelper.eTextRectPosition TextRectPosition { get; set; }


        [Flags]
        public enum eParentOffsetType
        {
            eOffsetX = 0x1,
            eOffsetY = 0x2,
        }

        public enum eType
        {
            eLabel,
            eLine,
        }


        public enum eShadowPosition
        {
            eOneOClock,
            eFourOClock,
            eSevenOClock,
            eElevenOClock,
        }



        public eType TypeOfOverlay { get; set; }

        //-----Label
        public string Text { get; set; }
        public Point Location { get; set; }


        //-----Line
        public Point LineFromPoint { get; set; }
        public Point LineToPoint { get; set; }


        public Overlay ParentOffset { get; set; }
        public eParentOffsetType ParentOffsetType { get; set; }

        /// <summary>
        /// Set by DrawOverlays to a label's final rectangle, even when the text was culled.
        /// </summary>
        public Rectangle _renderedRectangle { get; set; }

        public bool Shadow { get; set; }
        public Color ShadowColor { get; set; }
        public eShadowPosition ShadowPosition { get; set; }


        public Point GetParentOffset()
        {
            int x = 0, y = 0;
            for (Overlay parentIterator = this.ParentOffset; parentIterator != null; parentIterator = parentIterator.ParentOffset)
            {

            }
            return new Point(x, y);
        }


        /// <summary>
        /// Defaults to false, so a new overlay is not drawn until this is set.
        /// </summary>
        public bool IsVisible { get; set; }

        public Font font { get; set; }


        /// <summary>
        /// Defaults to true; a line whose start X falls outside the graph's horizontal span is then
        /// skipped.
        /// </summary>
        public bool CullOutGraphBoundaries { get; set; }

        /// <summary>
        /// Defaults to false; when set, the line is clipped to ClipRectangle before drawing.
        /// </summary>
        public bool ClipOnRectangleBountries { get; set; }
        public Rectangle ClipRectangle { get; set; }

        public Overlay()
        {
            CullOutGraphBoundaries = true;
            ClipOnRectangleBountries = false;
        }
    }
}
