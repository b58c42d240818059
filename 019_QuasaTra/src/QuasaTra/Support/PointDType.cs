using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuasaTra.Support
{
    /// <summary>
    /// Class to behave as a 2D point.    
    /// </summary>
    public class PointDType
    {
        /// <summary>
        /// X value.
        /// </summary>
        /// <remarks>
        /// X value can be used regardless of how this class is used.
        /// </remarks>
        public double X;

        /// <summary>
        /// Y value.
        /// </summary>
        /// <remarks>
        /// Y value can be used regardless of how this class is used.
        /// </remarks>
        public double Y;

        /// <summary>
        /// Implict pointf conversion.
        /// </summary>
        private System.Drawing.PointF pointf;

        /// <summary>
        /// Class constructor.
        /// </summary>
        /// <param name="x">X param.</param>
        /// <param name="y">Y param.</param>
        public PointDType(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Class constructor.
        /// </summary>
        public PointDType()
        {
        }

        /// <summary>
        /// Convert to a PointF type if necessary.
        /// </summary>
        /// <returns>PointF</returns>
        public PointF ToPointF()
        {
            // Clamp to the float range so the casts below give finite values, not infinity. The
            // fields keep the clamped values, and NaN passes through unchanged.
            if (this.X > float.MaxValue) this.X = float.MaxValue;
            if (this.X < float.MinValue) this.X = float.MinValue;
            if (this.Y > float.MaxValue) this.Y = float.MaxValue;
            if (this.Y < float.MinValue) this.Y = float.MinValue;

            // PointF is a struct, so callers receive a copy of this field.
            this.pointf.X = (float)this.X;
            this.pointf.Y = (float)this.Y;
            return this.pointf;
        }
      
        /// <summary>
        /// Is the point contained within the given rectangle.
        /// </summary>
        /// <param name="rect">Given rectangle.</param>
        /// <returns>Boolean.</returns>
        public bool IsContained(Rectangle rect)
        {
            // The casts truncate toward zero, so -0.5 tests as 0. The right and bottom edges count
            // as outside.
            return rect.Contains((int)this.X, (int)this.Y);
        }

        public PointDType InvertY() {

            return new PointDType(X, Y);
        }

    } // class

} // namespace
