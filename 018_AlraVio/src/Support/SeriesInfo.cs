/*
 * Computes the X and Y bounds of plotted data. A single Series takes precedence; otherwise the
 * bounds are taken across SeriesList. With neither set, the bounds default to X from 0 to 20 and Y
 * from 0 to 1. The public accessors and the spans delegate to private helpers that apply this
 * rule.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing.Design;
using System.ComponentModel.Design;
using AlraVio;

namespace AlraVio.Support
{
    public class SeriesInfo
    {
        public List<Series> SeriesList { get; set; }
        public Series Series { get; set; }

        /// <summary>
        /// Each span calls both helpers afresh, so with no data XSpan is 20 - 0 = 20 and YSpan is 1
        /// - 0 = 1.
        /// </summary>
        public double XSpan
        {
            get { return GetMaxX()-GetMinX(); }
        }

        public double YSpan
        {
            get { return GetMaxY() - GetMinY(); }
        }

        public double MinX()
        {
            return GetMinX();
        }

        public double MaxX()
        {
            return GetMaxX();
        }

        public double MinY()
        {
            return GetMinY();
        }

        public double MaxY()
        {
            return GetMaxY();
        }


        /// <summary>
        /// The search is seeded with the first series' minimum, so comparing that series again in
        /// the loop changes nothing. For example, minima 3, -2 and 5 give -2.
        /// </summary>
        private double GetMinX()
        {
            double minimum = 0;

            if (Series != null)
            {
                return Series.MinX();
            }

            if (SeriesList != null && SeriesList.Count > 0)
            {
                minimum = SeriesList[0].MinX();

                foreach (Series s in SeriesList)
                {
                    if (s.MinX() < minimum)
                    {
                        minimum = s.MinX();
                    }
                }
            }
            return minimum;
        }

        /// <summary>
        /// An empty or null list falls through to the default of 20; otherwise the result is the
        /// largest MaxX across the list.
        /// </summary>
        private double GetMaxX()
        {
            double maximum = 20;

            if (Series != null)
            {
                return Series.MaxX();
            }

            if (SeriesList != null && SeriesList.Count > 0)
            {
                maximum = SeriesList[0].MaxX();

                foreach (Series s in SeriesList)
                {
                    if (s.MaxX() > maximum)
                    {
                        maximum = s.MaxX();
                    }
                }
            }
            return maximum;
        }


        private double GetMinY()
        {
            double minimum = 0;

            if (Series != null)
            {
                return Series.MinY();
            }

            if (SeriesList != null && SeriesList.Count > 0)
            {
                minimum = SeriesList[0].MinY();

                foreach (Series s in SeriesList)
                {
                    if (s.MinY() < minimum)
                    {
                        minimum = s.MinY();
                    }
                }
            }
            return minimum;
        }

        /// <summary>
        /// An empty or null list falls through to the default of 1; otherwise the result is the
        /// largest MaxY across the list.
        /// </summary>
        private double GetMaxY()
        {
            double maximum = 1;

            if (Series != null)
            {
                return Series.MaxY();
            }

            if (SeriesList != null && SeriesList.Count > 0)
            {
                maximum = SeriesList[0].MaxY();

                foreach (Series s in SeriesList)
                {
                    if (s.MaxY() > maximum)
                    {
                        maximum = s.MaxY();
                    }
                }
            }
            return maximum;
        }


    }
}
