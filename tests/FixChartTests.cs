/*
 * Tests the FixChart controls in chart units. Helpers build ITE and Fintek charts with PWM 0–255
 * and temperature 0–100. UI.Drag moves a point from one chart position to another, and the private
 * FixPoint list is then read to see where each point ended. The tests cover the base chart's
 * dragging and painting, how each PECI mode places the points, the limits held during drags, the
 * Nuvoton sliders and the test point. They also cover Range arithmetic and how the data classes
 * copy and compare.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FixChart;
using Xunit;

public class FixChartTests
{
    /// <summary>
    /// Points are in chart units, indexed by each chart's PointName.
    /// </summary>
    static List<Point> Points(Control chart) { return UI.Field<List<Point>>(chart, "FixPoint"); }

    /// <summary>
    /// Data is assigned last, after the ranges and the PECI mode the points are placed with.
    /// </summary>
    static FixChartITE ITEChart(short peci, ITEData data)
    {
        var chart = new FixChartITE { Size = new Size(700, 600) };
        chart.PWMRange = new Range(0, 255);
        chart.TempRange = new Range(0, 100);
        chart.DeltaTRange = new Range(0, 0xF);
        chart.SlopeRange = new Range(1, 0xF);
        chart.PECI = peci;
        chart.Data = data;
        return chart;
    }

    static FixChartFintek FintekChart(short peci, FintekData data)
    {
        var chart = new FixChartFintek { Size = new Size(700, 600) };
        chart.PWMRange = new Range(0, 255);
        chart.TempRange = new Range(0, 100);
        chart.PECI = peci;
        chart.Data = data;
        return chart;
    }

    [Fact]
    public void BaseChartPointIsDraggedAndTheMoveEventMayReplaceIt()
    {
        var chart = new FixChart.FixChart { Size = new Size(400, 300) };
        // The base chart's first two points are picked up at (3, 3) and (6, 6).
        UI.Drag(chart, new Point(3, 3), new Point(5, 1));
        Assert.Equal(new Point(5, 1), Points(chart)[0]);
        Assert.Equal(0, chart.CurrentSelect);

        // The handler may replace the position; here X is capped at 7, so a drag to (9, 8) ends at
        // (7, 8) and point 0 is untouched.
        chart.OnFixPointMove += (s, e) => { if (e.Position.X > 7) e.Position = new Point(7, e.Position.Y); };
        UI.Drag(chart, new Point(6, 6), new Point(9, 8));
        Assert.Equal(new Point(7, 8), Points(chart)[1]);
        Assert.Equal(new Point(5, 1), Points(chart)[0]);
    }

    [Fact]
    public void BaseChartPaintsItsPointsAndLabels()
    {
        var chart = new FixChart.FixChart { Size = new Size(400, 300) };
        chart.ChartStyle.XShowPercent = false;
        chart.ChartStyle.XShowTextList = true;
        chart.ChartStyle.ShowPointPos = true;
        chart.XData = Enumerable.Range(20, 10).Select(i => i.ToString()).ToList();
        UI.Drag(chart, new Point(3, 3), new Point(4, 3));

        Bitmap bmp = UI.Paint(chart);
        Point selected = UI.Pixel(chart, new Point(4, 3)), normal = UI.Pixel(chart, new Point(6, 6));
        // Sampled 3 pixels right and below each point's centre: the selected point is orange, the
        // others green.
        Assert.Equal(Color.FromArgb(255, 165, 0).ToArgb(), bmp.GetPixel(selected.X + 3, selected.Y + 3).ToArgb());
        Assert.Equal(Color.FromArgb(0, 128, 0).ToArgb(), bmp.GetPixel(normal.X + 3, normal.Y + 3).ToArgb());

        // The fan pictures stand in for the Y labels only while those are hidden.
        var grid = UI.Field<Rectangle>(chart, "GridRect");
        Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(grid.Left - 20, 20).ToArgb());
        chart.ChartStyle.XShowTextList = false;
        chart.ChartStyle.YShowTextList = true;
        bmp = UI.Paint(chart);
        Assert.DoesNotContain(Enumerable.Range(10, 20).SelectMany(y => Enumerable.Range(grid.Left - 30, 20).Select(x => bmp.GetPixel(x, y).ToArgb())), c => c == Color.Red.ToArgb());
    }

    [Fact]
    public void ITEPointsArePlacedFromDataInEachPECIMode()
    {
        // Temp 43 and PWM 56 give the temperature-PWM point (43, 56); DeltaT 3 puts its point at
        // 43 − 3 = 40, and slope 10 puts the slope point at 43 + (255 − 56) / 10 ≈ 62 on the top
        // line.
        var data = new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 43, 56, 10, 3);
        var chart = ITEChart(0, data);
        Assert.Equal(new[] { new Point(40, 56), new Point(43, 56), new Point(62, 255) }, Points(chart));
        Assert.True((ITEData)chart.Data == data);

        chart = ITEChart(1, data);
        // In PECI mode 1 the X is mirrored, 100 − 43 = 57, and the axis starts at −100, while Data
        // still reports Temp 43.
        Assert.Equal(new Point(57, 56), Points(chart)[(int)FixChartITE.PointName.PWM_TEMP]);
        Assert.Equal("-100", chart.XData[0]);
        Assert.Equal("PECI", chart.XUnit);
        Assert.Equal(43, ((ITEData)chart.Data).Temp);

        chart = ITEChart(2, data);
        // Mode 2 plots temperatures unmirrored, like mode 0, with its own unit label.
        Assert.Equal(new Point(43, 56), Points(chart)[(int)FixChartITE.PointName.PWM_TEMP]);
        Assert.Equal("DTS", chart.XUnit);
    }

    [Fact]
    public void ITESlopeAndDeltaTDragsAreHeldToTheirLimits()
    {
        var chart = ITEChart(0, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 43, 56, 10, 3));
        var data = (ITEData)chart.Data;

        UI.Drag(chart, new Point(62, 255), new Point(70, 200));
        Assert.Equal(new Point(70, 255), Points(chart)[(int)FixChartITE.PointName.Slope]);
        // Slope is (255 − PWM) / (slope X − Temp): (255 − 56) / (70 − 43) = 199 / 27.
        Assert.Equal(199f / 27, data.Slope, 3);

        UI.Drag(chart, new Point(70, 255), new Point(45, 255));
        // Slope X 45 would give 199 / 2, above SlopeRange's 15, so the move is refused rather than
        // clamped.
        Assert.Equal(new Point(70, 255), Points(chart)[(int)FixChartITE.PointName.Slope]);

        UI.Drag(chart, new Point(40, 56), new Point(20, 56));
        // 43 − 20 = 23 exceeds DeltaTRange's 15, so DeltaT keeps 3; the drag to 35 gives 43 − 35 =
        // 8.
        Assert.Equal(3, data.DeltaT);
        UI.Drag(chart, new Point(40, 56), new Point(35, 56));
        Assert.Equal(8, data.DeltaT);

        UI.Drag(chart, new Point(43, 56), new Point(30, 100));
        Assert.Equal(new Point(30, 100), Points(chart)[(int)FixChartITE.PointName.PWM_TEMP]);
        // The DeltaT point moves along with the main point and keeps its offset: 30 − 8 = 22.
        Assert.Equal(new Point(22, 100), Points(chart)[(int)FixChartITE.PointName.DeltaT]);
        Assert.Equal(100, data.PWM);
        Assert.Equal(30, data.Temp);

        float slope = data.Slope;
        UI.Drag(chart, new Point(30, 100), new Point(0, 240));
        // Moving the main point keeps the slope to whole units, and the test expects PWM to end
        // above 200.
        Assert.Equal(slope, data.Slope, 0);
        Assert.True(data.PWM > 200);
    }

    [Fact]
    public void FintekPointsArePlacedFromDataInEachPECIMode()
    {
        // Arguments are HTemp 63, LTemp 43, HPwm 200, LPwm 58, giving the Low point (43, 58) and
        // the High point (63, 200).
        var data = new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 63, 43, 200, 58);
        Assert.Equal(new[] { new Point(43, 58), new Point(63, 200) }, Points(FintekChart(0, data)));
        // PECI mode 1 mirrors each X to 100 minus its temperature: 57 and 37.
        Assert.Equal(new[] { new Point(57, 58), new Point(37, 200) }, Points(FintekChart(1, data)));
        Assert.Equal(new[] { new Point(43, 58), new Point(63, 200) }, Points(FintekChart(2, data)));
        Assert.True((FintekData)FintekChart(1, data).Data == data);
    }

    [Fact]
    public void FintekPointsKeepTheirGap()
    {
        var chart = FintekChart(0, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 63, 43, 200, 58));
        var data = (FintekData)chart.Data;

        UI.Drag(chart, new Point(63, 200), new Point(80, 230));
        Assert.Equal(80, data.HTemp);
        Assert.Equal(230, data.HPwm);

        UI.Drag(chart, new Point(80, 230), new Point(40, 30));
        // The High point stops at (46, 65), 3 degrees and 7 PWM past Low, instead of reaching (40,
        // 30).
        Assert.Equal(new Point(46, 65), Points(chart)[(int)FixChartFintek.PointName.High]);

        UI.Drag(chart, new Point(43, 58), new Point(60, 100));
        // A Low drag past the High point is refused as a whole, so LTemp stays 43.
        Assert.Equal(new Point(43, 58), Points(chart)[(int)FixChartFintek.PointName.Low]);
        Assert.Equal(43, data.LTemp);
    }

    [Fact]
    public void NuvotonSlidersFollowDataAndWriteBack()
    {
        var chart = new ScrollNuvoton();
        chart.ToleranceRange = new Range(0, 7);
        chart.TargetTempRange = new Range(0, 255);
        chart.StepUpRange = new Range(1, 255);
        chart.StepDownRange = new Range(1, 255);
        chart.StopValueRange = new Range(0, 255);
        chart.StartUpRange = new Range(0, 255);
        chart.StopTimeRange = new Range(0, 255);
        // Target temperature 45 and stop time 50 are checked against their sliders.
        var data = new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 5, 45, 8, 6, 64, 90, 50);
        chart.Data = data;
        Assert.Equal(45, UI.Field<TrackBar>(chart, "tBTargetTemp").Value);
        Assert.Equal(50, UI.Field<TrackBar>(chart, "tBStopTime").Value);
        Assert.True((NuvotonData)chart.Data == data);

        int moves = 0;
        chart.OnFixPointMove += (s, e) => moves++;
        UI.Field<TrackBar>(chart, "tBStartUp").Value = 120;
        Assert.Equal(120, ((NuvotonData)chart.Data).StartUp);
        Assert.Equal("START UP 120", UI.Field<Label>(chart, "aStartUp").Text);
        // Moving a slider writes Data, relabels its caption and raises the point-move event once.
        Assert.Equal(1, moves);
    }

    [Fact]
    public void TestPointFollowsTheLiveReadings()
    {
        var chart = ITEChart(0, new ITEData());
        chart.CurrentTemp = 40;
        chart.CurrentSpeed = 0.5f;
        // Speed is a fraction of the PWM scale: 0.5 × 255 truncates to 127.
        Assert.Equal(new Point(40, 127), UI.Field<Point>(chart, "TestPoint"));

        chart.PECI = 1;
        chart.CurrentTemp = 200;
        // Under PECI mode 1 a reading of 200 is expected at X 44; mode 2 places 70 at 70.
        Assert.Equal(44, UI.Field<Point>(chart, "TestPoint").X);
        chart.PECI = 2;
        chart.CurrentTemp = 70;
        Assert.Equal(70, UI.Field<Point>(chart, "TestPoint").X);

        chart.ChartStyle.ShowTestPoint = true;
        Point p = UI.Pixel(chart, new Point(70, 127));
        // With ShowTestPoint set, the live point is painted orange.
        Assert.Equal(Color.Orange.ToArgb(), UI.Paint(chart).GetPixel(p.X, p.Y).ToArgb());

        var scroll = new ScrollNuvoton();
        scroll.CurrentTemp = 40;
        // The slider control keeps no test point.
        Assert.Equal(Point.Empty, UI.Field<Point>(scroll, "TestPoint"));
    }

    [Fact]
    public void RangeConvertsAndClamps()
    {
        var r = new Range(0, 9);
        // Results are truncated: 3 of 9 gives 33%, and 50% of 0–9 gives 4.
        Assert.Equal(33, r.ToPercent(3));
        Assert.Equal(4, r.ToRealValue(50));
        Assert.Equal(9, r.GetRange);
        var shifted = new Range(10, 20);
        Assert.Equal(60, shifted.ToPercent(5));
        Assert.Equal(15, shifted.ToRealValue(50));
        Assert.True(shifted.InRange(10) && shifted.InRange(20) && !shifted.InRange(21));
        Assert.Equal(20, shifted.KeepInRange(25));
        Assert.Equal(10, shifted.KeepInRange(-5));
        // With bounds given high-first the test expects the second bound back.
        Assert.Equal(1, new Range(5, 1).KeepInRange(3));
        var copy = new Range();
        copy.Copy(shifted);
        Assert.True(copy == shifted);
        Assert.True(copy != r);
        // Comparisons with null give false for == and true for !=, without throwing.
        Assert.True(copy != null && !(copy == null));
    }

    [Fact]
    public void DataClassesCopyAndCompareTheirOwnFields()
    {
        var ite = new ITEData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 60, 40, 15, 3);
        var iteCopy = new ITEData();
        iteCopy.Copy(ite);
        Assert.True(iteCopy == ite && iteCopy.Use);
        iteCopy.Slope = 15.4f;
        // Slope is compared whole: 15.4 still matches 15, 15.5 does not.
        Assert.True(iteCopy == ite);
        iteCopy.Slope = 15.5f;
        Assert.True(iteCopy != ite);

        var fintek = new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 63, 43, 200, 58);
        var fintekCopy = new FintekData();
        fintekCopy.Copy(fintek);
        Assert.True(fintekCopy.Equals(fintek));
        fintekCopy.LPwm = 59;
        Assert.False(fintekCopy.Equals(fintek));

        var nuvoton = new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 5, 45, 8, 6, 64, 90, 50);
        var nuvotonCopy = new NuvotonData();
        nuvotonCopy.Copy(nuvoton);
        Assert.True(nuvotonCopy == nuvoton);
        nuvotonCopy.StopTime = 51;
        Assert.True(nuvotonCopy != nuvoton);

        var plain = new SmartFanData(true, SmartFanMode.Disable, SmartFanDefault.Disable);
        // Use is left out of the base comparison, Mode is not; a new SmartFanData starts in
        // AutomaticMode.
        Assert.True(plain == new SmartFanData(false, SmartFanMode.Disable, SmartFanDefault.Disable));
        Assert.True(plain != new SmartFanData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Disable));
        Assert.Equal(SmartFanMode.AutomaticMode, new SmartFanData().Mode);

        // Null and other types are unequal, not errors.
        Assert.True(ite != null && fintek != null && nuvoton != null && plain != null);
        Assert.False(ite.Equals(null) || ite.Equals(fintek) || fintek.Equals(null) || nuvoton.Equals(plain) || plain.Equals(null));
    }
}
