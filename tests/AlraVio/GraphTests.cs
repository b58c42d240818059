using System.Drawing;
using AlraVio;
using QuasaTra.Support;
using Xunit;

namespace Tests.AlraVio
{
    /// <summary>
    /// Line clipping, on which the graph backend draws every series segment and overlay line.
    /// </summary>
    public class GraphTests
    {
        [Fact]
        public void ClipLineCutsASegmentAtTheRectangleAndDropsOneOutsideIt()
        {
            Rectangle rect = new Rectangle(0, 0, 100, 50);

            var clipped = _CCGraphHelper.ClipLine(new PointDType(-50, 25), new PointDType(150, 25), rect);
            Assert.Equal(0, clipped[0].X, 6);
            Assert.Equal(100, clipped[1].X, 6);
            Assert.Equal(25, clipped[1].Y, 6);

            Assert.Null(_CCGraphHelper.ClipLine(new PointDType(-50, 60), new PointDType(150, 80), rect));
        }
    }
}
