/*
 * Draws a button from up to five images, picking one by state and placing it with ImageAlign, or
 * filling the whole control with a solid color when that state has no image. The mouse overrides
 * keep the pressed and entered flags current and call Invalidate, as does each property setter, so
 * OnPaint redraws from the latest state. After the state image it adds a selection overlay when
 * HasSelect is set, then the text, optionally laid out vertically.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace EControl
{
    public class IconButton : Control
    {
        private Image iBG, iEnter, iPressed, iDisable, iSelect;
        /// <summary>
        /// Written only by the mouse overrides and read by OnPaint, where a disabled control
        /// ignores both and pressed takes priority over entered.
        /// </summary>
        private bool pressed = false, entered = false;
        private bool textvertical = false;
        private bool select = false;
        private ContentAlignment textalign = ContentAlignment.MiddleCenter;
        private ContentAlignment imagealign = ContentAlignment.MiddleCenter;

        public IconButton()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
        }

        public Image ImageBG
        {
            get { return iBG; }
            set
            {
                iBG = value;
                this.Invalidate();
            }
        }
        public Image ImageEnter
        {
            get { return iEnter; }
            set
            {
                iEnter = value;
                this.Invalidate();
            }
        }
        public Image ImagePressed 
        {
            get { return iPressed; }
            set
            {
                iPressed = value;
                this.Invalidate();
            }
        }
        public Image ImageDisable
        {
            get { return iDisable; }
            set
            {
                iDisable = value;
                this.Invalidate();
            }
        }
        public Image ImageSelect
        {
            get { return iSelect; }
            set
            {
                iSelect = value;
                this.Invalidate();
            }
        }
        public ContentAlignment TextAlign
        {
            get { return textalign; }
            set
            {
                textalign = value;
                this.Invalidate();
            }
        }
        public ContentAlignment ImageAlign
        {
            get { return imagealign; }
            set
            {
                imagealign = value;
                this.Invalidate();
            }
        }
        public bool TextVertical
        {
            get { return textvertical; }
            set
            {
                textvertical = value;
                this.Invalidate();
            }
        }
        public bool HasSelect
        {
            get { return select; }
            set
            {
                select = value;
                this.Invalidate();
            }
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




        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle r = new Rectangle(0, 0, this.Width, this.Height);
            // Priority runs disabled, then pressed, then hover, then idle. Their fallbacks are
            // gray, blue, yellow and white, each covering the full client rectangle.
            if (this.Enabled)
            {
                if (this.pressed)
                {
                    if (iPressed != null)
                    {
                        // Each image is placed at the offset from ELibs.Align rather than fitted
                        // to the control, so it may leave parts of the control unpainted or be
                        // clipped.
                        Point p = ELibs.Align(Size, iPressed.Size, imagealign);
                        e.Graphics.DrawImage(iPressed, p.X, p.Y);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.Blue, r);
                    }
                }
                else if (entered)
                {
                    if (iEnter != null)
                    {
                        Point p = ELibs.Align(Size, iEnter.Size, imagealign);
                        e.Graphics.DrawImage(iEnter, p.X, p.Y);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.Yellow, r);
                    }
                }
                else
                {
                    if (iBG != null)
                    {
                        Point p = ELibs.Align(Size, iBG.Size, imagealign);
                        e.Graphics.DrawImage(iBG, p.X, p.Y);
                    }
                    else
                    {
                        e.Graphics.FillRectangle(Brushes.White, r);
                    }
                }
            }
            else
            {
                if (iDisable != null)
                {
                    Point p = ELibs.Align(Size, iDisable.Size, imagealign);
                    e.Graphics.DrawImage(iDisable, p.X, p.Y);
                }
                else
                {
                    e.Graphics.FillRectangle(Brushes.Gray, r);
                }
            }


            // The selection image is drawn over the state image using the same ImageAlign. Without
            // one, a 6-pixel pen outlines r. The stroke is centered on r's edges, and r ends at
            // Width and Height, so roughly half of the stroke falls outside the control and is
            // clipped.
            if (this.HasSelect)
            {
                if (iSelect != null)
                {
                    Point p = ELibs.Align(Size, iSelect.Size, imagealign);
                    e.Graphics.DrawImage(iSelect, p.X, p.Y);
                }
                else
                {
                    using (Pen pen = new Pen(Color.LawnGreen, 6))
                        e.Graphics.DrawRectangle(pen, r);
                }
            }
            
            if (this.Text.Length > 0)
            {
                SizeF ts = e.Graphics.MeasureString(Text, Font);
                // Swapping width and height lets Align position the rotated text box; text
                // measuring 60 by 15 is aligned as if it were 15 wide and 60 tall.
                if (textvertical)
                {
                    float temp = ts.Width;
                    ts.Width = ts.Height;
                    ts.Height = temp;
                }
                Point p = ELibs.Align(Size, Size.Truncate(ts), textalign);
                // When a background image exists, Y is replaced by that image's height so the text
                // starts just below it, whatever the vertical part of TextAlign says; X still
                // comes from the alignment.
                if (ImageBG != null)
                    p.Y = ImageBG.Height;
                // For horizontal text the format is null, which the using statement accepts
                // without disposing anything, and DrawString then applies its default layout.
                using (SolidBrush brush = new SolidBrush(this.ForeColor))
                using (StringFormat format = textvertical ? new StringFormat(StringFormatFlags.DirectionVertical) : null)
                    e.Graphics.DrawString(Text, Font, brush, p, format);
            }
        }    
    }
}
