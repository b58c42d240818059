using System.Collections.Generic;
using System.Drawing;
using QuasaTra.Support;

namespace AlraVio
{
    /// <summary>
    /// One data point of a Series, with where the graph last drew it.
    /// </summary>
    public class XYPair
    {
        public enum eRenderedNotVisibleEdge { eNone, eLeftEdge, eRightEdge }

        public double x;
        public double y;
        public float RenderedPointX;
        public float RenderedPointY;
        public bool IsRenderedVisible;
        public eRenderedNotVisibleEdge RenderedNotVisibleEdge;

        public XYPair()
        {
        }

        public XYPair(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
    }

    public class _CCGraphHelper
    {
        public enum LinePattern { Solid, Dash, Dot, DashDot, DashDotDot }

        /// <summary>
        /// Clips the segment p0-p1 to rect (Liang-Barsky) and returns its two end points, or null
        /// when no part of it lies inside.
        /// </summary>
        public static List<PointDType> ClipLine(PointDType p0, PointDType p1, Rectangle rect)
        {
            double dx = p1.X - p0.X, dy = p1.Y - p0.Y, t0 = 0, t1 = 1;
            double[] p = { -dx, dx, -dy, dy };
            double[] q = { p0.X - rect.Left, rect.Right - p0.X, p0.Y - rect.Top, rect.Bottom - p0.Y };
            for (int i = 0; i < 4; i++)
            {
                if (p[i] == 0)
                {
                    if (q[i] < 0) return null;
                }
                else
                {
                    double t = q[i] / p[i];
                    if (p[i] < 0)
                    {
                        if (t > t1) return null;
                        if (t > t0) t0 = t;
                    }
                    else
                    {
                        if (t < t0) return null;
                        if (t < t1) t1 = t;
                    }
                }
            }
            return new List<PointDType> { new PointDType(p0.X + t0 * dx, p0.Y + t0 * dy), new PointDType(p0.X + t1 * dx, p0.Y + t1 * dy) };
        }
    }
}
