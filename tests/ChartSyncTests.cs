/*
 * Tests how an InfoSmartFan moves settings to and from the chip charts. UISet loads a preset into
 * a chart, UIGet copies the chart back, UISame compares them and UICurrent pushes live readings.
 * The first two tests run against a Board fixture. The last one drives MainForm end to end against
 * board.xml beside the program, and then deletes the files it saved.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using eSFKernel;
using Example;
using FixChart;
using Xunit;

public class ChartSyncTests
{
    [Fact]
    public void SettingsMoveBetweenKernelAndChart()
    {
        using (var board = new Board())
        {
            SFKernel kernel = board.Kernel();
            var control = (InfoSmartFan)kernel.Info[1025];
            var chart = (FixChartITE)MainForm.CreateChart(kernel);
            // A newly created chart holds no preset yet, so it differs from the control.
            Assert.False(control.UISame(chart));

            control.UISet(SmartFanDefault.Performance, chart);
            // The test expects preset types other than Custom and Current to leave the chart
            // read-only.
            Assert.False(chart.Enabled);
            Assert.True((ITEData)chart.Data == (ITEData)kernel.DefaultSet.Get(SmartFanDefault.Performance, 0));
            Assert.False(control.UISame(chart));
            control.UIGet(chart);
            Assert.True(control.UISame(chart));
            Assert.Equal(SmartFanDefault.Performance, control.Data.Type);

            control.UISet(SmartFanDefault.Custom, chart);
            Assert.True(chart.Enabled);
            // The custom curve starts with its temperature-PWM point at (43, 56) in chart units;
            // dragging it to (30, 100) sets Temp 30 and PWM 100.
            UI.Drag(chart, new Point(43, 56), new Point(30, 100));
            Assert.False(control.UISame(chart));
            control.UIGet(chart);
            Assert.True(control.UISame(chart));
            Assert.Equal(30, ((ITEData)control.Data).Temp);
            // UIGet stores the edit in both Data and CustomData.
            Assert.Equal(100, ((ITEData)control.CustomData).PWM);

            control.UISet(SmartFanDefault.Current, chart);
            Assert.True(chart.Enabled);
            control.UICurrent(chart);
            // The test point's X follows the board's Temperature of 45.
            Assert.Equal(new Point(45, 255), UI.Field<Point>(chart, "TestPoint"));

            control.UIGet(new FixChartITE());
            Assert.Equal(SmartFanDefault.Disable, control.Data.Type);
            var other = new FixChartITE { Data = new ITEData { Temp = 10 } };
            // After UIGet from an empty chart the type is Disable, and the control then matches a
            // chart with any ITE data.
            Assert.True(control.UISame(other));
        }
    }

    [Fact]
    public void EachChipGetsItsOwnChart()
    {
        using (var board = new Board())
        {
            // The same fixture is reused with another chip; Kernel() rewrites the board file and
            // clears the saved settings.
            board.Chip = (int)SmartFanChip.Fintek;
            SFKernel kernel = board.Kernel();
            UISmartFan chart = MainForm.CreateChart(kernel);
            Assert.IsType<FixChartFintek>(chart);
            ((InfoSmartFan)kernel.Info[1025]).UISet(SmartFanDefault.Current, chart);
            Assert.True(((InfoSmartFan)kernel.Info[1025]).UISame(chart));

            board.Chip = (int)SmartFanChip.Nuvoton;
            kernel = board.Kernel();
            var scroll = (ScrollNuvoton)MainForm.CreateChart(kernel);
            var control = (InfoSmartFan)kernel.Info[1025];
            control.UISet(SmartFanDefault.Custom, scroll);
            Assert.True(scroll.Enabled);
            // Moving the tolerance slider directly is enough to make the chart differ from the
            // control.
            UI.Field<TrackBar>(scroll, "tBTolerance").Value = 6;
            Assert.False(control.UISame(scroll));
            control.UIGet(scroll);
            Assert.Equal(6, ((NuvotonData)control.Data).Tolerance);
        }
    }

    [Fact]
    public void ExampleAppliesAnEditedCurveOnTheShippedBoard()
    {
        // No Board here: the form reads board.xml beside the program, whose fifth list entry must
        // be the ITE control with StrID 1025.
        StrTable.Save.SaveMan.SaveDataList.Clear();
        var form = new MainForm();
        UI.Field<ListBox>(form, "list").SelectedIndex = 4;
        var types = UI.Field<ComboBox>(form, "types");
        types.SelectedItem = SmartFanDefault.Custom;
        // SelectedItem set in code raises no SelectionChangeCommitted, so the protected raiser is
        // called to reach OnTypeSelect.
        UI.Call(types, "OnSelectionChangeCommitted", EventArgs.Empty);
        var chart = UI.Field<FixChartITE>(form, "chart");
        var apply = UI.Field<Button>(form, "apply");
        UI.Drag(chart, new Point(43, 56), new Point(30, 100));
        // Runs the timer's refresh at once instead of waiting a second.
        UI.Call(form, "OnTick", form, EventArgs.Empty);
        Assert.True(apply.Enabled);

        // param1 and param2 carry the dragged PWM 100 and temperature 30.
        Assert.StartsWith("AcpiHMM.EnableSmartFan FanCtlID=1 param1=100 param2=30 param3=3",
            Board.Sent(() => UI.Call(apply, "OnClick", EventArgs.Empty)));
        Assert.False(apply.Enabled);

        StrTable.Save.SaveMan.SaveDataList.Clear();
        // A second form with cleared settings must read the applied curve back from the saved
        // files.
        var control = (InfoSmartFan)UI.Field<SFKernel>(new MainForm(), "kernel").Info[1025];
        foreach (var data in new[] { (ITEData)control.Data, (ITEData)control.CustomData })
            Assert.True(data.Temp == 30 && data.PWM == 100 && data.Type == SmartFanDefault.Custom);
        File.Delete(Path.Combine(Application.StartupPath, "IT8728.xml"));
        File.Delete(Path.Combine(Application.StartupPath, "Setting.xml"));
    }
}
