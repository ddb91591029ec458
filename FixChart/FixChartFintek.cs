/*
 * Draws and edits a two-point fan curve held in a FintekData: a Low and a High point on a
 * temperature/PWM grid. Assigning Data copies into the owned mData, SetupFixPoint turns the stored
 * temperatures into grid X (mirrored in PECI mode 1), and PostPointLimited writes the points back
 * into mData. This means every assignment and every drag round-trips through both methods. Range
 * setters rebuild the axis labels. FixPointLimited keeps High above and to the right of Low by a
 * margin, and DrawFixPointRange shades the area the selected point may still move into.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace FixChart
{

    public class FixChartFintek : UISmartFan
    {
        /// <summary>
        /// Grid X of the High and Low points after PECI mirroring, refreshed by SetupFixPoint.
        /// </summary>
        public int Htemp;
        public int Ltemp;

        public override SmartFanData Data
        {
            get { return mData; }
            set
            {
                // Copies into mData instead of keeping the caller's object, then rebuilds the
                // points so the chart matches the new values.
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
                // Changing a range rebuilds the points and both label lists, because the mode-1
                // mirror and the labels depend on TempRange.Max and Min.
                SetupFixChartFintek();
                Invalidate();
            }
        }
        public override Range TempRange
        {
            get { return mRange[(int)RangeName.Temp]; }
            set
            {
                mRange[(int)RangeName.Temp].Copy(value);
                SetupFixChartFintek();
                Invalidate();
            }
        }

        public enum PointName
        {
            None = -1,
            Low = 0,
            High = 1,
        }
        public enum RangeName
        {
            PWM = 0,
            Temp = 1
        }

        /// <summary>
        /// Indexed by RangeName (0 PWM, 1 Temp); the constructor adds both entries, so the index
        /// lookups in the range properties are valid from the start.
        /// </summary>
        protected List<Range> mRange = new List<Range>();
        protected FintekData mData = new FintekData();
        public FixChartFintek()
        {
            /// @remark initial
            mRange.Clear();
            // Two entries in RangeName order; they stay 0..1 until the PWMRange and TempRange
            // setters copy real values in.
            mRange.Add(new Range(0, 1));
            mRange.Add(new Range(0, 1));
            Text            = "FixChart Fintek";
            XString         = "Temperature";
            YString         = "Fan Speed";
            XUnit           = "℃";
            YUnit           = "%";
            XDivisor        = 10;
            YDivisor        = 10;
            StyleFlag.YShowPercent = true; 
            SetupFixChartFintek();
        }
        private void SetupFixChartFintek()
        {
            SetupFixPoint();
            SetupPECI();
            YCoordData.Clear();
            // One Y label per integer from Min to Max inclusive, so a range of 0..100 gives 101
            // labels.
            for (int i = PWMRange.Min; i <= PWMRange.Max; i++)
            {
                YCoordData.Add(i.ToString());
            }
        }

        protected override void SetupPECI()
        {
            XCoordData.Clear();
            // Reads the field mPECI, while SetupFixPoint and PostPointLimited switch on the PECI
            // property.
            switch(mPECI) {
            case 0:
                for (int i = TempRange.Min; i <= TempRange.Max; i++)
                {
                    XCoordData.Add(i.ToString());
                }
                break;
            // In mode 1 the labels count up to zero: with Min 0 and Max 110 they run -110, -109 …
            // 0.
            case 1:
                for (int i = TempRange.Min; i <= TempRange.Max; i++)
                {
                    XCoordData.Add((i - TempRange.Max).ToString());
                }
                break;
            // Mode 2 uses the same plain labels as mode 0.
            case 2:
                for (int i = TempRange.Min; i <= TempRange.Max; i++)
                {
                    XCoordData.Add(i.ToString());
                }
                break;
            }
        }
        protected override void SetupFixPoint()
        {
            switch(PECI)
            {
                case 0:
                    Htemp = mData.HTemp;
                    break;
                // In mode 1 the stored temperature is measured down from TempRange.Max, so the
                // grid X is Max minus HTemp; PostPointLimited applies the same subtraction in
                // reverse.
                case 1:
                    Htemp = TempRange.Max - mData.HTemp ;//110-60 = 50
                    break;
                case 2:
                    Htemp = mData.HTemp;
                    break;
            }
            switch (PECI)
            {
                case 0:
                    Ltemp = mData.LTemp;
                    break;
                case 1:
                    Ltemp = TempRange.Max - mData.LTemp;
                    break;
                case 2:
                    Ltemp = mData.LTemp;
                    break;
            }
            // X carries the possibly mirrored temperature and Y carries the raw PWM value.
            FixPoint[(int)PointName.High] = new Point(Htemp, mData.HPwm);
            FixPoint[(int)PointName.Low] = new Point(Ltemp, mData.LPwm);
            // Writes the points back into mData, so the stored values match whatever the points
            // became after mirroring.
            PostPointLimited();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
        }

        protected override void DrawLine(Graphics e)
        {
            // With no points there is nothing to connect.
            if (FixPoint.Count == 0)
            {
                return;
            }
            // Holds a lead-in point, every fix point and two closing points, so it has
            // FixPoint.Count + 3 entries.
            Point[] points = new Point[FixPoint.Count + 3];
            // The line starts at grid X 0 at the Low point's PWM, which gives a flat run up to the
            // first point.
            points[0] = CoordGrid2Real(new Point(0, FixPoint[(int)PointName.Low].Y));
            int i = 1;
            FixPoint.ForEach( pos =>
            {
                points[i++] = CoordGrid2Real(pos);
            });
            // After the last point, the line rises vertically to the top label index and then runs
            // right to the last X label index.
            points[FixPoint.Count + 1] = CoordGrid2Real(new Point(FixPoint[FixPoint.Count - 1].X, YCoordData.Count - 1));
            points[FixPoint.Count + 2] = CoordGrid2Real(new Point(XCoordData.Count - 1, YCoordData.Count - 1));
            e.DrawLines(pMainLine, points);
        }
        protected override void DrawFixPointRange(Graphics e)
        {
            switch (this.CurrentSelect)
            {
                //Up
                case (int)PointName.High:
                    // For High, the shaded rectangle starts at the nearest allowed High position
                    // (Low plus the margin from each range's GetRange times mInterval, truncated)
                    // and reaches the grid's right and top edges.
                    Point position = CoordGrid2Real(new Point(FixPoint[(int)PointName.Low].X + (int)(mInterval * mRange[(int)RangeName.Temp].GetRange),
                                                        FixPoint[(int)PointName.Low].Y + (int)(mInterval * mRange[(int)RangeName.PWM].GetRange)));
                    e.FillRectangle(Brushes.PowderBlue, new Rectangle(position.X, GridRect.Top,
                                    GridRect.Right - position.X, position.Y - GridRect.Top));
                    break;
                //Down
                case (int)PointName.Low:
                    // For Low, the same margin is taken off High, and the shaded area reaches the
                    // grid's left and bottom edges.
                    Point position2 = CoordGrid2Real(new Point(FixPoint[(int)PointName.High].X - (int)(mInterval * mRange[(int)RangeName.Temp].GetRange),
                                                        FixPoint[(int)PointName.High].Y - (int)(mInterval * mRange[(int)RangeName.PWM].GetRange)));
                    e.FillRectangle(Brushes.PowderBlue, new Rectangle(GridRect.Left, position2.Y,
                                    position2.X - GridRect.Left, GridRect.Bottom - position2.Y));
                    break;
            }
        }
        protected override Point FixPointLimited(Point g)
        {
            switch (this.CurrentSelect)
            {
                //High
                case (int)PointName.High:
                    // A drag to or inside the margin snaps High to exactly Low plus the margin.
                    // For example, with Low.X 40 and a margin of 5, any X up to 45 becomes 45. The
                    // test uses the unrounded margin but the assignment truncates it.
                    if (g.X <= FixPoint[(int)PointName.Low].X + (mInterval * mRange[(int)RangeName.Temp].GetRange))
                    {
                        g.X = FixPoint[(int)PointName.Low].X + (int)(mInterval * mRange[(int)RangeName.Temp].GetRange);
                    }
                    if (g.Y <= FixPoint[(int)PointName.Low].Y + (mInterval * mRange[(int)RangeName.PWM].GetRange))
                    {
                        g.Y = FixPoint[(int)PointName.Low].Y + (int)(mInterval * mRange[(int)RangeName.PWM].GetRange);
                    }
                    break;
                //Low
                case (int)PointName.Low:
                    // Mirror image of the High rule: Low must stay left of and below High by the
                    // same margin.
                    if (g.X >= FixPoint[(int)PointName.High].X - (mInterval * mRange[(int)RangeName.Temp].GetRange))
                    {
                        g.X = FixPoint[(int)PointName.High].X - (int)(mInterval * mRange[(int)RangeName.Temp].GetRange);
                    }
                    if (g.Y >= FixPoint[(int)PointName.High].Y - (mInterval * mRange[(int)RangeName.PWM].GetRange))
                    {
                        g.Y = FixPoint[(int)PointName.High].Y - (int)(mInterval * mRange[(int)RangeName.PWM].GetRange);
                    }
                    break;
            }
            // The clamped point still goes through the base class limit.
            return base.FixPointLimited(g);
        }
        protected override void PostPointLimited()
        {
            // Reverses SetupFixPoint: Y goes straight into the PWM fields, and X goes back to a
            // temperature, undoing the mode-1 mirror.
            mData.HPwm = FixPoint[(int)PointName.High].Y;
            switch(PECI)
            {
                case 0:
                    mData.HTemp = FixPoint[(int)PointName.High].X;
                    break;
                case 1:
                    mData.HTemp = TempRange.Max - FixPoint[(int)PointName.High].X;
                    break;
                case 2:
                    mData.HTemp = FixPoint[(int)PointName.High].X;
                    break;

            }
            mData.LPwm = FixPoint[(int)PointName.Low].Y;
            switch (PECI)
            {
                case 0:
                    mData.LTemp = FixPoint[(int)PointName.Low].X;
                    break;
                case 1:
                    mData.LTemp= TempRange.Max - FixPoint[(int)PointName.Low].X;
                    break;
                case 2:
                    mData.LTemp = FixPoint[(int)PointName.Low].X;
                    break;
            }
        }
        protected override void OnPointHit(int hit)
        {
            // Both points move freely on both axes, so they get SizeAll; None or any other index
            // restores the default cursor.
            switch (hit)
            {
                case (int)PointName.High:
                case (int)PointName.Low:
                    this.Cursor = Cursors.SizeAll;
                    break;
                default:
                    this.Cursor = Cursors.Default;
                    break;
            }
        }
    }
}
