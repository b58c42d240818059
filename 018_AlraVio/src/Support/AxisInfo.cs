using System.Drawing;

namespace AlraVio.Support
{
    /// <summary>
    /// The axes of a MaximGraph: the shown X range, the Y axes, labels, ticks and grid steps, and
    /// the narrow scroll bars that move the shown X range across the data.
    /// </summary>
    public class AxisInfo
    {
        public double AxisXMin = 0;
        public double AxisXMax = 100;
        public AxisY[] axisY = { new AxisY(), new AxisY() };
        public string Title = string.Empty;
        public string XAxis_Label = string.Empty;
        public string YAxis_Label = string.Empty;
        public Font AxisFont = new Font("Arial", 8F);
        public double DisplayLimitXMin, DisplayLimitXMax, DisplayLimitYMin, DisplayLimitYMax;
        public bool ShowXAxis, ShowYAxis;
        public bool DrawAxisXTicks = true, DrawAxisYTicks = true;
        public bool DrawXTickLabels = true, DrawYTickLabels = true;
        public bool DrawGrid = true;
        public float MinorTickLength = 4.0F;
        public float MajorTickLength = 8.0F;
        public double GridXMajor = 5, GridXMinor = 1, GridYMajor = 1, GridYMinor = 0.2;
        public bool SuppressShowingXNegativeValues, SuppressShowingYNegativeValues;
        public NarrowHScrollBar narrowHScrollBar = new NarrowHScrollBar();
        public NarrowVScrollBar narrowVScrollBar = new NarrowVScrollBar();
        public SeriesInfo seriesInfo = new SeriesInfo();

        public AxisInfo()
        {
            narrowHScrollBar.Min = 0;
            narrowHScrollBar.Max = 1000;
            narrowHScrollBar.ScrollEvent += (sender, e) =>
            {
                // The handle's share of its travel places the shown range within the data.
                double span = AxisXSpan;
                AxisXMin = seriesInfo.MinX() + narrowHScrollBar.CalculateFactor() * (seriesInfo.XSpan - span);
                AxisXMax = AxisXMin + span;
            };
        }

        public double AxisXSpan
        {
            get { return AxisXMax - AxisXMin; }
        }

        /// <summary>
        /// Halves the shown X range about its middle.
        /// </summary>
        public void ZoomIn()
        {
            double middle = (AxisXMin + AxisXMax) / 2, half = AxisXSpan / 4;
            AxisXMin = middle - half;
            AxisXMax = middle + half;
        }

        /// <summary>
        /// Doubles the shown X range about its middle.
        /// </summary>
        public void ZoomOut()
        {
            double middle = (AxisXMin + AxisXMax) / 2, half = AxisXSpan;
            AxisXMin = middle - half;
            AxisXMax = middle + half;
        }

        /// <summary>
        /// Keeps the width of the shown X range and ends it at the series' last x.
        /// </summary>
        public void ScrollToEnd(Series series)
        {
            double span = AxisXSpan;
            AxisXMax = series.MaxX();
            AxisXMin = AxisXMax - span;
            narrowHScrollBar.ScrollToEnd();
        }
    }
}
