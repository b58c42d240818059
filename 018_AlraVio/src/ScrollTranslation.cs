/*
 * Maps an integer range Min..Max to a handle offset in pixels. Setting Min, Max, frame length or
 * size ratio recomputes the handle length and travel through Calculate, but does not move the
 * handle. The Value setter turns a value into an offset. ScrollDelta and ScrollToEnd move the
 * offset in pixels and turn it back into Value. The reverseEnds flag flips both mappings.
 */
namespace AlraVio
{
    public class ScrollTranslation
    {
        int min;
        int max;
        int scrollBarHandlePixelOffset = 0;
        int maxScrollBarTranslation;
        int scrollBarHandleLength;
        /// <summary>
        /// When set, Min lies at the far end of travel and Max at offset 0.
        /// </summary>
        bool reverseEnds = false;
        /// <summary>
        /// Kept in step with the offset: the Value setter derives the offset, and pixel moves
        /// derive the value.
        /// </summary>
        int value;
        float scrollBarSizeRatio;
        int controlFrameLength;
 

        public int Min
        {
            get
            {
                return min;
            }
            set 
            {
                min = value;
                // Calculate refreshes only length and travel; the offset keeps its pixels until
                // SetScrollByValue or a drag.
                Calculate();
            }
        }

        public int Max
        {
            get
            {
                return max;
            }
            set
            {
                max = value;
                Calculate();
            }
        }

        public int ControlFrameLength
        {
            get
            {
                return controlFrameLength;
            }
            set 
            {
                controlFrameLength = value;
                Calculate();
            }
        }

        public float ScrollBarSizeRatio
        {
            get
            {
                return scrollBarSizeRatio;
            }
            set 
            {
                scrollBarSizeRatio = value;
                Calculate();
            }
        }

        public int Value
        {
            get
            {
                return value;   
            }
            set 
            {
                this.value = value;

                SetScrollByValue();
            }
        }

        /// <summary>
        /// A frame of 100 with ratio 0.2 gives a 20-pixel handle and 80 pixels of travel.
        /// </summary>
        public void Calculate()
        { 
            float dfactor = 1.0F - scrollBarSizeRatio;
            scrollBarHandleLength = (int)(scrollBarSizeRatio * controlFrameLength);
            if (reverseEnds)
            {
                // With reversed ends the travel stays frame minus handle, 80 pixels in the
                // example above; only the value mapping is flipped.
                dfactor = 1.0F - scrollBarSizeRatio;
            }
            maxScrollBarTranslation = (int)(dfactor * controlFrameLength);
        }

        /// <summary>
        /// As the value is set by the end user, scrollbar
        /// moves in one degree of freedom
        /// </summary>
        public void SetScrollByValue()
        {
            float f1 = (float)(Max - Min);
            float f2 = (float)(Value - Min);
            float factor = f2/f1;
            if (reverseEnds)
                factor = 1.0F - factor;
            // Value is not clamped here. When reversed, 50 in 0..200 gives factor 0.75 and offset
            // 60.
            this.scrollBarHandlePixelOffset = (int)(maxScrollBarTranslation * factor);
        }

        public int ScrollBarHandleOffset
        {
            get
            {
                return (scrollBarHandlePixelOffset);
            }
        }

        public int ScrollBarHandleLength
        {
            get
            {
                return scrollBarHandleLength;
            }
        }
        private void ScrollContentUp(int deltaTranslationPixels)
        {
            // A positive delta moves the handle toward the far end, capped at the travel.
            scrollBarHandlePixelOffset +=  deltaTranslationPixels ;
            if (scrollBarHandlePixelOffset > maxScrollBarTranslation)
            {
                scrollBarHandlePixelOffset = maxScrollBarTranslation;
            }
        }

        public void ScrollToEnd()
        {
            // The handle goes to the far end, so Value becomes Max, or Min when reversed.
            scrollBarHandlePixelOffset = maxScrollBarTranslation; 
            UpdateValue();
        }

        private void ScrollContentDown(int deltaTranslationPixels)
        {
            scrollBarHandlePixelOffset -= deltaTranslationPixels;
            if (scrollBarHandlePixelOffset < 0)
                scrollBarHandlePixelOffset = 0;
        }

        public void ScrollDelta(int deltaTranslationPixels)  //change relative position control handle
        {
            // A zero delta takes the else branch and leaves the offset unchanged, but Value is
            // still recomputed.
            if (deltaTranslationPixels > 0)
            {
                ScrollContentUp(deltaTranslationPixels);
            }
            else
            {
                ScrollContentDown(-deltaTranslationPixels);
            }
            UpdateValue();
        }

        private void UpdateValue()
        {
            // Inverse of SetScrollByValue: offset 20 of 80 in 0..200 gives value 50; zero travel
            // gives a factor of zero.
            float factor = maxScrollBarTranslation == 0 ? 0.0F : (float) scrollBarHandlePixelOffset / (float) maxScrollBarTranslation;
            if (reverseEnds)
                factor = 1.0F - factor;
            float f1 = (float)(Max - Min);
            this.value = (int)(factor * f1) + Min;
        }

        internal void ReverseEnds(bool p)
        {
            // Only stores the flag; offset and value keep their current numbers until the next set
            // or move.
            reverseEnds = p;
        }
    }

}
