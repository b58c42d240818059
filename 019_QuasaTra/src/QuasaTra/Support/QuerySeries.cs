/*
 * Finds turning points and zero crossings in a series of XY points and keeps them in four public
 * lists, which Analyse clears and refills on each call. DumpSeriesToFile writes the points out as
 * comma-separated text. Analyse walks the data once and compares each y with the one before it.
 * When the direction of change reverses, it records the point just before the reversal as a peak.
 * At a zero crossing it also moves that point's rendered Y onto the series' screen origin, so
 * Analyse changes the series it reads.
 */
using System.Collections.Generic;
using System.IO;
using AlraVio;
using AlraVio.Support;

namespace QuasaTra.Support
{
    /// <summary>
    /// This class holds the results of the analysis of the unknown series.
    /// </summary>
    public class QuerySeries
    {
        /// <summary>
        /// Direction of one step between consecutive y values; equal values give eNochange.
        /// </summary>
        private enum eBehaviour { eIncreasing, eNochange, eDecreasing };

        public List<XYPair> PositivePeaks  { get; set; }
        public List<XYPair> NegativePeaks  { get; set; }
        public List<XYPair> ZeroCrossingsHighToLow { get; set; }
        public List<XYPair> ZeroCrossingsLowToHigh { get; set; }

        /// <summary>
        /// The lists start empty, so callers can read them before any analysis has run.
        /// </summary>
        public QuerySeries() {

            PositivePeaks = new List<XYPair>();
            NegativePeaks = new List<XYPair>();
            ZeroCrossingsHighToLow = new List<XYPair>();
            ZeroCrossingsLowToHigh = new List<XYPair>();
        }

        /// <summary>
        /// File.CreateText replaces any existing file, and each point becomes one line of x, y,
        /// rendered X and rendered Y.
        /// </summary>
        public void DumpSeriesToFile(string filename, Series series) {

            using (TextWriter tw = File.CreateText(filename))
            {
                for (int count = 0; count < series.Data.Count; count++) {

                    tw.WriteLine(string.Format("{0},{1},{2},{3}", series.Data[count].x.ToString(),
                                                                   series.Data[count].y.ToString(),
                                                                   series.Data[count].RenderedPointX.ToString(),
                                                                   series.Data[count].RenderedPointY.ToString()
                                                                   ));
                } // each data item
            } // using

        } // DumpSeriesToFile

        

        public void Analyse(Series series) {

            // This returns before the lists are cleared, so null or empty input leaves the results
            // of an earlier call in place.
            if ((series == null) || (series.Data == null) || (series.Data.Count == 0)) return;

            PositivePeaks.Clear();
            NegativePeaks.Clear();
            ZeroCrossingsHighToLow.Clear();
            ZeroCrossingsLowToHigh.Clear();

            // Seeding with the first y makes the first item compare with itself, so its step is
            // always eNochange.
            double previousY = series.Data[0].y;
            eBehaviour previousStepBehaviour = eBehaviour.eNochange;

            // Determine the turning points
            eBehaviour stepBehaviour = eBehaviour.eNochange;

            XYPair prev = series.Data[0];

            foreach (XYPair item in series.Data)
            {
                if (item.y == previousY)
                {
                    stepBehaviour = eBehaviour.eNochange;
                }

                if (item.y > previousY)
                {
                    stepBehaviour = eBehaviour.eIncreasing;
                }

                if (item.y < previousY)
                {
                    stepBehaviour = eBehaviour.eDecreasing;
                }

                // Update peak
                if ((stepBehaviour == eBehaviour.eDecreasing) && (previousStepBehaviour == eBehaviour.eIncreasing))
                {
                    // The peak is the point before the reversal: for y = 1, 3, 2 the 3 is added. A
                    // flat step breaks detection, so 1, 3, 3, 2 adds nothing.
                    PositivePeaks.Add(prev);
                }
                if ((stepBehaviour == eBehaviour.eIncreasing) && (previousStepBehaviour == eBehaviour.eDecreasing))
                {
                    NegativePeaks.Add(prev);
                }

                // Only a direct change of sign counts: for y = 1, 0, -1 no crossing is recorded,
                // because the 0 is neither above nor below zero.
                if ((item.y < 0) && (previousY > 0)) {

                    // The item stored is the first point past zero, and its rendered Y is
                    // overwritten in the series data itself.
                    item.RenderedPointY = series.ScreenSpaceOrigin.Y;
                    ZeroCrossingsHighToLow.Add(item);
                }

                if ((item.y > 0) && (previousY < 0)) {

                    item.RenderedPointY = series.ScreenSpaceOrigin.Y;
                    ZeroCrossingsLowToHigh.Add(item);
                }

                previousStepBehaviour = stepBehaviour;
                previousY = item.y;

                prev = item;
            }

        } // Analyse


    } // QuerySeries
} // namespace
