/*
 * A WinForms control that plots a piecewise line through draggable points on a square grid. Each
 * axis is labelled either from a string list or as 0 to 100 percent. Points are stored in grid
 * units, meaning indices into the X and Y label lists, and are converted to pixels through
 * CoordGrid2Real and back through CoordReal2Grid for each draw and hit test. Mouse down selects
 * the point under the last recorded cursor position, and mouse move drags it, passing each new
 * grid position through FixPointLimited so OnFixPointMove handlers can adjust it. Mouse up ends
 * the drag. OnPaint layers the range, grid, labels, line and points, with virtual hooks for
 * subclasses.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using System.Drawing.Drawing2D;

namespace FixChart
{
	/// <summary>
	/// Grid geometry lives in GridRect, recomputed by SetupFixChart; all other state is indices and
	/// grid-unit points that are mapped to pixels when needed.
	/// </summary>
	public class FixChart :Control
	{
        // 設定網格大小以及標籤編排
		protected Rectangle GridRect = new Rectangle(50,20,200,200);
		/// <summary>
		/// Label step per axis, used in list mode: with 10 labels and a step of 3, grid lines fall
		/// at indices 0, 3, 6 and 9.
		/// </summary>
		protected int GridXDiv = 1,GridYDiv = 1;
		/// <summary>
		/// The label counts set the grid resolution, so a point's X runs from 0 to
		/// XCoordData.Count-1, and likewise for Y.
		/// </summary>
		protected List<string> XCoordData = new List<string>();
		protected List<string> YCoordData = new List<string>();
		/// <summary>
		/// Axis titles and units drawn by DrawXYString; a unit appears in parentheses only when the
		/// matching style flag is set.
		/// </summary>
		protected string XCoordText = "";
		protected string YCoordText = "";
		protected string XUnitText = "";
		protected string YUnitText = "";
        /// <summary>
        /// Index of the point under the cursor, or -1; drives the hover ring.
        /// </summary>
        protected int FixPointHit = -1;
        /// <summary>
        /// Index of the selected or dragged point, or -1 when the last mouse down hit nothing.
        /// </summary>
        protected int FixPointCurrent= -1;
        /// <summary>
        /// Pixel size of the point icons, of their square hit box, and of the test-point marker.
        /// </summary>
        protected int FixPointSize = 20;
        // 設定轉折點
		protected List<Point> FixPoint = new List<Point>();
        /// <summary>
        /// Reading marker in grid units, drawn only when ShowTestPoint is set; UISmartFan writes
        /// it.
        /// </summary>
        protected Point TestPoint = new Point();

        /// <summary>
        /// While true, OnPaint draws nothing and UISmartFan ignores new readings.
        /// </summary>
        protected bool ScrollMode = false;

        /// <summary>
        /// Last cursor position from OnMouseMove; OnMouseDown hit-tests here rather than at its own
        /// event location.
        /// </summary>
        protected Point MsLocation = new Point(0, 0);
		/// <summary>
		/// True between mouse down and mouse up; a point is dragged only while it is set.
		/// </summary>
		protected bool MsClick;
        protected bool MsMove = false;

        protected Pen
            pInLine = new Pen(Color.LightGray , 1f),
			pOutLine = new Pen(Color.Black , 2f),
            pCrossLine = new Pen(Color.CadetBlue, 1f),
            pMainLine = new Pen(Color.Blue, 2f),
            pPointOutLine = new Pen(Color.Black, 2f);

        protected SolidBrush
			bBase = new SolidBrush(Color.SkyBlue),
			bSelect = new SolidBrush(Color.Orange),
            bTextDark = new SolidBrush(Color.Black),
			bTextLight = new SolidBrush(Color.Black);

        private StringFormat textRtoL = new StringFormat(StringFormatFlags.DirectionRightToLeft);
        private StringFormat textVertical = new StringFormat(StringFormatFlags.DirectionVertical);
        private Font fontPercent = new Font("Arial", 8);

        // 設定事件觸發器
        public event EventHandler<CurrentSelect> OnFixPointMove;
		/// <summary>
		/// Replacing the style through ChartStyle repaints, but changing its fields directly does
		/// not.
		/// </summary>
		protected FixChartStyle StyleFlag = new FixChartStyle();
        #region Properties
		/// <summary>
		/// The setter swaps the list reference and repaints; the getter returns the live list, so
		/// edits made through it show only on the next repaint.
		/// </summary>
		public List<string> XData
		{
			get
			{
				return XCoordData;
			}
			set
			{
				XCoordData = value;
				this.Invalidate();
			}
		}
		public List<string> YData
		{
			get
			{
				return YCoordData;
			}
			set
			{
				YCoordData = value;
				this.Invalidate();
			}
		}
		public int XDivisor
		{
			get { return GridXDiv; }
			set
			{
				GridXDiv = value;
				this.Invalidate();
			}
		}
		public int YDivisor
		{
			get { return GridYDiv; }
			set 
			{ 
				GridYDiv = value;
				this.Invalidate();
			}
		}
		public string XString
		{
			get { return XCoordText;}
			set
			{
				XCoordText = value;
				this.Invalidate();
			}
		}
		public string YString
		{
			get { return YCoordText; }
			set
			{
				YCoordText = value;
				this.Invalidate();
			}
		}
		public string XUnit
		{
			get { return XUnitText; }
			set
			{
				XUnitText = value;
				this.Invalidate();
			}
		}
		public string YUnit
		{
			get { return YUnitText; }
			set
			{
				YUnitText = value;
				this.Invalidate();
			}
		}
        /// <summary>
        /// Read-only index of the selected point, -1 when none.
        /// </summary>
        public int CurrentSelect
        {
            get { return FixPointCurrent; }
        }
        public FixChartStyle ChartStyle
        {
            get 
            {
                return StyleFlag;
            }
            set
            {
                StyleFlag = value;
                this.Invalidate();
            }
        }
        #endregion Properties

        /// <summary>
        /// Seeds ten labels 0..9 per axis and two points at (3,3) and (6,6), then sets the size
        /// before SetupFixChart so the grid is computed from the 300-pixel height.
        /// </summary>
        public FixChart()
		{
			// Double buffering avoids flicker on drag repaints, and transparency support must be
			// enabled before BackColor can be Color.Transparent.
			this.SetStyle(ControlStyles.SupportsTransparentBackColor |
				ControlStyles.OptimizedDoubleBuffer,true);
			this.BackColor = Color.Transparent;
			XCoordData.Clear();
			YCoordData.Clear();
			for (int i = 0; i < 10; i++)
			{
				XCoordData.Add(i.ToString());
			}
			for (int i = 0; i < 10; i++)
			{
				YCoordData.Add(i.ToString());
			}
			FixPoint.Clear();
			FixPoint.Add(new Point(3, 3));
			FixPoint.Add(new Point(6, 6));
            XCoordText = string.Format("This is X");
			YCoordText = string.Format("This is Y");
			this.Text = string.Format("FixChart");
			this.Height = 300;
			this.Width = 360;

			SetupFixChart();
		}

        /// <summary>
        /// Sizes a square grid from the control height, minus room for the X labels and title
        /// measured in the current Font, and shifts its left edge past the Y labels; Top stays at
        /// 20. It runs from the constructor and on every resize.
        /// </summary>
        private void SetupFixChart()
        {
            // Creates the handle early.
            Graphics g = Graphics.FromHwnd(Handle);

            // If "0000" measures 28 by 13 pixels, a 300-pixel-high control gets a 300-(56+13)=231
            // pixel square.
            GridRect.Width = Size.Height - (int)(g.MeasureString("0000", Font).Width * 2f + g.MeasureString("0000", Font).Height);
            GridRect.Height = GridRect.Width;
            // The left edge leaves room for a six-digit label plus one text height for the
            // vertical Y title.
            GridRect.Location = new Point((int)(g.MeasureString("000000", Font).Width + g.MeasureString("0000", Font).Height), GridRect.Top);
            g.Dispose();
        }
		/// <summary>
		/// The drawing order is the stacking order: range band under the grid, then grid, frame,
		/// titles, axes and curve, with points on top.
		/// </summary>
		protected override void OnPaint(PaintEventArgs pe)
		{
            if (ScrollMode)
                return;

            // The range band, points and position readout appear only when enabled; a disabled
            // chart still shows the grid and curve.
            if (Enabled)
            {
                pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                DrawFixPointRange(pe.Graphics);
            }

			// Grid lines are drawn with HighSpeed so one-pixel lines stay crisp; anti-aliasing is
			// switched back on before the curve.
			pe.Graphics.SmoothingMode = SmoothingMode.HighSpeed;
			DrawGrid(pe.Graphics);
			pe.Graphics.DrawRectangle(pInLine, GridRect);			
			DrawXYString(pe.Graphics);
            pe.Graphics.DrawLine(pOutLine, new Point(GridRect.Left, GridRect.Top), new Point(GridRect.Left, GridRect.Bottom));
            pe.Graphics.DrawLine(pOutLine, new Point(GridRect.Left, GridRect.Bottom), new Point(GridRect.Right, GridRect.Bottom));			pe.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			DrawLine(pe.Graphics);

            if (Enabled)
            {
                DrawFixPoint(pe.Graphics);
                if (StyleFlag.ShowPointPos)
                    DrawFixPointPos(pe.Graphics);
            }
		}

		/// <summary>
		/// List mode draws one line per label step, spaced over Count-1 intervals so the last line
		/// lands on the far edge; percent mode always draws 11 lines at 10 percent steps. Labels
		/// are drawn only when the matching ShowTextList flag is set.
		/// </summary>
		protected virtual void DrawGrid(Graphics e)
        {
			int i;
            // ---------------X---------------//
			if (!StyleFlag.XShowPercent)
			{
				// With 10 labels and a step of 3 the bound is 3.33, so i runs 0..3, lines fall at
				// fractions 0, 1/3, 2/3 and 1, and labels 0, 3, 6 and 9 are drawn.
				for (i = 0; i < (float)XCoordData.Count / (float)GridXDiv; i++)
                {
					int XCoord = GridRect.Left + (int)(GridRect.Width *
						((float)i * (float)GridXDiv / (XCoordData.Count - 1)));
                    e.DrawLine(pInLine, new Point(XCoord, GridRect.Top),new Point(XCoord, GridRect.Top + GridRect.Height));

                    if (StyleFlag.XShowTextList)
                    {
                        // Vertical text just below the bottom edge, nudged 6 pixels left to sit
                        // under its line.
                        e.DrawString(XCoordData[i * GridXDiv], Font, bTextDark, new PointF(XCoord - 6, GridRect.Top + GridRect.Height + 3), textVertical);
                    }
				}
			}
			else//當XShowPercent為True時
			{
				for (i = 0; i <= 10; i++)
                {
					// i*10/100 gives the fractions 0, 0.1 … 1.0 across the width.
					int XCoord = GridRect.Left + (int)(GridRect.Width * ((float)i * 10 / 100));
                    e.DrawLine(pInLine, new Point(XCoord, GridRect.Top), new Point(XCoord, GridRect.Top + GridRect.Height));

                    if (StyleFlag.XShowTextList)
                    {
                        e.DrawString(string.Format("{0}", (i * 10)), Font, bTextDark, new PointF(XCoord - 6, GridRect.Top + GridRect.Height + 3), textVertical);
                    }
				}
                // 不顯示文字時
                if (!StyleFlag.XShowTextList)
                {
                    
                    // Both halves are one pixel wider than half the grid, so odd widths leave no
                    // gap between them.
                    Rectangle leftBlock = new Rectangle(GridRect.Left, GridRect.Bottom, GridRect.Width / 2 + 1, 10);
                    Rectangle rightBlock = new Rectangle(GridRect.Left + (GridRect.Width / 2), GridRect.Bottom, GridRect.Width / 2 + 1, 10);
                    // Without labels, a 10-pixel bar under the axis shades green to yellow over
                    // the left half and yellow to red over the right, the two halves meeting at
                    // yellow; the left half is painted last, over the shared pixel.
                    using (LinearGradientBrush brush = new LinearGradientBrush(rightBlock, Color.Yellow, Color.Red, LinearGradientMode.Horizontal))
                        e.FillRectangle(brush, rightBlock);
                    using (LinearGradientBrush brush = new LinearGradientBrush(leftBlock, Color.LightSeaGreen, Color.Yellow, LinearGradientMode.Horizontal))
                        e.FillRectangle(brush, leftBlock);
                }

			}
            // ---------------Y---------------//
			if (!StyleFlag.YShowPercent)
			{
				// Same stepping as X, but measured up from the bottom edge, so index 0 sits at the
				// bottom.
				for (i = 0; i < (float)YCoordData.Count / (float)GridYDiv; i++)
				{
					int YCoord = GridRect.Top + GridRect.Height - (int)(GridRect.Height * ((float)i * (float)GridYDiv /(YCoordData.Count - 1)));
					e.DrawLine(pInLine,new Point(GridRect.Left, YCoord),
						new Point(GridRect.Left + GridRect.Width, YCoord));
                    if (StyleFlag.YShowTextList)
                    {
                        e.DrawString(YCoordData[i * GridYDiv], Font, bTextDark, new PointF(GridRect.Left, YCoord - 6), textRtoL);
                    }
				}
			}
			else//當YShowPercent為True
			{
				for (i = 0; i <= 10; i++)
				{

					int YCoord = GridRect.Top + GridRect.Height - (int)(GridRect.Height * ((float)i * 10 / 100));
					e.DrawLine(pInLine,new Point(GridRect.Left, YCoord),
						new Point(GridRect.Left + GridRect.Width, YCoord));
                    if (StyleFlag.YShowTextList)
                    {
                        // Y percent labels use the fixed 8-point Arial font, while X percent
                        // labels use the control Font.
                        e.DrawString(string.Format("{0}", (i * 10)), fontPercent, bTextDark, new PointF(GridRect.Left, YCoord - 6), textRtoL);
                    }
				}
                if (!StyleFlag.YShowTextList)
                {
                    // Without Y labels, the FanFast image marks the top of the axis and FanSlow
                    // the bottom, both 30 pixels left of the grid.
                    e.DrawImage(global::FixChart.Properties.Resources.FanFast, new Point(GridRect.Left - 30, 10));
                    e.DrawImage(global::FixChart.Properties.Resources.FanSlow, new Point(GridRect.Left - 30, GridRect.Bottom - 20));
                }
			}
		}

        /// <summary>
        /// Draws each point's icon centred on its pixel position, using Select for FixPointCurrent
        /// and Nornal for the rest, then the hover ring and the optional test point.
        /// </summary>
        protected virtual void DrawFixPoint(Graphics e)
        {
            // ForEach passes only the value, so this counter, shared with the delegate, recovers
            // each point's index.
            int i = 0;
            FixPoint.ForEach(delegate(Point pos)
            {
                Point MouseP = CoordGrid2Real(pos);
                if (i == FixPointCurrent)
                {

                    e.DrawImage(global::FixChart.Properties.Resources.Select, new Point(MouseP.X - FixPointSize / 2, MouseP.Y - FixPointSize / 2));
                }
                else
                {
                    e.DrawImage(global::FixChart.Properties.Resources.Nornal, new Point(MouseP.X - FixPointSize / 2, MouseP.Y - FixPointSize / 2));
                }
                i++;
            });

            // The hover ring is 10 pixels wider than the icon and centred on the same spot.
            if (FixPointHit >= 0)
            {
                Point p = CoordGrid2Real(FixPoint[FixPointHit]);
                e.DrawEllipse(pInLine, p.X - (FixPointSize + 10) / 2, p.Y - (FixPointSize + 10) / 2, FixPointSize + 10, FixPointSize + 10);                
            }
            if (ChartStyle.ShowTestPoint)
            {
                Point TP =  CoordGrid2Real(TestPoint);
                e.FillEllipse(bSelect, TP.X - FixPointSize / 2, TP.Y - FixPointSize / 2, FixPointSize, FixPointSize);
            }
        }

        /// <summary>
        /// Empty hook, run before the grid, so anything it draws lies beneath everything else.
        /// </summary>
        protected virtual void DrawFixPointRange(Graphics e) { }

        /// <summary>
        /// Draws crosshair lines from the cursor down to the bottom edge and left to the left edge.
        /// </summary>
        protected virtual void DrawCross(Graphics e)
        {
            e.DrawLine(pCrossLine, MsLocation, new Point(MsLocation.X, GridRect.Top + GridRect.Height));
            e.DrawLine(pCrossLine, new Point(GridRect.Left, MsLocation.Y), MsLocation);
        }

        /// <summary>
        /// Builds Count+2 vertices: a lead-in at X 0 with the first point's height, every point in
        /// list order, and a tail at the last X index with the last point's height, so the curve
        /// stays flat outside the points. Points (3,3) and (6,6) with 10 labels give (0,3), (3,3),
        /// (6,6), (9,6).
        /// </summary>
        protected virtual void DrawLine(Graphics e)
        {
            // The FixPoint[0] reads below would throw on an empty list.
            if (FixPoint.Count == 0)
                return;

            Point[] points = new Point[FixPoint.Count + 2];
            points[0] = CoordGrid2Real(new Point(0, FixPoint[0].Y));
            int i = 1;
            FixPoint.ForEach(delegate(Point pos)
            {
                //画出转折点的射线//
                points[i] = CoordGrid2Real(pos);
                i++;
            });
            points[FixPoint.Count + 1] = CoordGrid2Real(new Point(XCoordData.Count - 1, FixPoint[FixPoint.Count - 1].Y));
            e.DrawLines(pMainLine, points);
        }
        /// <summary>
        /// Shows the selected point's value on each axis in an orange box at the point's
        /// projection: the label text in list mode, or a percentage in percent mode.
        /// </summary>
        protected virtual void DrawFixPointPos(Graphics e)
        {
            // Returns when nothing is selected or the index lies outside the list.
            if (FixPointCurrent < 0 || FixPointCurrent >= FixPoint.Count)
                return;

            Point MouseP = CoordGrid2Real(FixPoint[FixPointCurrent]);

            // A single space is shown when a list-mode coordinate falls outside the labels.
            string msg_XPt = string.Format(" ");
            string msg_YPt = string.Format(" ");

            if (!StyleFlag.XShowPercent)
            {
                if (FixPoint[FixPointCurrent].X >= 0 && FixPoint[FixPointCurrent].X < XCoordData.Count)
                {
                    msg_XPt = string.Format("{0}", XCoordData[FixPoint[FixPointCurrent].X]);
                }
            }
            else
            {
                // Percent of the axis span: with 10 labels, X 3 gives 300/9 = 33; negative results
                // are raised to 0.
                int XPt = new Range(0, XCoordData.Count - 1).ToPercent(FixPoint[FixPointCurrent].X);
                if (XPt < 0)
                    XPt = 0;
                msg_XPt = string.Format("{0}", XPt);
            }
            if (!StyleFlag.YShowPercent)
            {
                if (FixPoint[FixPointCurrent].Y >= 0 && FixPoint[FixPointCurrent].Y < YCoordData.Count)
                {
                    msg_YPt = string.Format("{0}", YCoordData[FixPoint[FixPointCurrent].Y]);
                }
            }
            else
            {
                int YPt = new Range(0, YCoordData.Count - 1).ToPercent(FixPoint[FixPointCurrent].Y);
                if (YPt < 0)
                    YPt = 0;
                msg_YPt = string.Format("{0}", YPt);
            }
                // GridRect.Top+GridRect.Width is the bottom edge because SetupFixChart keeps the
                // grid square; the X box sits there under the point with vertical text, and the Y
                // box sits left of the grid at the point's height.
                e.FillRectangle(bSelect, new Rectangle(MouseP.X - (int)(e.MeasureString(msg_XPt, Font).Height /2), GridRect.Top+GridRect.Width, (int)(e.MeasureString(msg_XPt , Font).Height) , (int)(e.MeasureString(msg_XPt, Font).Width)+10));
                e.FillRectangle(bSelect, new Rectangle(GridRect.Left - 10 - (int)e.MeasureString(msg_YPt, Font).Width, MouseP.Y - (int)(e.MeasureString(msg_YPt, Font).Width / 2), (int)e.MeasureString(msg_YPt, Font).Width + 8, (int)(e.MeasureString(msg_YPt, Font).Height)));
                e.DrawString(msg_XPt, Font, bTextLight, new Point(MouseP.X - (int)(e.MeasureString(msg_XPt, Font).Height / 2), GridRect.Top + GridRect.Width + 2), textVertical);
                e.DrawString(msg_YPt, Font, bTextLight, new Point(GridRect.Left, MouseP.Y - (int)(e.MeasureString(msg_YPt, Font).Width / 2) + 2), textRtoL);
        }

        /// <summary>
        /// The X title is centred under the grid, 10 pixels below it. The Y title is drawn
        /// vertically, centred on the grid height, one text height plus 10 pixels to the left. With
        /// XShowTextUnit set, title "X" and unit "mm" render as "X(mm)".
        /// </summary>
        protected virtual void DrawXYString(Graphics e)
        {
            string str = XCoordText + (StyleFlag.XShowTextUnit ? "(" + XUnitText + ")" : "");
            e.DrawString(str, Font, bTextDark, new Point(GridRect.Left + GridRect.Width / 2 - (int)(e.MeasureString(str, Font).Width / 2), GridRect.Top + GridRect.Height + 10));

			str = YCoordText + (StyleFlag.YShowTextUnit ? "(" + YUnitText + ")" : "");
            e.DrawString(str, Font, bTextDark, new Point(GridRect.Left - (int)e.MeasureString(str, Font).Height - 10,
				GridRect.Top + GridRect.Height / 2 - (int)(e.MeasureString(str, Font).Width / 2)),
				textVertical);
        }

        /// <summary>
        /// Clamps p into r including its right and bottom edges, so a result can equal Left+Width;
        /// Point is a struct, so the caller's value is not changed.
        /// </summary>
        protected Point LimitedRect(Rectangle r, Point p)
        {
            if (p.X < r.Left)
                p.X = r.Left;
            if (p.Y < r.Top)
                p.Y = r.Top;
            if (p.X > r.Left + r.Width)
                p.X = r.Left + r.Width;
            if (p.Y > r.Top + r.Height)
                p.Y = r.Top + r.Height;
            return (p);
        }

        /// <summary>
        /// Inverts CoordGrid2Real. It divides the pixel offset by the pixel width of one label
        /// step, rounds to the nearest index, flips Y so 0 is at the bottom, and clamps to the
        /// label index range. For a 200-pixel grid at (50,20) with 10 labels, pixel (116,154) gives
        /// 2.97→3 and 6.03→6, and Y flips to 10-6-1=3, so the result is grid (3,3).
        /// </summary>
        protected Point CoordReal2Grid(Point r)
        {
            // Empty label lists map every pixel to grid (0,0).
            if (XCoordData.Count == 0 || YCoordData.Count == 0)
                return (new Point(0, 0));

            float ox = ((float)(r.X - GridRect.Left)) / ((float)GridRect.Width / (XCoordData.Count - 1));
            uint xp = (uint)(Math.Round(ox));

            float oy = ((float)(r.Y - GridRect.Top)) / ((float)GridRect.Height / (YCoordData.Count - 1));
            uint yp = (uint)(Math.Round(oy));

            return (LimitedRect(new Rectangle(0, 0, XCoordData.Count - 1, YCoordData.Count - 1), new Point((int)xp, (int)(YCoordData.Count - yp - 1))));
        }

        /// <summary>
        /// Scales grid indices by pixels per step and measures Y up from the bottom; on the grid
        /// above, (3,3) becomes 50+66=116 and 220-66=154, and the result is then clamped into
        /// GridRect.
        /// </summary>
        protected Point CoordGrid2Real(Point g)
        {
            // With no labels, every point maps to the bottom-left corner.
            if (XCoordData.Count == 0 || YCoordData.Count == 0)
                return (new Point(GridRect.Left, GridRect.Top + GridRect.Height));

            int xp = (int)(g.X * ((float)GridRect.Width / (XCoordData.Count - 1)));
            int yp = (int)(g.Y * ((float)GridRect.Height / (YCoordData.Count - 1)));

            return (LimitedRect(GridRect, new Point(GridRect.Left + xp, GridRect.Top + GridRect.Height - yp)));
        }

        /// <summary>
        /// Excludes the left and top edges and includes the right and bottom, unlike LimitedRect,
        /// which includes all four edges.
        /// </summary>
        protected bool HitTestRect(Rectangle r, Point p)
        {
            if (p.X > r.Left && p.X <= r.Left + r.Width &&
                p.Y > r.Top && p.Y <= r.Top + r.Height)
                return (true);
            return (false);
        }

        /// <summary>
        /// Tests the cursor against each point's FixPointSize square; where squares overlap, the
        /// highest index wins because later matches overwrite sel. Returns -1 when nothing is hit.
        /// </summary>
        protected int HitTestFixPoint(Point r)
        {
            int i = 0;
            int sel = -1;
            FixPoint.ForEach(delegate(Point pos)
            {
                Point p = CoordGrid2Real(pos);
				Rectangle r1 = new Rectangle(p.X - FixPointSize / 2, p.Y - FixPointSize / 2, FixPointSize, FixPointSize);
                if (HitTestRect(r1, r))
                {
                    sel = i;
                }
                i++;
            });
            return (sel);
        }

		public enum ErrorState : int
		{
			NotFound = -1
		}

        /// <summary>
        /// Any button selects the point under MsLocation, or clears the selection to -1, and the
        /// repaint moves the Select icon.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
			
            MsClick = true;
            FixPointCurrent = HitTestFixPoint(MsLocation);
            this.Invalidate();
        }
		
        /// <summary>
        /// Ends dragging but keeps the selection, so the point stays highlighted and its readout
        /// stays visible.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            MsClick = false;
            this.Invalidate();
        }
		
        /// <summary>
        /// While a point is held, maps the cursor to grid units, lets FixPointLimited adjust the
        /// result, stores it, and runs PostPointLimited before repainting. Hover is then recomputed
        /// on every move, and OnPointHit receives the result even when it is -1.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            MsLocation = e.Location;
            if (FixPointCurrent != -1 && MsClick)
            {
                FixPoint[FixPointCurrent] = FixPointLimited(CoordReal2Grid(MsLocation));
                PostPointLimited();
                Invalidate();
            }

            FixPointHit = HitTestFixPoint(MsLocation);
            if (FixPointHit != -1)
                Invalidate();

            OnPointHit(FixPointHit);
        }

        /// <summary>
        /// Empty hook called after each dragged position has been stored in FixPoint.
        /// </summary>
        protected virtual void PostPointLimited()
        {
        }
        /// <summary>
        /// Empty hook that receives the hovered index, or -1, on every mouse move.
        /// </summary>
        protected virtual void OnPointHit(int hit)
        { 
        }
		
        /// <summary>
        /// Recomputes the grid after the base handler, so the layout follows the new height.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

            SetupFixChart();
        }

        /// <summary>
        /// Raises OnFixPointMove with the proposed grid position and returns whatever Position the
        /// handlers leave in the args; with no handlers, the position passes through unchanged.
        /// Each call also writes a line to the trace listeners.
        /// </summary>
        protected virtual Point FixPointLimited(Point g)
        {
            Trace.WriteLine("FixPointLimited");
            CurrentSelect args = new CurrentSelect(g);
            OnFixPointMoveEvent(args);
            return args.Position;
        }

        /// <summary>
        /// Handlers run synchronously, with this chart as sender.
        /// </summary>
        protected virtual void OnFixPointMoveEvent(CurrentSelect e)
        {
            if (OnFixPointMove != null)
                OnFixPointMove(this, e);
        }

        /// <summary>
        /// The defaults give percent axes on both sides, with no label lists, units, position
        /// readout or test point.
        /// </summary>
        public class FixChartStyle
        {
			public bool XShowPercent = true;
			public bool YShowPercent = true;
			public bool XShowTextList = false;
			public bool YShowTextList = false;
			public bool XShowTextUnit = false;
			public bool YShowTextUnit = false;
            public bool ShowPointPos = false;
            public bool ShowTestPoint = false;
        }
    }
}
