/*
 * Draws a horizontal gauge bar whose filled length shows Value between Minimum and Maximum. A
 * three-color gradient covers the whole inner area, and a base-colored mask then hides the part
 * beyond the value. A translucent highlight goes over the top half, followed by the value text
 * when ShowValue is on. SetupETemperature caches the rectangles and outline paths from the current
 * size, at construction and on every size change, so OnPaint only computes the mask.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace EControl
{
    public class ETemperature : Control
    {
        //Private Parameter
        int mMin=0, mMax = 100, mPos = 60;
        Color cStart = Color.LightSeaGreen, cMiddle = Color.Yellow, cEnd = Color.Red,
           cOutLine = Color.Black, cInLine = Color.White, cBase = Color.LightGray;
        ContentAlignment textalign = ContentAlignment.MiddleLeft;
        ContentAlignment valuealign = ContentAlignment.MiddleRight;
        Rectangle rectOut, rectIn, rectLight, rectMask, rectLeft, rectRight;
        GraphicsPath pOutLine, pInLine;
        bool bShowValue = false;

        /// <summary>
        /// Clamps into Minimum..Maximum and repaints; with the defaults 0 and 100, setting 150
        /// stores 100 and setting -5 stores 0.
        /// </summary>
        public int Value
        {
            get { return mPos; }
            set
            {
                mPos = value;
                if (mPos < mMin)
                    mPos = mMin;
                if (mPos > mMax)
                    mPos = mMax;
                this.Invalidate();
            }
        }

        public bool ShowValue
        {
            get { return bShowValue; }
            set
            {
                bShowValue = value;
                this.Invalidate();
            }
        }

        public int Maximum
        {
            get { return mMax; }
            set { mMax =value; }
        }

        public int Minimum
        {
            get { return mMin; }
            set { mMin = value; }
        }

        public Color ColorStart
        {
            get { return cStart; }
            set { cStart = value; }
        }

        public Color ColorMiddle
        {
            get { return cMiddle; }
            set { cMiddle = value; }
        }

        public Color ColorEnd
        {
            get { return cEnd; }
            set { cEnd = value; }
        }

        public Color ColorOutLine
        {
            get { return cOutLine; }
            set { cOutLine = value; }
        }

        public Color ColorInLine
        {
            get { return cInLine; }
            set { cInLine = value; }
        }

        public Color ColorBase
        {
            get { return cBase; }
            set { cBase = value; }
        }

        public ETemperature()
        {
            //OptimizedDoubleBuffer(減少電子花屏用的最主要用法)
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetupETemperature();
        }

        public void SetupETemperature()
        {
            // One pixel comes off the outer width and height so a one-pixel outline along the
            // right and bottom edges stays inside the client area. rectIn sits one pixel further
            // in on every side.
            rectOut = new Rectangle(0, 0, this.Width - 1, this.Height - 1);
            rectIn = new Rectangle(1, 1, this.Width - 3, this.Height - 3);
            rectLight = new Rectangle(0, 0, this.Width - 1, this.Height / 2);
            // The left half reaches one pixel into the right half so the two gradients overlap and
            // leave no seam; the right half reaches the right edge at any width.
            rectLeft = new Rectangle(rectIn.Left, rectIn.Top, rectIn.Width / 2 + 1, rectIn.Height);
            rectRight = new Rectangle(rectIn.Left + rectIn.Width / 2, rectIn.Top, rectIn.Width - rectIn.Width / 2, rectIn.Height);
            // Old paths are disposed before being replaced; the null-conditional covers the first
            // call from the constructor.
            pOutLine?.Dispose();
            pInLine?.Dispose();
            pOutLine = ELibs.CreateRoundRectPath(rectOut, new Size(2, 2));
            pInLine = ELibs.CreateRoundRectPath(rectIn, new Size(2, 2));
        }


        protected override void OnPaint(PaintEventArgs pe)
        {
            //Mask
            int maskw = (int)((float)(mPos - this.mMin) / (float)(this.mMax - this.mMin) * rectIn.Width);
            // maskw is the filled width as a share of rectIn.Width. With a range of 0 to 100,
            // Value 60 and an inner width of 98, it is 58.8, truncated to 58, so the mask starts
            // at x = 59 and is 40 wide. The mask starts one row below rectIn's top and stops where
            // the inner outline's right and bottom edges are drawn, so those edges stay visible.
            // At Value equal to Maximum its width is 0.
            rectMask = new Rectangle( maskw + 1, 
                                      rectIn.Top + 1,
                                      rectIn.Width - maskw,
                                      rectIn.Height - 1);

            //Background
            using (LinearGradientBrush brush = new LinearGradientBrush(rectRight, cMiddle, cEnd, LinearGradientMode.Horizontal))
                pe.Graphics.FillRectangle(brush, rectRight);
            // The left half is drawn after the right, so its extra overlapping column is the one
            // that shows.
            using (LinearGradientBrush brush = new LinearGradientBrush(rectLeft, cStart, cMiddle, LinearGradientMode.Horizontal))
                pe.Graphics.FillRectangle(brush, rectLeft);

            //Margin and Border
            using (Pen pen = new Pen(cOutLine))
                pe.Graphics.DrawPath(pen, pOutLine);
            using (Pen pen = new Pen(cInLine))
                pe.Graphics.DrawPath(pen, pInLine);

            //Mask
            using (SolidBrush brush = new SolidBrush(this.cBase))
                pe.Graphics.FillRectangle(brush, rectMask);

            //Light Rectangle
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(50, 255, 255, 255)))
                pe.Graphics.FillRectangle(brush, rectLight);

            //Value
            if (ShowValue)
            {
                if (this.Value.ToString().Length > 0)
                {
                    // The text is placed within the whole control by valuealign, MiddleRight, with
                    // the measured size truncated to whole pixels.
                    SizeF size = pe.Graphics.MeasureString(this.Value.ToString(), this.Font);
                    using (SolidBrush brush = new SolidBrush(this.ForeColor))
                        pe.Graphics.DrawString(this.Value.ToString(), this.Font,
                            brush, ELibs.Align(this.Size, Size.Truncate(size), this.valuealign));
                }
            }
            base.OnPaint(pe);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetupETemperature();
        }
    }
}
