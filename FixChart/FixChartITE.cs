/*
 * Draws and edits an ITE-style fan curve from an ITEData. The PWM_TEMP point sits at the start
 * temperature and PWM. The Slope point is where a line of the stored slope through PWM_TEMP
 * reaches PWMRange.Max. The DeltaT point sits DeltaT to the left at the same PWM. SetupFixPoint
 * turns mData into these three points (mirroring temperature in PECI mode 1), and PostPointLimited
 * derives Temp, PWM, Slope and DeltaT back from them. FixPointLimited constrains each point while
 * dragging, DrawFixPointRange shades where the selected point may go, and the protected helpers do
 * the line arithmetic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FixChart
{
    public class FixChartITE : UISmartFan
    {
        public enum PointName
        {
            None = -1,
            DeltaT = 0,
            PWM_TEMP = 1,
            Slope = 2,
        }
        public enum RangeName
        {
            PWM = 0,
            Temp = 1,
            DeltaT = 2,
            Slope = 3,
        }

        public override SmartFanData Data
        {
            get { return mData; }
            set
            {
                mData.Copy(value);
                SetupFixPoint();
                Invalidate();
            }
        }
        public override Range PWMRange
        {
            get { return mRange[(int)RangeName.PWM]; }
            set
            {
                mRange[(int)RangeName.PWM].Copy(value);
                SetupFixChartITE();
                Invalidate();
            }
        }
        public override Range TempRange
        {
            get { return mRange[(int)RangeName.Temp]; }
            set
            {
                mRange[(int)RangeName.Temp].Copy(value);
                SetupFixChartITE();
                Invalidate();
            }
        }
        public Range DeltaTRange
        {
            get { return mRange[(int)RangeName.DeltaT]; }
            set
            {
                mRange[(int)RangeName.DeltaT].Copy(value);
                SetupFixChartITE();
                Invalidate();
            }
        }
        public Range SlopeRange
        {
            get { return mRange[(int)RangeName.Slope]; }
            set
            {
                mRange[(int)RangeName.Slope].Copy(value);
                SetupFixChartITE();
                Invalidate();
            }
        }

        /// <summary>
        /// Indexed by RangeName (PWM, Temp, DeltaT, Slope); the constructor adds all four in that
        /// order.
        /// </summary>
        protected List<Range> mRange = new List<Range>();
        protected ITEData mData = new ITEData();
        public FixChartITE()
        {
            // Three slots are created up front so SetupFixPoint can assign by PointName index.
            FixPoint.Clear();
            FixPoint.Add(new Point(1, 1));
            FixPoint.Add(new Point(1, 1));
            FixPoint.Add(new Point(1, 1));

            /// @remark initial
            mRange.Clear();
            mRange.Add(new Range(0, 1));
            mRange.Add(new Range(0, 1));
            mRange.Add(new Range(0, 1));
            mRange.Add(new Range(0, 1));
            Text            = "FixChart ITE";
            XString         = "Temperature";
            YString         = "Fan Speed";
            XUnit           = "℃";
            YUnit           = "%";
            XDivisor        = 10;
            YDivisor        = 10;
            StyleFlag.YShowPercent = true;
            SetupFixChartITE();
        }
        private void SetupFixChartITE()
        {
            SetupFixPoint();
            SetupPECI();
            YCoordData.Clear();
            for (int i = PWMRange.Min; i <= PWMRange.Max; i++)
            {
                YCoordData.Add(i.ToString());
            }
        }

        protected override void SetupPECI()
        {
            XCoordData.Clear();
            switch(mPECI) {
                case 0:
                    for (int i = TempRange.Min; i <= TempRange.Max; i++)
                    {
                        XCoordData.Add(i.ToString());
                    }
                    // Besides the labels, each mode sets its own X unit text.
                    XUnit = "℃";
                    break;
                case 1:
                    for (int i = TempRange.Min; i <= TempRange.Max; i++)
                    {
                        // Mode 1 labels end at zero; with Min 0 and Max 110 they run -110 … 0.
                        XCoordData.Add((i - TempRange.Max).ToString());
                    }
                    XUnit = "PECI";
                    break;
                case 2:
                    for (int i = TempRange.Min; i <= TempRange.Max; i++)
                    {
                        XCoordData.Add(i.ToString());
                    }
                    XUnit = "DTS";
                    break;
            }
        }
        protected override void SetupFixPoint()
        {
            // Grid X of the start point, mirrored as TempRange.Max - Temp in mode 1 and unchanged
            // in modes 0 and 2.
            int temp = mData.Temp;
            switch(mPECI) {
                case 0:
                    temp = mData.Temp;
                break;
                case 1:
                temp = TempRange.Max - mData.Temp;
                break;
                case 2:
                temp = mData.Temp;
                break;
            }
            // The DeltaT point shares the PWM and sits DeltaT degrees to the left. For example,
            // Temp 43, DeltaT 3 and PWM 28 give (40, 28) in mode 0.
            FixPoint[(int)PointName.DeltaT] = new Point(temp - mData.DeltaT, mData.PWM);
            FixPoint[(int)PointName.PWM_TEMP] = new Point(temp, mData.PWM);
            // This reads the PWM_TEMP point, so it must come after the line above. For example,
            // with slope 5, start (43, 28) and PWMRange.Max 100, SlopeEdgeX gives 43 - (28 - 100)
            // / 5 = 57.4, truncated to 57, and then TempRange.KeepInRange is applied.
            FixPoint[(int)PointName.Slope] = new Point(TempRange.KeepInRange(
                SlopeEdgeX(mData.Slope, FixPoint[(int)PointName.PWM_TEMP], PWMRange.Max)), PWMRange.Max);

            // Re-deriving from the truncated points can shift the values slightly: in the example
            // above, Slope becomes (100 - 28) / (57 - 43) ≈ 5.14 instead of 5.
            PostPointLimited();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Text overlay of the current values, one row every 20 pixels from the grid's top
            // left.
            if (StyleFlag.ShowTestPoint)
            {
                pe.Graphics.DrawString(String.Format("PWM:{0} ({1},{2})", mData.PWM, FixPoint[(int)PointName.PWM_TEMP].X, FixPoint[(int)PointName.PWM_TEMP].Y),
                                        Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top));
                switch (mPECI)
                {
                    case 0:
                        pe.Graphics.DrawString(String.Format("TEMP:{0}", mData.Temp),
                                       Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top + 20));
                        break;
                    case 1:
                        // In mode 1, Temp holds the distance below TempRange.Max, so it is printed
                        // with a leading minus to match the negative axis labels.
                        pe.Graphics.DrawString(String.Format("PECI:-{0}", mData.Temp),
                                       Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top + 20));
                        break;
                    case 2:
                        pe.Graphics.DrawString(String.Format("DTS:{0}", mData.Temp),
                                       Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top + 20));
                        break;
                }
                
                pe.Graphics.DrawString(String.Format("Slope:{0} ({1},{2})", mData.Slope,FixPoint[(int)PointName.Slope].X, FixPoint[(int)PointName.Slope].Y),
                                        Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top + 40));
                pe.Graphics.DrawString(String.Format("DeltaT:{0}", mData.DeltaT),
                                        Font, Brushes.Black, new Point(GridRect.Left + 2, GridRect.Top + 60));
            }
        }
        protected override void DrawFixPointRange(Graphics e)
        {
            switch (this.CurrentSelect)
            {
                //PWM
                case (int)PointName.PWM_TEMP:
                    // The shaded quadrilateral for the start point: the Slope point, a point on
                    // the minimum-slope line through it at grid X equal to mData.DeltaT, that X at
                    // Y 0, and the point where a line of slope SlopeRange.Max + 1 through the
                    // Slope point meets Y 0.
                    Point[] slope_points = new Point[4];
		            slope_points[0] = CoordGrid2Real(FixPoint[(int)PointName.Slope]);//最小斜率X
		            slope_points[1] = CoordGrid2Real(new Point(mData.DeltaT, SlopeEdgeY(SlopeRange.Min,
		                                         FixPoint[(int)PointName.Slope], mData.DeltaT)));//最小斜率Y
		            slope_points[2] = CoordGrid2Real(new Point(mData.DeltaT, 0));
		            slope_points[3] = CoordGrid2Real(new Point(SlopeEdgeX(SlopeRange.Max + 1,
		                                         FixPoint[(int)PointName.Slope], 0), 0));
		            e.FillPolygon(Brushes.PowderBlue, slope_points);
                    break;
                //Slope
                case (int)PointName.Slope:
                    // The triangle from the start point to the top edge, spanning the minimum
                    // slope and SlopeRange.Max + 1, which is the band the Slope point may slide
                    // in.
                    Point[] points_up = new Point[3];
                    points_up[0] = CoordGrid2Real(FixPoint[(int)PointName.PWM_TEMP]);
                    points_up[1] = CoordGrid2Real(new Point(SlopeEdgeX(SlopeRange.Min, FixPoint[(int)PointName.PWM_TEMP], PWMRange.Max), PWMRange.Max));
                    points_up[2] = CoordGrid2Real(new Point(SlopeEdgeX(SlopeRange.Max + 1, FixPoint[(int)PointName.PWM_TEMP], PWMRange.Max), PWMRange.Max));
                    e.FillPolygon(Brushes.PowderBlue, points_up);
                    break;
                //DeltaT
                case (int)PointName.DeltaT:
                    // A parallelogram between the start point and a point DeltaTRange.Max to its
                    // left, both carried up to PWMRange.Max along the current slope.
                    Point[] points_low = new Point[4];
                    Point point_low_left = new Point(FixPoint[(int)PointName.PWM_TEMP].X - DeltaTRange.Max, FixPoint[(int)PointName.PWM_TEMP].Y);
                    points_low[0] = CoordGrid2Real(point_low_left);
                    points_low[1] = CoordGrid2Real(FixPoint[(int)PointName.PWM_TEMP]);
                    points_low[2] = CoordGrid2Real(new Point(SlopeEdgeX(mData.Slope, FixPoint[(int)PointName.PWM_TEMP], PWMRange.Max), PWMRange.Max));
                    points_low[3] = CoordGrid2Real(new Point(SlopeEdgeX(mData.Slope, point_low_left, PWMRange.Max), PWMRange.Max));
                    e.FillPolygon(Brushes.PowderBlue, points_low);
                    break;
            }
        }
        protected override void DrawLine(Graphics e)
        {
            // deltaTTop is the Slope point shifted left by DeltaT. The two green lines join it to
            // the Slope point and to the DeltaT point, drawing the shifted copy of the rising
            // edge.
            Point deltaTTop = CoordGrid2Real(new Point(FixPoint[(int)PointName.Slope].X - mData.DeltaT, FixPoint[(int)PointName.Slope].Y));
            using (Pen pen = new Pen(Color.Green, 2))
            {
                e.DrawLine(pen, CoordGrid2Real(FixPoint[(int)PointName.Slope]), deltaTTop);
                e.DrawLine(pen, CoordGrid2Real(FixPoint[(int)PointName.DeltaT]), deltaTTop);
            }
            // Only non-Custom presets get arrows, which run halfway along the main slope line and
            // the shifted green line.
            if (mData.Type != SmartFanDefault.Custom)
            {
                // A separate pen is used so the arrow cap is not set on pMainLine itself.
                Pen LineStyle = new Pen(pMainLine.Color, pMainLine.Width);
                AdjustableArrowCap lineCap_end = new AdjustableArrowCap(6, 6, true);
                LineStyle.CustomEndCap = lineCap_end;
                e.DrawLine(LineStyle, CoordGrid2Real(FixPoint[(int)PointName.PWM_TEMP]), CenterPoint(CoordGrid2Real(FixPoint[(int)PointName.PWM_TEMP]), CoordGrid2Real(FixPoint[(int)PointName.Slope])));
                LineStyle.Dispose();
                LineStyle = new Pen(Color.Green, 2);
                LineStyle.CustomEndCap = lineCap_end;
                e.DrawLine(LineStyle, deltaTTop, CenterPoint(deltaTTop, CoordGrid2Real(FixPoint[(int)PointName.DeltaT])));
                LineStyle.Dispose();
                lineCap_end.Dispose();
            }
            base.DrawLine(e);
        }
        protected override Point FixPointLimited(Point g)
        {
            switch (this.CurrentSelect)
            {
                //PWM
                case (int)PointName.PWM_TEMP:
                    // The start point must stay strictly left of and below the Slope point, with a
                    // slope inside SlopeRange.
                    if (!InSlope(g, FixPoint[(int)PointName.Slope], SlopeRange))
                    {
                        // This is where a line of slope SlopeRange.Max + 1 through the Slope point
                        // meets Y 0. A drag past it, on or below that height, snaps there. Any
                        // other out-of-range drag is moved onto the current-slope line: X is
                        // worked out from the dragged Y, then Y from that X.
                        Point slopeEdge = new Point(SlopeEdgeX(SlopeRange.Max + 1, FixPoint[(int)PointName.Slope], 0), 0);
                        if (g.X >= slopeEdge.X && g.Y <= slopeEdge.Y)
                        {
                            g = slopeEdge;
                        }
                        else
                        {
                            g.X = SlopeEdgeX(mData.Slope, FixPoint[(int)PointName.Slope], g.Y);
                            g.Y = SlopeEdgeY(mData.Slope, FixPoint[(int)PointName.Slope], g.X);
                        }
                    }
                    // The start point is kept one margin (mInterval times the range's GetRange)
                    // below and left of the Slope point.
                    if (g.Y >= FixPoint[(int)PointName.Slope].Y)
                    {
                        g.Y = FixPoint[(int)PointName.Slope].Y - (int)(mInterval * mRange[(int)RangeName.PWM].GetRange);
                    }
                    if (g.X >= FixPoint[(int)PointName.Slope].X)
                    {
                        g.X = FixPoint[(int)PointName.Slope].X - (int)(mInterval * mRange[(int)RangeName.Temp].GetRange);
                    }
                    // If the DeltaT point would fall left of grid X 0, X reverts to the start
                    // point's current X.
                    if (g.X - mData.DeltaT < 0)
                    {
                        g.X = FixPoint[(int)PointName.PWM_TEMP].X;
                    }
                    // The DeltaT point moves with the start point at the same offset, so the
                    // DeltaT value is kept.
                    FixPoint[(int)PointName.DeltaT] = new Point(g.X - mData.DeltaT, g.Y);
                    break;
                //Slope
                case (int)PointName.Slope:
                    // The Slope point only slides horizontally; a position whose slope from the
                    // start point is out of range keeps the old X.
                    g.Y = FixPoint[(int)PointName.Slope].Y;
                    if (!InSlope(FixPoint[(int)PointName.PWM_TEMP], g, SlopeRange))
                    {
                        g.X = FixPoint[(int)PointName.Slope].X;
                    }
                    break;
                //DeltaT
                case (int)PointName.DeltaT:
                    // The DeltaT point also slides horizontally only, and its distance from the
                    // start point must be within DeltaTRange, both ends inclusive.
                    g.Y = FixPoint[(int)PointName.DeltaT].Y;
                    if ((FixPoint[(int)PointName.PWM_TEMP].X - g.X ) > DeltaTRange.Max ||
                        (FixPoint[(int)PointName.PWM_TEMP].X - g.X ) < DeltaTRange.Min)
                        g.X = FixPoint[(int)PointName.DeltaT].X;
                    break;
            }
            return base.FixPointLimited(g);
        }
        protected override void PostPointLimited()
        {
            mData.PWM = FixPoint[(int)PointName.PWM_TEMP].Y;
            // This clamps only the stored PWM; the point itself is not moved.
            mData.PWM = PWMRange.KeepInRange(mData.PWM);
            switch(mPECI) {
            case 0:
                mData.Temp = FixPoint[(int)PointName.PWM_TEMP].X;
                break;
            case 1:
                mData.Temp = TempRange.Max - FixPoint[(int)PointName.PWM_TEMP].X;
                break;
            case 2:
                mData.Temp = FixPoint[(int)PointName.PWM_TEMP].X;
                break;
            }
            // The slope is taken from the two points, and DeltaT is the X gap between the start
            // point and the DeltaT point.
            mData.Slope = CalSlope(FixPoint[(int)PointName.PWM_TEMP], FixPoint[(int)PointName.Slope]);
            mData.DeltaT = FixPoint[(int)PointName.PWM_TEMP].X - FixPoint[(int)PointName.DeltaT].X;
        }
        protected override void OnPointHit(int hit)
        {
            // The start point moves on both axes; DeltaT and Slope move only sideways, so they get
            // SizeWE.
            switch (hit)
            {
                case (int)PointName.PWM_TEMP:
                    this.Cursor = Cursors.SizeAll;
                    break;
                case (int)PointName.DeltaT:
                case (int)PointName.Slope:
                    this.Cursor = Cursors.SizeWE;
                    break;
                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
        }
        protected float CalSlope(Point a, Point b)
        {
            // The division is done in float, so equal X values give infinity or NaN rather than an
            // exception.
            return ((float)(b.Y - a.Y)) / (b.X - a.X);
        }
        protected bool InSlope(Point a, Point b, Range r)
        {
            // a must be strictly left of and below b. The slope is truncated to int before the
            // range check, so 5.9 counts as 5; this is why the shading edges use SlopeRange.Max +
            // 1.
            if (a.X >= b.X) { return false; }
            if (a.Y >= b.Y) { return false; }
            return r.InRange((int)CalSlope(a, b));
        }
        protected int SlopeEdgeX(float s, Point b, int Y)
        {
            // Finds the X at which the line of slope s through b reaches height Y, using b.X -
            // (b.Y - Y) / s.
            return (int)(b.X - (b.Y - Y) / s);
        }
        protected int SlopeEdgeY(float s, Point b, int X)
        {
            // Finds the height of the line of slope s through b at the given X.
            return (int)(b.Y - s * (b.X - X));
        }
        protected Point CenterPoint(Point s, Point e)
        {
            // Integer midpoint; odd sums are truncated.
            return new Point((e.X + s.X) / 2, (e.Y + s.Y) / 2);
        }
    }
}
