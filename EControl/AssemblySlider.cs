using System;
using System.Windows.Forms;
using System.Drawing;

namespace EControl
{
    /// <summary>
    /// A slider built from this library's parts: the text on the first line, then a left arrow,
    /// an ETemperature bar showing Value and a right arrow on the second. An arrow click moves
    /// Value one step down or up.
    /// </summary>
    public class AssemblySlider : Control
    {
        public enum AssemblySliderStyle { TwoLine };
        const int LineHeight = 20;
        AssemblySliderStyle style = AssemblySliderStyle.TwoLine;
        ArrowButton left = new ArrowButton();
        ArrowButton right = new ArrowButton();
        ETemperature bar = new ETemperature();
        public event EventHandler<EventArgs> ValueChangeEvent;

        public AssemblySliderStyle Style
        {
            get { return style; }
            set { style = value; }
        }

        /// <summary>
        /// Clamped by the bar into its Minimum and Maximum; ValueChangeEvent is raised only when
        /// the stored value changes.
        /// </summary>
        public int Value
        {
            get { return bar.Value; }
            set
            {
                int old = bar.Value;
                bar.Value = value;
                if (bar.Value != old)
                    OnValueChangeEvent(EventArgs.Empty);
            }
        }

        public AssemblySlider()
        {
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            left.Direction = ArrowButton.ArrowDirection.Left;
            right.Direction = ArrowButton.ArrowDirection.Right;
            bar.ShowValue = true;
            left.Click += new EventHandler(OnLeftClick);
            right.Click += new EventHandler(OnRightClick);
            this.Controls.Add(left);
            this.Controls.Add(bar);
            this.Controls.Add(right);
            this.Size = new Size(200, 2 * LineHeight);
        }

        /// <summary>
        /// The arrows are squares at both ends of the second line and the bar fills the space
        /// between them.
        /// </summary>
        protected void SetupAssemblySlider()
        {
            left.Bounds = new Rectangle(0, LineHeight, LineHeight, LineHeight);
            bar.Bounds = new Rectangle(LineHeight + 2, LineHeight, Width - 2 * LineHeight - 4, LineHeight);
            right.Bounds = new Rectangle(Width - LineHeight, LineHeight, LineHeight, LineHeight);
        }

        protected virtual void OnValueChangeEvent(EventArgs e)
        {
            EventHandler<EventArgs> handler = ValueChangeEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnLeftClick(object sender, EventArgs e)
        {
            Value = Value - 1;
        }

        private void OnRightClick(object sender, EventArgs e)
        {
            Value = Value + 1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using (SolidBrush brush = new SolidBrush(this.ForeColor))
                e.Graphics.DrawString(this.Text, this.Font, brush, 0, 0);
            base.OnPaint(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            this.Invalidate();
            base.OnTextChanged(e);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            SetupAssemblySlider();
        }
    }
}
