/*
 * Holds one chart series: a list of x/y points capped at pointBufferSize, plus a running min and
 * max of x and y that the span and bound getters read. Add appends a point, widens the running
 * bounds and then drops the oldest points once the cap is passed. The one-argument Add supplies
 * its own x from a counter that rises by one per call. ClearData empties the list and resets the
 * bounds to their starting values. CalculatedDisplayedRange scans only the index window from
 * DisplayedIndexMin to DisplayedIndexMax, which callers set beforehand, to get the bounds of the
 * visible part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using AlraVio.Support;

namespace AlraVio.Support
{
    public class Series
    {
        public int AxisIndex;
        public int pointBufferSize;

        public System.Drawing.Point ScreenSpaceOrigin { get; set; }
        public int DisplayedIndexMin { get; set; }
        public int DisplayedIndexMax { get; set; }
        /// <summary>
        /// The running bounds start inverted, with min at double.MaxValue and max at
        /// double.MinValue, so the first added point sets both. They are only ever widened, never
        /// recomputed when old points are trimmed, so they cover every point added since the last
        /// ClearData.
        /// </summary>
        private double minX, maxX, minY, maxY;

        public System.Collections.Generic.List<XYPair> Data
        {
            get
            {
                return dataPairList;
            }
        }

        public bool Visible
        {
            set
            {
                if (visible == value) return;
                else visible = value;
            }
            get
            {
                return visible;
            }
        }
        public System.Drawing.Color seriesColor = Color.White;
        public string Name;
        private System.Collections.Generic.List<XYPair> dataPairList = new System.Collections.Generic.List<XYPair>();
        public bool showMarkers = true;
        private bool visible = true;
        public AlraVio._CCGraphHelper.LinePattern linePattern = _CCGraphHelper.LinePattern.Solid;

        /// <summary>
        /// The same two-element array is filled and returned by every CalculatedDisplayedRange
        /// call, so a result a caller holds is overwritten by the next call.
        /// </summary>
        private XYPair[] xyPairDisplayedMinMax = new XYPair[2];
        
        public Series(String name, System.Drawing.Color color,  int bufferSize)
        {
            Name = name;
            seriesColor = color;
            pointBufferSize = bufferSize;
            minX = double.MaxValue;
            maxX = double.MinValue;
            minY = double.MaxValue;
            maxY = double.MinValue;
            DrawSymbolAtPoints = false;
            xyPairDisplayedMinMax[0] = new XYPair();
            xyPairDisplayedMinMax[1] = new XYPair();
        }

        public void ClearData()
        {
            dataPairList.Clear();
            minX = double.MaxValue;
            maxX = double.MinValue;
            minY = double.MaxValue;
            maxY = double.MinValue;
        }

        public XYPair[] CalculatedDisplayedRange()
        {
            double displayedMinX = double.MaxValue;
            double displayedMaxX = double.MinValue;
            double displayedMinY = double.MaxValue;
            double displayedMaxY = double.MinValue;

            // The window is scanned only when both indices are non-negative and DisplayedIndexMax
            // is below Count. Otherwise, or when DisplayedIndexMin exceeds DisplayedIndexMax, the
            // inverted starting values are returned unchanged.
            if (Data.Count >= DisplayedIndexMin && Data.Count > DisplayedIndexMax && DisplayedIndexMin >= 0 && DisplayedIndexMax >=0)
            {
                for (int i = DisplayedIndexMin; i <= DisplayedIndexMax; i++)
                {
                    if (Data[i].x < displayedMinX) displayedMinX = Data[i].x;
                    if (Data[i].x > displayedMaxX) displayedMaxX = Data[i].x;
                    if (Data[i].y < displayedMinY) displayedMinY = Data[i].y;
                    if (Data[i].y > displayedMaxY) displayedMaxY = Data[i].y;
                }
            }

            xyPairDisplayedMinMax[0].x = displayedMinX;
            xyPairDisplayedMinMax[0].y = displayedMinY;
            xyPairDisplayedMinMax[1].x = displayedMaxX;
            xyPairDisplayedMinMax[1].y = displayedMaxY;

            return xyPairDisplayedMinMax;
        }

        /// <summary>
        /// Supplies x for Add(double). ClearData does not reset it, so numbering carries on after a
        /// clear.
        /// </summary>
        double simpleTime = 0;

        public void Add(double time, double value)
        {
            dataPairList.Add(new XYPair(time, value));
            if (time < minX) minX = time;
            if (time > maxX) maxX = time;
            if (value < minY) minY = value;
            if (value > maxY) maxY = value;

            // For example, with pointBufferSize 3 and a fourth point added, deleteCount is 1 and
            // GetRange(1, 3) keeps the newest three. GetRange builds a new list, so a list
            // obtained earlier from Data no longer tracks the series.
            if (dataPairList.Count > pointBufferSize)
            {
                int deleteCount = dataPairList.Count - pointBufferSize;

                dataPairList = dataPairList.GetRange(deleteCount, pointBufferSize);
            }
        }

        public void Add(double value)
        {
            dataPairList.Add(new XYPair(simpleTime, value));
            if (simpleTime < minX) minX = simpleTime;
            if (simpleTime > maxX) maxX = simpleTime;
            if (value < minY) minY = value;
            if (value > maxY) maxY = value;

            if (dataPairList.Count > pointBufferSize)
            {
                int deleteCount = dataPairList.Count - pointBufferSize;

                dataPairList = dataPairList.GetRange(deleteCount, pointBufferSize);
            }
            simpleTime++;
        }

        public double MaxX()
        {
            return maxX;
        }

        public double MaxY()
        {
            return maxY;
        }

        public double MinX()
        {
            return minX;
        }

        public double MinY()
        {
            return minY;
        }

        /// <summary>
        /// Returns a fixed 5.0 whatever the data.
        /// </summary>
        public double AutoAxisXDelta()
        {
           
            return 5.0;
        }
        public double AutoAxisXMin()
        {
            double xdelta = MaxX() - MinX();

            double log10Xdelta = Math.Log10(xdelta);
            log10Xdelta = log10Xdelta - 1;

            double roundTo = Math.Pow(10, log10Xdelta);
            return 5.0;
        }
        public double AutoAxisXMax()
        {

            
            return 5.0;
        }

        public double XSpan
        {
            // Writes to XSpan are ignored, and the value always comes from the running bounds.
            // With no points since ClearData, double.MinValue minus double.MaxValue gives negative
            // infinity.
            set
            {}
            get
            {
                return maxX - minX;
            }
        }

        public double YSpan
        {
            set
            {}
            get 
            {
                return maxY - minY;
            }
        }

        public bool DrawSymbolAtPoints
        {
            get;
            set;
        }

         /// <summary>
         /// Only stores the index in the public AxisIndex field, so assigning that field directly
         /// has the same effect.
         /// </summary>
         public void SetAxisYIndex(int index)
        {
            AxisIndex = index;
        }
    }
}
