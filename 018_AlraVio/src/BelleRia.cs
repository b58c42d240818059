/*
 * Draws a half-dial meter whose needle pivots at the bottom-center of the control and sweeps 120
 * degrees. The dial sits over a gradient or image background, with scale ticks, end labels and a
 * units caption. Setting Value only stores a clamped target; a worker thread started by Initialize
 * calls moveHand in a loop, easing the drawn needle position toward that target and requesting
 * repaints on the UI thread. OnPaint draws background, scale, caption and needle in that order.
 * Initialize must be called with the host form before the control paints outside the designer, and
 * closing that form stops the worker.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using AlraVio.Support;
using System.Threading;

namespace AlraVio
{
    /// <summary>
    /// Needle state is shared between threads: moveHand on the worker thread writes handPosition,
    /// and OnPaint on the UI thread reads it through DrawNeedle.
    /// </summary>
    public class BelleRia : Control
    {
        #region EXTERNAL CONFIGURATION MEMBERS
        /// <summary>
        /// Background Units Text
        /// </summary>
        [DefaultValue("")]        
        [Category("Appearance"), Description("Unit text to show on the background of the meter")]
        [Browsable(true)]
        public string UnitsText
        {
            get { return mUnitsText; }
            set { mUnitsText = value; }
        }
        /// <summary>
        /// Background Units Text Font
        /// </summary>
        [Category("Appearance"), Browsable(true), Description("Unit text to show on the background of the meter")]
        public Font UnitsTextFont
        {
            get { return mUnitsTextFont; }
            set { mUnitsTextFont = value; }
        }

        /// <summary>
        /// Animation
        /// </summary>

        [Category("Appearance"), Description("Animate the Needle")]
        [Browsable(true)]
        [DefaultValue(true)]
        public bool Animate
        {
            // Read by moveHand on the worker thread; false makes the needle jump straight to the
            // target instead of easing toward it.
            get { return mAnimate; }
            set { mAnimate = value; }
        }
        /// <summary>
        /// Stiffness of the needle motion: moveHand sets acceleration to this times the remaining
        /// distance, so with 150 and a gap of 30 units the needle accelerates at 4500 units per
        /// second squared.
        /// </summary>
        double NeedleSpeed
        {
            get { return mNeedleSpeed; }
            set { mNeedleSpeed = value; }
        }

        /// <summary>
        /// Velocity cap in value units per second; once the needle's speed reaches it, moveHand
        /// stops accelerating and the needle coasts.
        /// </summary>
        double NeedleMaxSpeed
        {
            get { return mNeedleMaxSpeed; }
            set { mNeedleMaxSpeed = value; }
        }
        /// <summary>
        /// Minimum Display Value
        /// </summary>
        [Category("Appearance"), Description("Minimum value.")]
        [Browsable(true)]
        [DefaultValue(0.0f)]
        public float Minimum
        {
            // Changing this bound does not re-clamp the current Value; only the Value setter
            // clamps.
            get { return mMinimum; }
            set { mMinimum = value; }
        }
        
        /// <summary>
        /// Maximum Display Value
        /// </summary>
        [Browsable(true), DefaultValue(100f), Category("Appearance")]
        public float Maximum
        {
            get { return mMaximum; }
            set { mMaximum = value; }
        }

        /// <summary>
        /// Value Step
        /// </summary>
        [Category("Appearance"), DefaultValue(10), Browsable(true)]
        public int Step
        {
            get { return mStep; }
            set { mStep = value; }
        }


        /// <summary>
        /// Meter Value
        /// </summary>
        [Browsable(true), DefaultValue(50f), Category("Appearance")]
        public float Value
        {
            get
            {
                // Returns the target, not the position the needle is currently drawn at, which may
                // still be moving toward it.
                return handTarget;
            }
            set
            {
                // Clamps into [Minimum, Maximum] using the bounds in force at the time, so 150
                // with Maximum 100 becomes 100. No repaint is requested here; the worker's
                // moveHand sees the gap and invalidates.
                handTarget = value;
                if (handTarget > Maximum)
                {
                    handTarget = Maximum;
                }
                if (handTarget < Minimum)
                {
                    handTarget = Minimum;
                }                              
            }            
        }
       
        /// <summary>
        /// DrawScale
        /// </summary>
        [Browsable(true)]
        [Category("Appearance"), DefaultValue(true)]
        public bool DrawScale {
            get
            {
                return mDrawScale;
            }
            set
            {
                mDrawScale = value;
                // Repaints at once so the toggle shows without waiting for the needle to move.
                Invalidate();
            }
        }
        /// <summary>
        /// DrawLabel
        /// </summary>
         [Browsable(true)]
        [Category("Appearance"), DefaultValue(true)]
        public bool DrawLabel {
            get
            {
                return mDrawLabel;
            }
            set
            {
                mDrawLabel = value;
                Invalidate();
            }
        }

        /// <summary>
        /// DrawDefaultBackground
        /// </summary>
        [DefaultValue(true), Browsable(true), Category("Appearance")]
        public bool DrawDefaultBackground
        {
            get
            {
                return mDrawDefaultBackground;
            }
            set
            {
                mDrawDefaultBackground = value;
                Invalidate();
            }
        }
        /// <summary>
        /// CustomBackgroundImage
        /// </summary>
        [Browsable(true), DefaultValue(null), Category("Appearance")]
        public Image CustomBackgroundImage
        {
            get
            {
                return mCustomBackgroundImage;
            }
            set
            {
                mCustomBackgroundImage = value;
                Invalidate();
            }
        }

        /// <summary>
        /// DrawCustomBackground
        /// </summary>
        [Category("Appearance"),Browsable(true), DefaultValue(false)]
        public bool DrawCustomBackground
        {
            get
            {
                return mDrawCustomBackground;
            }
            set
            {
                mDrawCustomBackground = value;
                // Even without an image, turning this on suppresses the default shading in
                // OnPaint.
                Invalidate();
            }
        }

        /// <summary>
        /// Segment Color
        /// </summary>
        public enum eColor
        {
            LanteNex,
            RaltaVel
        }



        /// <summary>
        /// Control Size
        /// </summary>
        public enum eControlStyle
        {
            Large,
            Small
        }

        protected enum eDominateAxis
        {
            eXAxis,
            eYAxis
        }

        /// <summary>
        /// ControlStyle
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        public eControlStyle ControlStyle
        {
            get
            {
                return controlStyle;
            }
            set
            {
                controlStyle = value;
                Invalidate();
            }
        }
        #endregion

        #region INTERNAL MEMBERS
        /// <summary>
        /// The dial spans 120 degrees centered on straight up; CalculateNeedleAngle and the tick
        /// loop in OnPaint both rely on these bounds.
        /// </summary>
        const float MIN_GRAPH_ANGLE = (-60.0f);
        const float MAX_GRAPH_ANGLE = (60.0f);
        protected int outerRadius;
        protected int innerRadius;
        protected eColor barColor;

        protected eControlStyle controlStyle;
        protected eDominateAxis dominateAxis;

        protected int progressOffset = 0;
        protected int progressOffsetMin = 0;
        protected int progressOffsetMax = 0;


        bool mDrawScale;
        bool mDrawLabel;
        bool mDrawDefaultBackground;
        Image mCustomBackgroundImage;
        bool mDrawCustomBackground;

        string mUnitsText;
        Font mUnitsTextFont;
        bool mAnimate;
        double mNeedleSpeed;
        double mNeedleMaxSpeed;
        float mMinimum;
        float mMaximum;
        int mStep;

        /// <summary>
        /// Created by StartThread to run DoWork, and joined by StopThread.
        /// </summary>
        private System.Threading.Thread workerThread = null;

        /// <summary>
        /// Static, so the workers of every BelleRia instance share this one lock and their moveHand
        /// steps run one at a time.
        /// </summary>
        private static System.Threading.Mutex mut = new System.Threading.Mutex();

        /// <summary>
        /// Volatile so the worker loop sees the stop request written from the UI thread.
        /// </summary>
        private volatile bool _shouldStop;
        

        /// <summary>
        /// handPosition is the value the needle is drawn at and handTarget the clamped Value;
        /// velocity and acceleration are in value units per second and per second squared.
        /// </summary>
        float handPosition = 0.0f;
        float handTarget = 0.0f;
        float handVelocity = 0.0f;
        float handAcceleration = 0.0f; 
        /// <summary>
        /// -1 means no timed step is in progress; moveHand seeds it on the first call and resets it
        /// when the needle arrives.
        /// </summary>
        long lastHandMoveTime = -1;

        /// <summary>
        /// Stays null until Initialize; OnPaint treats null as not initialized outside the
        /// designer.
        /// </summary>
        System.Windows.Forms.Form parentForm = null;

        #endregion

        #region CONTROL CONSTRUCTION

        /// <summary>
        /// Default Constructor
        /// </summary>
        public BelleRia()
        {
            //Control Styles
            SetStyle(ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
            AutoSize = false;
            //Defaults
            Minimum = 0.0f;
            Maximum = 100.0f;
            // Clamped against the 0 to 100 bounds set just above, so it stays 50.
            Value = 50.0f;
            Step = 10;            
            barColor = eColor.LanteNex;            
            dominateAxis = eDominateAxis.eXAxis;
            Animate = true;
            NeedleSpeed = 150;
            NeedleMaxSpeed = 200;

            //Scale Defaults
            Minimum = 10.0f;
            // After these assignments the scale runs from 10 to 100, while the Value of 50 set
            // earlier is left as is.
            Maximum = 100.0f;

            UnitsTextFont = new Font("Arial", 11.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            mDrawScale = true;
            mDrawDefaultBackground = true;
            mDrawLabel = true;


            mDrawCustomBackground = false;
            mDrawDefaultBackground = true;
            
        }

        ~BelleRia()
        {
        }

        #endregion      

        #region CONFIGURATION FUNCTIONS

        /// <summary>
        /// CalculateNeedleAngle
        /// </summary>        
        private float CalculateNeedleAngle(float handPosition)
        {
            float needleAngle = MIN_GRAPH_ANGLE;

            //Number of degrees needle has rotated from start
            float rotation;
            //Compute Value Change Per Degree
            float valueDif = Maximum - Minimum;
            // Linear mapping of the value onto the arc: with Minimum 10, Maximum 100 and a
            // position of 55, rotation is 0.5 and the angle is 0.5 * 120 - 60 = 0, straight up.
            rotation = (handPosition - Minimum)/valueDif;
            needleAngle = rotation * 120 + MIN_GRAPH_ANGLE;
            
            // handPosition can overshoot the target during animation, so the angle is pinned to
            // the ends of the arc.
            if (needleAngle < MIN_GRAPH_ANGLE)
                needleAngle = MIN_GRAPH_ANGLE;
            if (needleAngle > MAX_GRAPH_ANGLE)
                needleAngle = MAX_GRAPH_ANGLE;
            return needleAngle;
        }

        /// <summary>
        /// DrawNeedle
        /// </summary>        
        protected void DrawNeedle(Graphics graphics, Color needleColor)
        {
            int top = ClientRectangle.Top;
            int left = ClientRectangle.Left;
            int height = ClientRectangle.Height;
            float centerX = ClientRectangle.Width / 2f;
            float centerY = ClientRectangle.Height / 2f;
            // The origin moves to the bottom-center and rotates by the needle angle; the path
            // points toward negative y, so angle 0 draws the needle straight up.
            graphics.TranslateTransform(centerX, height);           
            graphics.RotateTransform(CalculateNeedleAngle(handPosition));            

            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
            p.StartFigure();
            // A thin triangle 4 px wide at the pivot whose tip is height minus 30 px above it; the
            // length uses the full client height, not the narrowed radius OnPaint uses for the
            // scale.
            p.AddLine(-2, 0, 0, -(height-30));
            p.AddLine(0, -(height - 30), 2, 0);
            p.CloseFigure();
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(150, 150, 150)))
            {
                // Light gray shadow copies are drawn 2 and then 3 px left of the pivot, underneath
                // the dark needle.
                graphics.TranslateTransform(-2, 0);
                graphics.FillPath(brush, p);
                graphics.TranslateTransform(-1, 0);
                graphics.FillPath(brush, p);
                
            }  

            // Now fill the path with one set of colors
            graphics.TranslateTransform(+3, 0);
            // The +3 shift just above undoes the two shadow offsets, so the dark needle and its 14
            // px hub disc land on the true pivot.
            Rectangle rect = new Rectangle(-7, -7, 14, 14);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(20,20,20)))
            {
                graphics.FillPath(brush, p);
                graphics.FillEllipse(brush, rect);                
            }         
           
           Rectangle rectOrigin = new Rectangle(-3, -3, 6, 6);
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, 50, 50)))
            {                
                
                graphics.FillEllipse(brush, rectOrigin);
            }
                // Clears the translation and rotation so whatever is drawn next is not rotated.
                graphics.ResetTransform();
        }

        /// <summary>
        /// DrawBackgroundShading
        /// </summary>        
        private void DrawBackgroundShading(Graphics graphics, Rectangle rect)
        {
            Color c1 = Color.FromArgb(237, 237, 237);
            Color c2 = Color.FromArgb(202, 202, 202);
            Color colorTop = c1;
            Color colorBottom = c2;
            int rectCornerSize = 5;
            

            System.Drawing.Drawing2D.GraphicsPath p = new System.Drawing.Drawing2D.GraphicsPath();
            p.StartFigure();

            if(Focused)
                p = new System.Drawing.Drawing2D.GraphicsPath();
            // The rounded shape sits 2 px inside the rectangle, with each corner drawn as a
            // 90-degree arc in a 5 px square.
            rect.Inflate(-2, -2);
            p.AddArc(rect.Left, rect.Top, rectCornerSize, rectCornerSize, 180, 90);
            p.AddArc(rect.Right - (rectCornerSize + 1), rect.Top, rectCornerSize, rectCornerSize, 270, 90);
            p.AddArc(rect.Right - (rectCornerSize + 1), rect.Bottom - (rectCornerSize + 1), rectCornerSize, rectCornerSize, 0, 90);
            p.AddArc(rect.Left, rect.Bottom - (rectCornerSize + 1), rectCornerSize, rectCornerSize, 90, 90);
            p.CloseFigure();
            p.CloseFigure();
            // Do all antialiash stuff now
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        

            // Create a gradient brush and set its colors            
            using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(ClientRectangle, colorTop, colorBottom, 90.0f))
            {
                // The gradient runs at 90 degrees, top to bottom across the whole client area,
                // from light to darker gray.
                graphics.FillPath(brush, p);
            }

            //Draw lighter lines on right and top side
            using (Pen whitePen = new Pen(Color.FromArgb(220,220,220),3))
            { 
                // Light 3 px lines along the right and top edges, followed by a 1 px gray border
                // inset by one pixel.
                graphics.DrawLine(whitePen, ClientRectangle.Width - 3, ClientRectangle.Y+1, ClientRectangle.Width - 3, ClientRectangle.Height - 3);
                graphics.DrawLine(whitePen, ClientRectangle.X+1, ClientRectangle.Y+1, ClientRectangle.Width - 3, ClientRectangle.Y+1);
            }
            
            

            using (Pen blackPen = new Pen(Color.FromArgb(110,110,110)))
            {
                graphics.DrawRectangle(blackPen, ClientRectangle.X+1, ClientRectangle.Y+1, ClientRectangle.Width-3, ClientRectangle.Height-3);
            }

        }   

        /// <summary>
        /// DrawTickMarks
        /// </summary>        
        private void DrawTickMarks(Graphics graphics)
        {
            
        }

        /// <summary>
        /// DrawBackgroundUnits
        /// </summary>        
        private void DrawBackgroundUnits(Graphics graphics)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(100, 100, 100)))
            {
                StringFormat strFormat = new StringFormat();
                strFormat.FormatFlags = StringFormatFlags.NoClip;
                Rectangle strRect;
                // Anchored at the client center with eBottomCenter, so the units text is centered
                // horizontally with its bottom on the vertical midline.
                strRect = TextLayoutHelper2.BuildTextRectangle(graphics, UnitsTextFont, UnitsText, new Point(ClientRectangle.Width / 2, ClientRectangle.Height / 2), TextLayoutHelper2.eTextRectPosition.eBottomCenter);
                graphics.DrawString(UnitsText, UnitsTextFont, brush, strRect, strFormat);
            }
        }
        

        #endregion
        
        /// <summary>
        /// OnPaint
        /// </summary>        
        protected override void OnPaint(PaintEventArgs pevent)
        {

            // Outside the designer, painting before Initialize throws, because parentForm is only
            // set there.
            if (!this.DesignMode)
            {
                if (parentForm == null)
                    throw new System.Exception("You must call Initialize Member of control... Example: 'belleRia1.Initialize(this);'");

            }

            //Colors
            Color maximAccent = Color.FromArgb(0, 178, 169);
            
            Graphics graphics = pevent.Graphics;
            // Do all antialiash stuff now
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;



            // Draw CustomBackgroundImage
            if (CustomBackgroundImage != null && mDrawCustomBackground)
            {
                // Drawn from the top-left corner at the image's own size, not scaled to the
                // control.
                graphics.DrawImage(CustomBackgroundImage, new Point(0,0));
            }

            // Draw Default Background
            if (DrawDefaultBackground && !mDrawCustomBackground)
            {
                DrawBackgroundShading(graphics, ClientRectangle);
            }
            int top = ClientRectangle.Top;
            int left = ClientRectangle.Left;
            int height = ClientRectangle.Height;            
            float centerX = ClientRectangle.Width / 2f;
            float centerY = ClientRectangle.Height / 2f;

            // The scale radius is the client height unless the control is narrower than twice its
            // height; then it is half the width so the arc fits, e.g. 150 by 100 gives a radius of
            // 75.
            if (ClientRectangle.Width < ClientRectangle.Height * 2)
            {
                height = ClientRectangle.Width / 2;
            }
            // Draw Marks
            if (DrawScale)
            {

                // These are integer divisions before the float conversion: a radius of 100 gives
                // incStep 10, decStep 6 and decStart 4, so minor ticks fill the inner 6 px of the
                // 10 px major tick span.
                float incStep = height / 10;
                float decStep = height / 15;
                float decStart = incStep - decStep;
                using (SolidBrush boldBrush = new SolidBrush(Color.FromArgb(100, 100, 100)))
                {

                    // Steps every 5 degrees from -60 to 60, 25 ticks in all; the float steps reach
                    // 60 exactly, so the last tick is drawn.
                    for (float angle = MIN_GRAPH_ANGLE; angle <= MAX_GRAPH_ANGLE; angle += 5.0f)
                    {

                        // A fixed sample string sets the inset from the rim: ticks start one text
                        // height inside the radius.
                        string sampleString = "1234";
                        SizeF size = graphics.MeasureString(sampleString, this.Font);
                        float tmpLeft = -size.Width / 2;
                        float tmpTop = -size.Height / 2;
                        float tmpRight = size.Width / 2;
                        float tmpBottom = size.Height / 2;

                        float tmpHalfX = size.Width / 2;
                        float tmpHalfY = size.Height / 2;

                        RectangleF layoutRectangle = new RectangleF(-tmpHalfX, -height, size.Width, size.Height);

                        Color mColor = Color.FromArgb(70, 70, 70);
                        // Each tick is drawn upward from the pivot after rotating about it, and
                        // the transform is reset at the end of each pass.
                        graphics.TranslateTransform(centerX, height);
                        graphics.RotateTransform(angle);
                        
                        Rectangle outterRect = new Rectangle(-10, -10, 20, 20);
                        using(Pen grayPen = new Pen(Color.DarkGray))
                          graphics.DrawLine(grayPen, 0, -(height)+(size.Height)+(decStart), 0, -(height) + (size.Height) + decStart + decStep);
                        
                        StringFormat strFormat = new StringFormat();
                        strFormat.FormatFlags = StringFormatFlags.NoClip;
                        //Text
                        if (angle % 20.0f == 0.0f)
                        {
                            // Every 20 degrees (7 positions) gets a longer tick, but only the two
                            // ends get text, Minimum and Maximum; the others draw an empty string.
                            string str = "";
                            if (angle == MIN_GRAPH_ANGLE)
                            {
                                str = Minimum.ToString();
                            }
                            if (angle == MAX_GRAPH_ANGLE)
                            {
                                str = Maximum.ToString();
                            }
                            Rectangle strRect;
                            // Bottom-center anchored 15 px inside the radius on the rotated axis,
                            // so each label sits just above that point.
                            strRect = TextLayoutHelper2.BuildTextRectangle(graphics, this.Font, str, new Point(0, -height + 15), TextLayoutHelper2.eTextRectPosition.eBottomCenter);

                            graphics.DrawString(str, this.Font, boldBrush, strRect, strFormat);

                            using (Pen blackPen = new Pen(mColor))
                            {
                                graphics.DrawLine(blackPen, 0, -(height) + (size.Height), 0, -(height) + (size.Height) + incStep);
                            }
                        }
                        graphics.ResetTransform();
                    }
                }
            }

            //Draw Label
            if (DrawLabel)
            {
             DrawBackgroundUnits(graphics);
            }
            // Draw Needle
            DrawNeedle(graphics, maximAccent);
        }
        
        /// <summary>
        /// Movement stops being needed once the needle is within 0.01 value units of the target.
        /// </summary>
        private bool handNeedsToMove() {
            return Math.Abs(handPosition - handTarget) > 0.01f;
        }

        private float Signum(float val) {
            if (val < 0) return -1;
            if (val > 0) return 1;
            return 0;
        }

        private long GetTime() {
            // Milliseconds since local midnight, truncated to whole milliseconds.
            return (long) DateTime.Now.TimeOfDay.TotalMilliseconds;
        }

        private void moveHand() {
            if (!handNeedsToMove()) return;

            // With animation off the needle jumps to the target, but the timed step below still
            // runs and requests a repaint.
            if (!Animate)
            {
                handPosition = handTarget;
            }
            
            // On the first call there is no timestamp, so the else branch records one and recurses
            // once; that pass sees a near-zero delta and mostly just sets the acceleration.
            if (lastHandMoveTime != -1) {
                long time = GetTime();
                float delta = (time - lastHandMoveTime) / 1000.0f;

                // Direction of travel before this step, used by the arrival test below.
                float sy = Signum(handVelocity);
                if (Math.Abs(handVelocity) < NeedleMaxSpeed)
                {
                    // Pull proportional to the remaining distance while under the speed cap; at
                    // the cap acceleration is zero and the needle coasts.
                    handAcceleration = (float)NeedleSpeed * (handTarget - handPosition);
                }
                else
                {
                    handAcceleration = 0;
                }
                // Explicit Euler step: position advances with the old velocity, then velocity with
                // the new acceleration; e.g. velocity 4.5 over 0.01 s moves the needle 0.045
                // units.
                handPosition += handVelocity * delta;
                handVelocity += handAcceleration * delta;

                // we're there (or we just went past it)
                if ((handTarget - handPosition) * sy < 0.01f * sy) {
                    handPosition = handTarget;
                    handVelocity = 0;
                    handAcceleration = 0;

                    // Back to -1 so the next move starts from a fresh timestamp.
                    lastHandMoveTime = -1;
                    
                } else {
                    lastHandMoveTime = GetTime();
                }
                // Invalidate is marshalled to the UI thread when called from the worker thread.
                if (InvokeRequired)
                {
                    // BeginInvoke needs a window handle, so the repaint request is skipped until
                    // one exists.
                    if (IsHandleCreated) BeginInvoke(new MethodInvoker(Invalidate));
                }
                else
                    Invalidate();

            } else {
                lastHandMoveTime = GetTime();
                moveHand();
            }

        }

        public void StartThread() {
            // DoWork runs on this new thread until RequestStop sets the flag.
            workerThread = new Thread(DoWork);
            workerThread.Start();
        }

        public void StopThread() {
            RequestStop();
            // Blocks the caller until the worker's loop sees the flag and exits.
            workerThread.Join();
        }
        

        public void DoWork()
        {
            while (!_shouldStop)
            {
                // Each iteration holds the shared mutex for one moveHand step, then sleeps about a
                // millisecond, so the step rate depends on the sleep and the clock.
                mut.WaitOne();
                moveHand();
                mut.ReleaseMutex();
                System.Threading.Thread.Sleep(1);
            }
        }

        public void RequestStop()
        {
            _shouldStop = true;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Resize += new System.EventHandler(this.BelleRia_Resize);
            this.ResumeLayout(false);
              
        }



        public void Initialize(Form parentForm)
        {            
            // Starts the worker, records the form so OnPaint stops throwing, and hooks the form's
            // closing to stop the worker.
            StartThread();
            this.parentForm = parentForm;
            parentForm.FormClosing += new FormClosingEventHandler(form_FormClosing);            
        }

        private void form_FormClosing(object sender, FormClosingEventArgs e)
        {
            StopThread();
        }


        /// <summary>
        /// Last seen size, used in the designer to tell whether the width or the height changed.
        /// </summary>
        int lastWidth = -1;
        int lastHeight = -1;

        protected override void OnSizeChanged(EventArgs e)
        {
            // In the designer the control is held at 2:1: a width change sets the height to width
            // / 2 (300 wide gives 150), otherwise a height change sets the width to twice the
            // height.
            if (this.DesignMode)
            {
                if (Width != lastWidth)
                {
                    Height = Width / 2;
                }
                else if (Height != lastHeight)
                {
                    Width = Height * 2;
                }
            }
            
            lastWidth = Width;
            lastHeight = Height;
            

            this.Invalidate();
            base.OnSizeChanged(e);
        }

        private void BelleRia_Resize(object sender, EventArgs e)
        {
            Invalidate();
        }

    }


    /// <summary>
    /// TextLayoutHelper
    /// </summary>
    public class TextLayoutHelper2
    {
        /// <summary>
        /// eTextRectPosition
        /// </summary>        
        public enum eTextRectPosition
        {
            eTopCenter,
            eTopLeft,
            eTopRight,
            eBottomCenter,
            eBottomLeft,
            eBottomRight
        }

        /// <summary>
        /// Function: BuildTextRectangle
        /// </summary>        
        /// 
        public static Rectangle BuildTextRectangle(Graphics graphics, Font font, string str, Point pt, eTextRectPosition position)
        {
            SizeF size = graphics.MeasureString(str, font);
            // Width gets 10 px of padding beyond the measured text; the offsets below use only the
            // measured width, so centered rectangles extend 10 px further right of the text.
            Rectangle rect = new Rectangle(pt.X, pt.Y, ((int)size.Width + 10), (int)size.Height);

            // Only the two center positions move the rectangle; the others keep its top-left at
            // pt.
            switch (position)
            {
                case eTextRectPosition.eTopCenter:
                    rect.Offset(-(int)(size.Width / 2), 0);
                    break;
                case eTextRectPosition.eTopLeft:
                    // Defaults to left of X and Below Y
                    break;
                case eTextRectPosition.eTopRight:
                    // Defaults to left of X and Below Y
                    break;
                case eTextRectPosition.eBottomCenter:
                    // Example: text measuring 40 by 14 anchored at (100, 50) yields (80, 36, 50,
                    // 14), with the text centered above the point.
                    rect.Offset(-(int)(size.Width / 2), -(int)(size.Height));
                    break;
                case eTextRectPosition.eBottomLeft:
                    break;
                case eTextRectPosition.eBottomRight:
                    break;
            }
            return rect;
        }
    }
}
