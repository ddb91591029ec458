/*
 * Draws a clickable triangular arrow that points left or right and changes its gradient fill with
 * mouse state. The mouse overrides set the pressed and entered flags and call Invalidate. OnPaint
 * first rebuilds the shared triangle in points from the current size through SetupArrowButton,
 * then reads those flags to pick a fill.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace EControl
{
    public class ArrowButton : Control
    {
        public enum ArrowDirection { Left, Right };
        /// <summary>
        /// Set only by the mouse overrides and read in OnPaint, where pressed wins over entered
        /// when both are true.
        /// </summary>
        bool pressed = false, entered = false;
        /// <summary>
        /// Triangle vertices in client coordinates, rewritten by SetupArrowButton on every paint so
        /// they follow the current size.
        /// </summary>
        Point[] points = new Point[3];
        ArrowDirection direction = ArrowDirection.Left;
        

        public ArrowButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public ArrowDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// For Left the base runs down x = Width - 2 and the tip sits at the left edge halfway
        /// down; Right mirrors this. A 20 by 30 control gives (18,0), (18,30), (0,15) for Left and
        /// (0,0), (0,30), (18,15) for Right. A direction value outside these two cases leaves the
        /// previous points as they were.
        /// </summary>
        protected void SetupArrowButton(Rectangle r)
        {
            switch (direction)
            {
                case ArrowDirection.Left:
                    points[0].X = r.Width - 2; points[0].Y = 0;
                    points[1].X = r.Width - 2; points[1].Y = r.Height;
                    points[2].X = 0; points[2].Y = r.Height / 2;
                    break;
                case ArrowDirection.Right:
                    points[0].X = 0; points[0].Y = 0;
                    points[1].X = 0; points[1].Y = r.Height;
                    points[2].X = r.Width - 2; points[2].Y = r.Height / 2;
                    break;
            }
        }


        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            this.SetupArrowButton(r);

            // The fill is drawn with HighSpeed, and AntiAlias is switched on only for the black
            // outline afterwards, so the smoothed edge comes from the outline alone.
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
            if (this.Enabled)
            {
                if (this.pressed)
                {
                    using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.GreenYellow, Color.White, LinearGradientMode.Vertical))
                        e.Graphics.FillPolygon(brush, points);
                }
                else
                {
                    if (this.entered)
                    {
                        using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.DeepSkyBlue, Color.White, LinearGradientMode.Vertical))
                            e.Graphics.FillPolygon(brush, points);
                    }
                    else
                    {
                        // The idle fill is skipped when the clip rectangle has zero width or
                        // height; the outline call below still runs.
                        if (e.ClipRectangle.Width != 0 && e.ClipRectangle.Height != 0)
                        {
                            using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.Gray, Color.White, LinearGradientMode.Vertical))
                                e.Graphics.FillPolygon(brush, points);
                        }
                    }
                }
            }
            else
            {
                using (LinearGradientBrush brush = new LinearGradientBrush(r, Color.DarkGray, Color.Gray, LinearGradientMode.Vertical))
                    e.Graphics.FillPolygon(brush, points);
            }
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
            e.Graphics.DrawPolygon(Pens.Black, points);
            base.OnPaint(e);
        }



        protected override void OnMouseEnter(EventArgs e)
        {
            this.entered = true;
            this.Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.entered = false;
            this.Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.pressed = true;
            this.Invalidate();
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.pressed = false;
            this.Invalidate();
            base.OnMouseUp(e);
        }

    }
}
