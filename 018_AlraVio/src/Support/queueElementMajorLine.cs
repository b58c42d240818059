/*
 * Holds a line segment's two end points as four public float coordinates, set by its constructor.
 */
namespace AlraVio.Support
{
    class queueElementMajorLine
    {
        public float x1;
        public float y1;
        public float x2;
        public float y2;

        public queueElementMajorLine(float x1, float y1, float x2, float y2)
        {
            this.x1 = x1;
            this.y1 = y1;
            this.x2= x2;
            this.y2= y2;
        }
    }
}
