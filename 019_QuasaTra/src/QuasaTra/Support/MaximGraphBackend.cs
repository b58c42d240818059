/*
 * Renders a line graph with GDI+ into a client rectangle. Draw first reserves padding for the
 * title and axis labels, then draws the axis grid, ticks, labels and scroll bars, then either the
 * single Series or every entry of SeriesList, and finally the overlays, with PreDrawOverlay raised
 * before them and PostRenderHandler after. Data values become pixels by subtracting the axis
 * minimum, scaling by graph size over axis span, and flipping Y so that larger values sit higher.
 * DrawSeries also writes rendering state back onto the series and its points. The property setters
 * keep one SeriesInfo shared with the axis, and DrawAxis reads it to size the scroll bars.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using AlraVio;
using AlraVio.Support;

namespace QuasaTra.Support
{
    public class MaximGraphBackend
    {

        /// <summary>
        /// GetGraphArea overwrites all four pads on every call from the visibility flags, so values
        /// assigned here or in the constructor last only until the first Draw.
        /// </summary>
        public int PadOffsetForAxisTop { get; set; } // 25;
        public int PadOffsetForAxisBottom { get; set; } // 57;
        public int PadOffsetForAxisLeft { get; set; } // 57;
        public int PadOffsetForAxisRight { get; set; } // 0;

        /// <summary>
        /// These flags set the padding in GetGraphArea. VisibleXLabel and VisibleYLabel also decide
        /// whether DrawAxis draws the axis labels, while VisibleTitle affects only the top padding.
        /// </summary>
        public bool VisibleXLabel { get; set; }
        public bool VisibleYLabel { get; set; }
        public bool VisibleTitle { get; set; }
        public bool VisibleXScroll { get; set; }
        public bool VisibleYScroll { get; set; }

        /// <summary>
        /// Set by DesignModeExampleGraphInit so that the example axis is built only once per
        /// instance.
        /// </summary>
        bool designModeGraphInitFlag;
        Series _series;
        AxisInfo _axis;
        List<Series> _seriesList;


        /// <summary>
        /// Gates the whole DrawAxis call in Draw, so turning it off also drops the title, labels,
        /// ticks, scroll bars and frame, not just the grid lines.
        /// </summary>
        public bool DrawGrid { get; set; }

        //colors
        Color colorMinor = ColorString.Parse("e9e9f9");
        /// <summary>
        /// Parsed once per instance. colorMinor colours minor grid lines, colorMajor colours major
        /// ones, and colorTick is used for ticks, tick labels, titles, the frame and overlays.
        /// </summary>
        Color colorMajor = ColorString.Parse("beccd5");
        Color colorTick = ColorString.Parse("606060");
        Color colorGraphText = ColorString.Parse("797979");
        Color axisLabelColor = Color.FromArgb(70, 70, 70);

        /// <summary>
        /// A single instance: the Series, SeriesList and Axis setters place series references in it
        /// and hand it to the axis, and DrawAxis divides axis spans by its XSpan and YSpan to
        /// decide scroll bar visibility.
        /// </summary>
        SeriesInfo seriesInfo = new SeriesInfo();

        /// <summary>
        /// Both lists start empty, and Series and Axis start null. Draw copes with a null Axis only
        /// while no series is present, because DrawAxis returns on null but DrawSeries reads the
        /// axis ranges.
        /// </summary>
        public MaximGraphBackend()
        {
            Overlays = new List<Overlay>();
            SeriesList = new List<Series>();
            PadOffsetForAxisTop = 25;
            PadOffsetForAxisBottom = 57;
            PadOffsetForAxisLeft = 57;
            PadOffsetForAxisRight = 0;
            DrawGrid = true;
        }

        /// <summary>
        /// Builds an example axis: X 0..100 and Y -5..5, with a major grid line every 5 units and a
        /// minor one every 1 on X, and every 1 and 0.2 on Y, so every fifth minor line is major on
        /// both axes. Assigning Axis runs its setter, which links the shared SeriesInfo.
        /// </summary>
        public void DesignModeExampleGraphInit()
        {
            if (designModeGraphInitFlag)
                return;

            Axis = new AxisInfo();
            Axis.AxisXMin = 0;
            Axis.AxisXMax = 100;

            Axis.axisY[0] = new AxisY();
            Axis.axisY[0].AxisYMin = -5;
            Axis.axisY[0].AxisYMax = 5;
            Axis.Title = "Title";
            Axis.XAxis_Label = "X Axis Label";
            Axis.YAxis_Label = "Y Axis Label";
            Axis.DisplayLimitXMin = 0;
            Axis.DisplayLimitXMax = 1000;
            Axis.DisplayLimitYMin = -10;
            Axis.DisplayLimitYMax = 10;
            Axis.ShowXAxis = false;
            Axis.ShowYAxis = false;

            Axis.DrawAxisXTicks = true;
            Axis.MinorTickLength = 4.0F;
            Axis.MajorTickLength = 8.0F;
            Axis.DrawAxisYTicks = true;
            Axis.GridYMajor = 1;
            Axis.GridYMinor = 0.2;
            Axis.GridXMajor = 5;
            Axis.GridXMinor = 1;

            designModeGraphInitFlag = true;
        }


        /// <summary>
        /// The area inside the padding. For a 400x300 client at (0,0) with title and both labels
        /// visible, it returns (57, 25, 342, 217). The extra -1 makes the 1-pixel frame, which
        /// covers Width+1 pixels, end on client pixel 399. It also writes back the four Pad
        /// properties.
        /// </summary>
        public Rectangle GetGraphArea(Rectangle clientRectangle)
        {
            if (VisibleTitle)
                PadOffsetForAxisTop = 25;
            else
                PadOffsetForAxisTop = 0;

            if (VisibleXLabel)
                PadOffsetForAxisBottom = 57;
            else
                PadOffsetForAxisBottom = 0;

            if (VisibleYLabel)
                PadOffsetForAxisLeft = 57;
            else
                PadOffsetForAxisLeft = 0;

            PadOffsetForAxisRight = 0;

            Rectangle graphRect = new Rectangle(
            clientRectangle.X + PadOffsetForAxisLeft,
            clientRectangle.Y + PadOffsetForAxisTop,
            clientRectangle.Width - PadOffsetForAxisLeft - PadOffsetForAxisRight - 1,
            clientRectangle.Height - PadOffsetForAxisTop - PadOffsetForAxisBottom - 1);

            return graphRect;
        }


        /// <summary>
        /// Order matters: the grid goes first so series lines paint over it, and overlays go after
        /// the series. When Series is non-null, SeriesList is not drawn at all.
        /// </summary>
        public void Draw(Graphics graphics, Rectangle clientRectangle)
        {
            graphics.SmoothingMode = SmoothingMode.HighQuality;

            Rectangle graphRect = GetGraphArea(clientRectangle);

            if (DrawGrid)
                DrawAxis(graphics, Axis, graphRect);
            if (Series != null)
                DrawSeries(graphics, Series, Axis, graphRect);
            else if(this.SeriesList!=null && this.SeriesList.Count>0)
            {
                foreach (var series in this.SeriesList)
                {
                    DrawSeries(graphics, series, Axis, graphRect);
                }
            }

            // Raised with null event args just before overlays are drawn, so a handler can still
            // change Overlays for this frame.
            if (PreDrawOverlay != null)
                PreDrawOverlay(this, null);


            DrawOverlays(graphics, Axis, graphRect, Overlays);

            if (PostRenderHandler != null)
                PostRenderHandler();
        }



        /// <summary>
        /// Draws visible overlays in list order, so later ones paint over earlier ones. Labels and
        /// lines both use colorTick, and any other overlay type is ignored.
        /// </summary>
        void DrawOverlays(Graphics graphics, AxisInfo axisInfo, Rectangle graphRect, List<Overlay> Overlays)
        {
            double graphWidth = graphRect.Width;
            double graphHeight = graphRect.Height;
            int graphOffsetX = graphRect.X;
            int graphOffsetY = graphRect.Y;


            foreach (Overlay overlay in Overlays)
            {
                if (overlay.IsVisible)
                {

                    if (overlay.TypeOfOverlay == Overlay.eType.eLabel)
                    {
                        using (SolidBrush labelColorBrush = new SolidBrush(this.colorTick))
                        {
                            // The text rectangle is placed from Location according to
                            // TextRectPosition, then shifted by GetParentOffset.
                            Rectangle overlayTextRect = TextLayoutHelper.BuildTextRectangle(
                                graphics, axisInfo.AxisFont, overlay.Text, overlay.Location, overlay.TextRectPosition);

                            overlayTextRect.Offset(overlay.GetParentOffset());

                            //draw text, but cull off portion that goes beyond the left side (for instance when text is to be displayed below the minimum; because of culling issues, the result is that it comes into the illustration
                            if (overlayTextRect.Right < graphOffsetX+graphWidth)     //right side
                            {
                                // A per-overlay font, when non-null, replaces the axis font.
                                Font font = axisInfo.AxisFont;
                                if (overlay.font != null)
                                    font = overlay.font;
                                graphics.DrawString(overlay.Text, font, labelColorBrush, overlayTextRect);
                            }

                            // Recorded even when the text was not drawn because it crossed the
                            // right edge.
                            overlay._renderedRectangle = overlayTextRect;
                        }
                    }

                    if (overlay.TypeOfOverlay == Overlay.eType.eLine)
                    {
                        using (Pen overlayPen = new Pen(this.colorTick))
                        {

                            if (overlay.CullOutGraphBoundaries)
                            {
                                // Only the start point's X is tested against the graph's
                                // horizontal span; the end point and Y are not. The continue moves
                                // to the next overlay, and the using block still disposes the pen.
                                if (overlay.LineFromPoint.X > graphOffsetX + graphWidth)
                                    continue;
                                if (overlay.LineFromPoint.X < graphOffsetX)
                                    continue;
                            }

                            if (overlay.ClipOnRectangleBountries)
                            {

                                // Clipping uses the overlay's own ClipRectangle, not the graph
                                // area. If ClipLine returns null or fewer than two points, nothing
                                // is drawn.
                                PointDType p0 = new PointDType(overlay.LineFromPoint.X ,overlay.LineFromPoint.Y);
                                PointDType p1 = new PointDType(overlay.LineToPoint.X, overlay.LineToPoint.Y);
                                List<PointDType> clippedLine = _CCGraphHelper.ClipLine(p0,p1, overlay.ClipRectangle);
                                if (clippedLine != null)
                                {
                                    if (clippedLine.Count >= 2)
                                    {
                                        graphics.DrawLine(overlayPen, clippedLine[0].ToPointF(),clippedLine[1].ToPointF());
                                        if (overlay.Shadow)
                                            using (Pen shadowPen = new Pen(Color.FromArgb(200, 200, 200)))
                                            {
                                                // The shadow is the same segment shifted one pixel
                                                // up and left. ResetTransform afterwards clears
                                                // every transform on graphics, not just this offset.
                                                graphics.TranslateTransform(-1,-1);
                                                graphics.DrawLine(shadowPen, clippedLine[0].ToPointF(),clippedLine[1].ToPointF());
                                                graphics.ResetTransform();
                                            }
                                    }
                                }
                            }
                            else
                            {// just draw line without regard to limits
                                graphics.DrawLine(overlayPen, overlay.LineFromPoint, overlay.LineToPoint);
                                using(Pen shadowPen = new Pen(Color.FromArgb(200, 200, 200)))
                                {
                                    graphics.TranslateTransform(-1, -1);
                                    graphics.DrawLine(shadowPen, overlay.LineFromPoint, overlay.LineToPoint);
                                    graphics.ResetTransform();
                                }
                            }
                        }
                    }
                }
            }
        }


        //Draw Series (Line Graph)
        void DrawSeries(Graphics graphics, Series series, AxisInfo axisInfo, Rectangle graphRect)
        {
            // For the example axis X 0..100 on a graph 300 wide at X=50, scaleX is 3, so x=20 maps
            // to pixel 110. For Y -5..5 on a graph 200 high at Y=25, scaleY is 20, so y=2 gives
            // (2+5)*20=140, then 200-140=60, then 60+25=85.
            double graphWidth = graphRect.Width;
            double graphHeight = graphRect.Height;
            double graphOffsetX = graphRect.X;
            double graphOffsetY = graphRect.Y;

            double axisXMin = axisInfo.AxisXMin;
            double axisXMax = axisInfo.AxisXMax;
            double axisXSpan = axisXMax - axisXMin;

            // The series' AxisIndex chooses which Y axis scales it, while the grid in DrawAxis
            // always uses axisY[0].
            double axisYMin = axisInfo.axisY[series.AxisIndex].AxisYMin;
            double axisYMax = axisInfo.axisY[series.AxisIndex].AxisYMax;
            double axisYSpan = axisYMax - axisYMin;

            double scaleX = graphWidth / axisXSpan;
            double scaleY = graphHeight / axisYSpan;

            PointDType screenSpacePoint0 = new PointDType(), screenSpacePoint1 = new PointDType(); //temporaries

            //compute origin
            int x0 = (int)((0 - axisXMin) * scaleX);
            // ScreenSpaceOrigin is the pixel of data point (0,0), found with the same mapping as
            // the points; it can lie outside graphRect. With the numbers above it is (50, 125).
            int y0 = (int)((0 - axisYMin) * scaleY);
            y0 = (int)(graphHeight - y0);
            x0 = (int)(x0 + graphOffsetX);      //offset to correct window location
            y0 = (int)(y0 + graphOffsetY);      //offset to correct window location
            series.ScreenSpaceOrigin = new Point(x0, y0);

            // -1 means no segment has been processed. Both stay -1 when the series has fewer than
            // two points or every segment lies left of the axis minimum.
            series.DisplayedIndexMin = -1;
            series.DisplayedIndexMax = -1;

            //For displaying a range of indices.

            using (Pen seriesPen = new Pen(series.seriesColor, 1))
            {
                // Each iteration handles the segment from point i to point i+1, so interior points
                // are mapped twice with identical results.
                for (int i = 0; i < (series.Data.Count - 1); i++)
                {
                    // Only segments wholly left of axisXMin are skipped early; segments right of
                    // axisXMax are still mapped and left to the clipper. Skipped segments do not
                    // move the displayed index range.
                    if ((series.Data[i].x < axisXMin) && (series.Data[i + 1].x < axisXMin))
                    {
                        series.Data[i].IsRenderedVisible = false;
                        series.Data[i].RenderedNotVisibleEdge = XYPair.eRenderedNotVisibleEdge.eLeftEdge;
                        
                        series.Data[i + 1].IsRenderedVisible = false;
                        series.Data[i + 1].RenderedNotVisibleEdge = XYPair.eRenderedNotVisibleEdge.eLeftEdge;
                        continue;
                    }


                    // Both values are segment start indices. With 10 points where points 0-2 are
                    // below axisXMin, segments 0-1 and 1-2 are skipped, so Min becomes 2 and Max
                    // becomes 8, not 9.
                    if (series.DisplayedIndexMin == -1)
                    {
                        series.DisplayedIndexMin = i;
                    }

                    series.DisplayedIndexMax = i;


                    screenSpacePoint0.X = (series.Data[i].x - axisXMin) * scaleX;
                    screenSpacePoint0.Y = (series.Data[i].y - axisYMin) * scaleY;
                    screenSpacePoint0.Y = (graphHeight - screenSpacePoint0.Y);
                    screenSpacePoint0.X = (screenSpacePoint0.X + graphOffsetX);      //offset to correct window location
                    screenSpacePoint0.Y = (screenSpacePoint0.Y + graphOffsetY);      //offset to correct window location

                    screenSpacePoint1.X = (series.Data[i + 1].x - axisXMin) * scaleX;
                    screenSpacePoint1.Y = (series.Data[i + 1].y - axisYMin) * scaleY;
                    screenSpacePoint1.Y = (graphHeight - screenSpacePoint1.Y);
                    screenSpacePoint1.X = (screenSpacePoint1.X + graphOffsetX);      //offset to correct window location
                    screenSpacePoint1.Y = (screenSpacePoint1.Y + graphOffsetY);      //offset to correct window location



                    // The cast truncates toward zero, so the stored pixel can differ by one from
                    // where the clipped line is actually drawn.
                    series.Data[i].RenderedPointX = (int)screenSpacePoint0.X;
                    series.Data[i].RenderedPointY = (int)screenSpacePoint0.Y;

                    // Rectangle.Contains excludes the right and bottom edges, so a point exactly
                    // on graphRect.Right or Bottom counts as not visible.
                    series.Data[i].IsRenderedVisible = graphRect.Contains((int)screenSpacePoint0.X, (int)screenSpacePoint0.Y);

                    if(!series.Data[i].IsRenderedVisible)
                    {
                        FindEdgeCulledOut(series.Data[i], graphRect);
                    }


                    
                    series.Data[i + 1].RenderedPointX = (int)screenSpacePoint1.X;
                    series.Data[i + 1].RenderedPointY = (int)screenSpacePoint1.Y;
                    
                    series.Data[i + 1].IsRenderedVisible = graphRect.Contains((int)screenSpacePoint1.X, (int)screenSpacePoint1.Y);

                    if(!series.Data[i + 1].IsRenderedVisible)
                    {
                        FindEdgeCulledOut(series.Data[i + 1], graphRect);
                    }


                    // Segments are clipped to graphRect in screen space, and a null result draws
                    // nothing. A linePattern not listed in the switch keeps whatever dash style
                    // the pen had from the previous segment.
                    List<PointDType> clippedLine = _CCGraphHelper.ClipLine(screenSpacePoint0, screenSpacePoint1, graphRect);
                    if (clippedLine != null)
                    {
                        switch (series.linePattern)
                        {
                            case _CCGraphHelper.LinePattern.Dash: seriesPen.DashStyle = DashStyle.Dash; break;
                            case _CCGraphHelper.LinePattern.Dot: seriesPen.DashStyle = DashStyle.Dot; break;
                            case _CCGraphHelper.LinePattern.DashDot: seriesPen.DashStyle = DashStyle.DashDot; break;
                            case _CCGraphHelper.LinePattern.DashDotDot: seriesPen.DashStyle = DashStyle.DashDotDot; break;
                            case _CCGraphHelper.LinePattern.Solid: seriesPen.DashStyle = DashStyle.Solid; break;
                        }
                        
                        // An exception from drawing this one segment is discarded, and the loop
                        // continues with the next.
                        try
                        {
                            graphics.DrawLine(seriesPen, clippedLine[0].ToPointF(), clippedLine[1].ToPointF());
                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Only the horizontal edges are recorded. A point that fails Contains just vertically, or
        /// lies exactly on Right, keeps whatever edge value it already had.
        /// </summary>
        void FindEdgeCulledOut(XYPair xYPair, Rectangle graphRect)
        {
            if(xYPair.RenderedPointX < graphRect.Left)
            {
                xYPair.RenderedNotVisibleEdge = XYPair.eRenderedNotVisibleEdge.eLeftEdge;
            }
            if(xYPair.RenderedPointX > graphRect.Right)
            {
                xYPair.RenderedNotVisibleEdge = XYPair.eRenderedNotVisibleEdge.eRightEdge;
            }
        }
        void DrawAxis(Graphics graphics, Series series, Rectangle graphRect)
        {
        }

        //Draw Axis Grid (default, if not seriesDraw)
        void DrawAxis(Graphics graphics, AxisInfo axisInfo, Rectangle graphRect)
        {
            // Draws, in this order: title, axis labels, the X grid with its ticks, labels and
            // horizontal scroll bar, the same for Y with a vertical scroll bar, the queued major
            // lines, and the frame. A null graphics or axis draws nothing.
            if (graphics == null)
                return;

            if (axisInfo == null)
                return;

            double graphWidth = graphRect.Width;
            double graphHeight = graphRect.Height;
            int graphOffsetX = graphRect.X;
            int graphOffsetY = graphRect.Y;

            double axisXMin = axisInfo.AxisXMin;
            double axisXMax = axisInfo.AxisXMax;
            double axisXSpan = axisXMax - axisXMin;
            // A zero span is replaced by 1 so that the scale divisions below stay finite.
            if (axisXSpan == 0)
                axisXSpan = 1;

            double axisYMin = axisInfo.axisY[0].AxisYMin;
            double axisYMax = axisInfo.axisY[0].AxisYMax;
            double axisYSpan = axisYMax - axisYMin;
            if (axisYSpan == 0)
                axisYSpan = 1;

            double scaleX = graphWidth / axisXSpan;
            double scaleY = graphHeight / axisYSpan;


            //title
            using (SolidBrush axisLabelBrush = new SolidBrush(this.colorTick))
            {
                float titleOffset = 5.0F;
                SizeF titleSize = graphics.MeasureString(axisInfo.Title, axisInfo.AxisFont);
                // The title sits in a band whose bottom is 5 px above the graph's top edge,
                // clipped to the graph width.
                RectangleF titleRect = new RectangleF(graphOffsetX, graphOffsetY - titleSize.Height - titleOffset, (float)graphWidth, titleSize.Height);
                graphics.DrawString(axisInfo.Title, axisInfo.AxisFont, axisLabelBrush, titleRect);
            }


            StringFormat labelFormat = new StringFormat();
            labelFormat.Alignment = StringAlignment.Center;
            labelFormat.LineAlignment = StringAlignment.Center;

            if (VisibleXLabel)
            {
                //x label
                float XAxis_LabelOffset = 30.0F;
                SizeF xLabelSize = graphics.MeasureString(axisInfo.XAxis_Label, axisInfo.AxisFont);
                float left = graphOffsetX;
                // The X label is centred horizontally over the graph, starting MajorTickLength +
                // 30 px below its bottom edge.
                float top = graphOffsetY + (float)graphHeight + axisInfo.MajorTickLength + XAxis_LabelOffset;
                float right = left + (float)graphWidth;
                float bottom = top + xLabelSize.Height;
                RectangleF xLabelRect = RectangleF.FromLTRB(left, top, right, bottom);

                using (SolidBrush axisLabelBrush = new SolidBrush(this.colorTick))
                    graphics.DrawString(axisInfo.XAxis_Label, axisInfo.AxisFont, axisLabelBrush, xLabelRect, labelFormat);
            }

            if (VisibleYLabel)
            {
                //y label
                float axis_labelOffset = 20.0F;
                SizeF yLabelSize = graphics.MeasureString(axisInfo.YAxis_Label, axisInfo.AxisFont); //get size of text 
                // The rectangle is centred on the origin so that rotation turns the text about its
                // own centre.
                float yRectLeft = -yLabelSize.Width / 2.0F;
                float yRectTop = -(yLabelSize.Height / 2.0F);
                float yRectRight = yLabelSize.Width / 2.0F;
                float yRectBottom = (yLabelSize.Height / 2.0F);
                RectangleF yLabelRect = RectangleF.FromLTRB(yRectLeft, yRectTop, yRectRight, yRectBottom);
                labelFormat.FormatFlags = StringFormatFlags.NoClip;
                using (SolidBrush axisLabelBrush = new SolidBrush(this.colorTick))
                {
                    // Transforms are prepended, so translate applies before rotation: local (tx,
                    // ty) lands at screen (ty, -tx). For a graph at X 57, Y 25, height 217, with
                    // tick 8 and label height 15, the label centre is at (14, 133.5) and the text
                    // reads bottom to top.
                    graphics.RotateTransform(270f);
                    float translateX = -graphOffsetY - (float)graphHeight / 2;
                    float translateY = graphOffsetX - axisInfo.MajorTickLength - yLabelSize.Height - axis_labelOffset;
                    graphics.TranslateTransform(translateX, translateY);
                    graphics.DrawString(axisInfo.YAxis_Label, axisInfo.AxisFont, axisLabelBrush, yLabelRect, labelFormat);

                    // Clears every transform on graphics, including any the caller had set.
                    graphics.ResetTransform();
                }
            }
            //////////////////////// do grid for x ///////////////////////////////////////////////////////////////


            //initialize 'to-draw-later' queue; create tuples of information: X, Y0, Y1 ...
            List<queueElementMajorLine> majorLines = new List<queueElementMajorLine>();

            // Grid bounds round outward to multiples of GridXMinor; with min 3.5, max 47.2 and
            // minor 1, lines run from 3 to 48. Lines at or past the edges are culled below.
            double o = Math.Floor(axisXMin / axisInfo.GridXMinor);
            double firstMinorGridLineX = axisInfo.GridXMinor * o;
            
            o = Math.Ceiling(axisXMax / axisInfo.GridXMinor);
            double lastMinorGridLineX = axisInfo.GridXMinor * o;

            //Bool indicating whether line is major
            bool majorLine = false;

            //If we're drawing ticks, the majorLine bool gets set in this first loop below. If not, it gets set in the loop below it.
            if(axisInfo.DrawAxisXTicks || axisInfo.DrawGrid)
            {
                // Horizontal scroll bar visibility is updated only when ticks or grid are enabled;
                // otherwise it keeps its previous state.
                RectangleF horizontalTicksSpace = RectangleF.Empty;

                // The ratio compares the axis's own span property with the data's span. With axis
                // span 100 and data span 400 it is 0.25, so the bar is shown at a quarter size; at
                // 1 or more the whole data range fits and the bar is hidden.
                double ratio = axisInfo.AxisXSpan/seriesInfo.XSpan;
                float ratioFloat = (float)ratio;
                if(ratioFloat >=1) //no scroll bar
                {
                    axisInfo.narrowHScrollBar.Visible = false;
                }
                else// yes scroll bar
                {
                    axisInfo.narrowHScrollBar.Visible = true;
                }

                if (axisInfo.narrowHScrollBar.Visible)
                {
                    // With the bar shown, the tick band moves down by ScrollBarWidth, and the bar
                    // fills the strip directly under the graph's bottom edge.
                    horizontalTicksSpace = new RectangleF(graphOffsetX, (float)(graphOffsetY + graphHeight + axisInfo.narrowHScrollBar.ScrollBarWidth), (float)graphWidth, axisInfo.MajorTickLength);

                    axisInfo.narrowHScrollBar.ScrollBarSizeRatio = ratioFloat;
                    Rectangle hscrollRectangle = new Rectangle((int)horizontalTicksSpace.X, (int)horizontalTicksSpace.Y-axisInfo.narrowHScrollBar.ScrollBarWidth, (int)horizontalTicksSpace.Width, axisInfo.narrowHScrollBar.ScrollBarWidth);
                    axisInfo.narrowHScrollBar.ControlRectangle = hscrollRectangle;
                    axisInfo.narrowHScrollBar.Draw(graphics);
                }
                else
                {
                    horizontalTicksSpace = new RectangleF(graphOffsetX, (float)(graphOffsetY + graphHeight), (float)graphWidth, axisInfo.MajorTickLength);
                }

                //The axis is drawn with a minor grid value that subdivides into major gridpoints.
                double step = axisInfo.GridXMinor;
                double axisMajor = axisInfo.GridXMajor;
                for (double axisPositionX = firstMinorGridLineX; axisPositionX <= lastMinorGridLineX; axisPositionX += step)
                {

                    //Draw
                    float y0 = (float)graphOffsetY;
                    float y1 = (float)(graphOffsetY + graphHeight);
                    // With axis 0..100 on a graph 342 wide at X 57, position 50 maps to 50*3.42+57
                    // = 228.
                    float x1 = (float)((axisPositionX - axisXMin) * scaleX) + graphOffsetX, x0 = x1;

                    Color lineColor = colorMinor;
                    // Positions build up by repeated addition of a double step, so they are rounded
                    // to 8 decimals before the multiple-of-GridXMajor test. A multiple gets the
                    // major colour, a major tick and a label.
                    double rounded = Math.Round(axisPositionX, 8);
                    // With GridXMinor 1 and GridXMajor 5, positions 0, 5, 10 and so on are major.
                    if (rounded % axisMajor == 0)
                        majorLine = true;
                    else
                        majorLine = false;

                    //pen main
                    if (majorLine)
                        lineColor = colorMajor;

                    //cull out lines outside display surface
                    if ((x0 <= graphOffsetX) || (x0 >= (graphOffsetX + graphWidth)))
                        continue;

                    // Minor lines are drawn at once, 2 px wide. Major lines are queued and drawn
                    // after the minor lines of both axes, so they sit on top wherever lines cross.
                    if (!majorLine)
                    {
                        using (Pen mainPen = new Pen(lineColor, 2))
                        {
                            graphics.DrawLine(mainPen, x0, y0, x1, y1);
                        }
                    }
                    else
                    {//we'll draw the majors last, right about here (i.e. let's just queue them up)
                        majorLines.Add(new queueElementMajorLine(x0, y0, x1, y1));
                    }

                    if (axisInfo.DrawAxisXTicks)
                    {

                        //pen ticks
                        float tickLength = axisInfo.MinorTickLength;

                        if (majorLine)
                        {
                            tickLength = axisInfo.MajorTickLength;
                        }


                        // Ticks hang downward from the top of the tick band by the minor or major
                        // length.
                        y0 = horizontalTicksSpace.Y;
                        y1 = (float)(y0 + tickLength);

                        using (Pen tickPen = new Pen(this.colorTick, 1))
                        {
                            graphics.DrawLine(tickPen, x0, y0, x1, y1);
                        }
                    }


                    //labels

                    //if it's a major tick, create a label for it
                    if (majorLine)
                    {
                        // Only major positions get labels, showing the rounded value as text. A
                        // label is centred on x0, and its top is MajorTickLength + 5 px below the
                        // top of the tick band. When suppression is on, negative values are left
                        // unlabelled.
                        if (axisInfo.DrawXTickLabels)
                            if ((!axisInfo.SuppressShowingXNegativeValues) || (axisInfo.SuppressShowingXNegativeValues && rounded >= 0))
                            {

                                using (SolidBrush axisLabelBrush = new SolidBrush(this.colorTick))
                                {
                                    float XLabel_Offset = axisInfo.MajorTickLength + 5F;
                                    string ticklabel = String.Format("{0}", rounded);

                                    SizeF Size = graphics.MeasureString(ticklabel, axisInfo.AxisFont);

                                    float Left = x0 - Size.Width / 2;
                                    float Right = x0 + Size.Width / 2;
                                    float Top = horizontalTicksSpace.Top + XLabel_Offset;
                                    float Bottom = Top + Size.Height;

                                    RectangleF Rect = RectangleF.FromLTRB(Left, Top, Right, Bottom);
                                    graphics.DrawString(ticklabel, axisInfo.AxisFont, axisLabelBrush, Rect);
                                }
                            }
                    }
                } //for

            } //draw


            ///////// y ////////


            o = Math.Floor(axisYMin / axisInfo.GridYMinor);
            // The Y bounds are rounded outward the same way as X, using GridYMinor.
            double firstMinorGridLineY = axisInfo.GridYMinor * o;
            
            o = Math.Ceiling(axisYMax / axisInfo.GridYMinor);
            double lastMinorGridLineY = axisInfo.GridYMinor * o;
            

            if(axisInfo.DrawAxisYTicks || axisInfo.DrawGrid)
            {
                RectangleF verticalTicksSpace = RectangleF.Empty;

                // The same visibility rule as the horizontal bar, using axisY[0]'s span against
                // the data's Y span.
                double ratio = axisInfo.axisY[0].AxisYSpan/seriesInfo.YSpan;
                if((float)ratio>=1) //no scroll bar
                {
                    axisInfo.narrowVScrollBar.Visible = false;
                }
                else// yes scroll bar
                {
                    axisInfo.narrowVScrollBar.Visible = true;
                }

                if(axisInfo.narrowVScrollBar.Visible)
                {
                    // With the bar shown, the tick band moves left by ScrollBarWidth - 1, and the
                    // bar's rectangle starts ScrollBarWidth to the right of the band.
                    verticalTicksSpace = new RectangleF(graphOffsetX-axisInfo.MajorTickLength-axisInfo.narrowVScrollBar.ScrollBarWidth+1, graphOffsetY, axisInfo.MajorTickLength, (float)graphHeight);
                    axisInfo.narrowVScrollBar.ScrollBarSizeRatio = (float)ratio;
                    Rectangle vscrollRectangle = new Rectangle((int)verticalTicksSpace.X+axisInfo.narrowVScrollBar.ScrollBarWidth, (int)verticalTicksSpace.Y, axisInfo.narrowVScrollBar.ScrollBarWidth, (int)verticalTicksSpace.Height);
                    axisInfo.narrowVScrollBar.ClientRectangleF = vscrollRectangle;
                    axisInfo.narrowVScrollBar.Draw(graphics);
                }
                else
                {
                    verticalTicksSpace = new RectangleF(graphOffsetX - axisInfo.MajorTickLength, graphOffsetY, axisInfo.MajorTickLength, (float)graphHeight);
                }

                //the axis is drawn with a minor grid value that subdivides into major gridpoints.
                for (double axisPosition = firstMinorGridLineY; axisPosition <= lastMinorGridLineY; axisPosition += axisInfo.GridYMinor)
                {
                    //draw
                    float x0 = (float)graphOffsetX;
                    float x1 = (float)(graphOffsetX + graphWidth);
                    // Y is flipped so that larger values sit higher. For axis -5..5 on a graph 200
                    // high at Y 25, position 0 maps to 200 - 100 + 25 = 125.
                    float y1 = -(float)((axisPosition - axisYMin) * scaleY) + (float)graphHeight + graphOffsetY, y0 = y1;

                    Color lineColor = colorMinor;
                    double rounded = Math.Round(axisPosition, 8);
                    if (rounded % axisInfo.GridYMajor == 0)
                        majorLine = true;
                    else
                        majorLine = false;

                    //pen main
                    if (majorLine)
                        lineColor = colorMajor;

                    //cull out lines outside display surface
                    if ((y0 <= graphOffsetY) || ((y0) >= (graphOffsetY + graphHeight)))
                        continue;

                    if (!majorLine)
                    {
                        using (Pen mainPen = new Pen(lineColor, 2))
                        {
                            graphics.DrawLine(mainPen, x0, y0, x1, y1);
                        }
                    }
                    else
                    {//we'll draw the majors last, right about here (i.e. let's just queue them up)
                        majorLines.Add(new queueElementMajorLine(x0, y0, x1, y1));
                    }

                    //pen ticks
                    float tickLength = axisInfo.MinorTickLength;

                    if (majorLine)
                    {
                        tickLength = axisInfo.MajorTickLength;
                    }

                    // Ticks end at the right edge of the tick band and extend left by the minor or
                    // major length.
                    x0 = (float)(verticalTicksSpace.X + verticalTicksSpace.Width - tickLength);
                    x1 = (float)(x0 + tickLength);
                    using (Pen tickPen = new Pen(this.colorTick, 1))
                    {
                        graphics.DrawLine(tickPen, x0, y0, x1, y1);
                    }

                    //draw labels
                    //if it's a major tick, create a label for it
                    if (axisInfo.DrawYTickLabels)
                    {
                        if (majorLine)
                        {
                            if ((!axisInfo.SuppressShowingYNegativeValues) || (Axis.SuppressShowingYNegativeValues && rounded >= 0))
                            {
                                using (SolidBrush axisLabelBrush = new SolidBrush(this.colorTick))
                                {
                                    float YLabel_Offset = axisInfo.MajorTickLength + 5F;

                                    string ticklabel = String.Format("{0}", rounded);

                                    SizeF Size = graphics.MeasureString(ticklabel, axisInfo.AxisFont);

                                    // Without the scroll bar, the band's right edge is
                                    // graphOffsetX, so the label box is exactly the text width and
                                    // ends MajorTickLength + 5 px left of the graph, centred
                                    // vertically on the grid line.
                                    float Left = verticalTicksSpace.Right - Size.Width - YLabel_Offset;
                                    float Right = graphOffsetX - YLabel_Offset;
                                    float Top = (float)y0 - Size.Height / 2;
                                    float Bottom = (float)y0 + Size.Height / 2;

                                    RectangleF Rect = RectangleF.FromLTRB(Left, Top, Right, Bottom);
                                    graphics.DrawString(ticklabel, axisInfo.AxisFont, axisLabelBrush, Rect);
                                }
                            }
                        }
                    }
                } //for
            } //draw


            //process major queues
            using (Pen majorPen = new Pen(colorMajor, 2))
            {
                // Holds the queued major lines from both axes, drawn after every minor line.
                foreach (queueElementMajorLine qe in majorLines)
                {
                    graphics.DrawLine(majorPen, qe.x1, qe.y1, qe.x2, qe.y2);
                }
            }

            //draw axis itself
            using (Pen tickPen = new Pen(colorTick, 1))
            {
                // The frame is drawn last over the ends of the grid lines. DrawRectangle covers
                // Width+1 by Height+1 pixels, which the -1 in GetGraphArea allows for.
                graphics.DrawRectangle(tickPen, graphOffsetX, graphOffsetY, (float)graphWidth, (float)graphHeight);
            }
        }

        internal void OnMouseUp(MouseEventArgs mevent)
        {
            // Forwarded to both scroll bars whenever a series or series list is present. These
            // handlers read Axis without a null test, so Axis must be set first.
            if(this.Series != null || SeriesList!=null)
            {
                Axis.narrowVScrollBar.OnMouseUp(mevent);
                Axis.narrowHScrollBar.OnMouseUp(mevent);
            }
        }

        internal void OnMouseDown(MouseEventArgs mevent)
        {
            if(this.Series != null || SeriesList!=null)
            {
                Axis.narrowVScrollBar.OnMouseDown(mevent);
                Axis.narrowHScrollBar.OnMouseDown(mevent);
            }
        }

        internal bool OnMouseMove(MouseEventArgs mevent)
        {
            // Both scroll bars are called before the results are combined, so each one sees every
            // move. The method returns true if either reports true.
            bool vscrollnd = false;
            bool hscrollnd = false;

            if (this.Series != null || SeriesList!=null)
            {


                if (Axis != null)
                {
                    vscrollnd = Axis.narrowVScrollBar.OnMouseMove(mevent);
                    hscrollnd = Axis.narrowHScrollBar.OnMouseMove(mevent);
                }

            }

            return vscrollnd || hscrollnd;
        }

        /// <summary>
        /// ZoomOut, ZoomIn and ScrollToEnd pass straight through to Axis and need it to be set.
        /// </summary>
        internal void ZoomOut()
        {
            Axis.ZoomOut();
        }

        internal void ZoomIn()
        {
            Axis.ZoomIn();
        }

        internal void ScrollToEnd(Series series)
        {
            Axis.ScrollToEnd(series);
        }

        internal void ClearSeries()
        {
            // Clears only the single Series' data; SeriesList is left as it is.
            if(this.Series!=null)
            {
                this.Series.ClearData();
            }
        }



        public Series Series
        {
            get
            {
                return _series;
            }
            set
            {
                // Putting the series into the shared SeriesInfo and relinking it to Axis means the
                // assignment order of Series and Axis does not matter.
                _series = value;
                seriesInfo.Series = value;

                if (Axis != null)
                    Axis.seriesInfo = seriesInfo;
            }
        }

        public AxisInfo Axis
        {
            get
            {
                return _axis;
            }
            set
            {
                // Any new axis is given the same shared SeriesInfo that the series setters fill.
                _axis = value;
                if (Axis != null)
                {
                    Axis.seriesInfo = seriesInfo;
                }

            }
        }



        public List<Overlay> Overlays { get; set; }

        public MaximGraph.PreDrawOverlayEventHandler PreDrawOverlay { get; set; }

        public MaximGraph.PostRenderHandler PostRenderHandler { get; set; }

        public List<Series> SeriesList
        {
            get
            {
                return _seriesList;
            }
            set
            {
                // No relink is needed here, because once Axis is set it already holds this same
                // SeriesInfo instance.
                _seriesList = value;
                seriesInfo.SeriesList = value;
            }
        }
    }
}
