/*
 * Builds a window over the smart-fan kernel that lists every info entry. Picking a smart-fan entry
 * builds a chart for the chip, loads a preset type into it, and lets Apply copy the chart back to
 * the control, send it and save the settings. The picked control and its chart are shared by every
 * handler. They stay null until the first pick, and the type box and Apply stay disabled until
 * then. A one-second timer pushes live readings into the chart and the temperature bar, and
 * enables Apply only while the chart differs from the control.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using EControl;
using eSFKernel;
using FixChart;
using StrTable;

namespace Example
{
    /// <summary>
    /// Joins the four parts: the kernel's entries, the chart of the picked smart-fan control with
    /// its preset types and Apply, and the control's temperature.
    /// </summary>
    public class MainForm : Form
    {
        /// <summary>
        /// Loaded in the constructor and written again on every Apply.
        /// </summary>
        static readonly string SettingFile = Application.StartupPath + @"\Setting.xml";
        SFKernel kernel = new SFKernel();
        List<InfoBase> entries = new List<InfoBase>();
        ListBox list = new ListBox();
        ComboBox types = new ComboBox();
        Button apply = new Button();
        ETemperature temperature = new ETemperature();
        Timer timer = new Timer();
        /// <summary>
        /// Set together with chart by OnListSelect; OnTypeSelect and OnApply dereference both,
        /// which is possible only because their controls stay disabled until a pick sets them.
        /// </summary>
        InfoSmartFan control;
        UISmartFan chart;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainForm());
        }

        public MainForm()
        {
            // Field initializers run before this body, so the kernel above is constructed before
            // these saved settings are loaded.
            Save.SaveMan.Load(SettingFile);
            Text = "Smart Fan " + kernel.ChipString;
            ClientSize = new Size(740, 420);
            list.Bounds = new Rectangle(10, 10, 340, 400);
            types.Bounds = new Rectangle(370, 340, 200, 24);
            types.DropDownStyle = ComboBoxStyle.DropDownList;
            types.Enabled = false;
            apply.Bounds = new Rectangle(590, 338, 140, 26);
            apply.Text = "Apply";
            // Only OnTick enables it, and only while the chart differs from the control.
            apply.Enabled = false;
            temperature.Bounds = new Rectangle(370, 380, 360, 20);
            temperature.ShowValue = true;
            // The items are boxed enum values, so OnTypeSelect can cast SelectedItem straight back
            // to SmartFanDefault.
            foreach (SmartFanDefault type in Enum.GetValues(typeof(SmartFanDefault)))
                types.Items.Add(type);
            Controls.AddRange(new Control[] { list, types, apply, temperature });

            // The entries list and the list box share indexes, so OnListSelect maps a list
            // position straight to its entry.
            kernel.Info.ForEachValue(entries.Add);
            // Filled before SelectedIndexChanged is hooked, so the first fill runs no selection
            // handler.
            SetupList();
            list.SelectedIndexChanged += new EventHandler(OnListSelect);
            types.SelectionChangeCommitted += new EventHandler(OnTypeSelect);
            apply.Click += new EventHandler(OnApply);
            // One refresh per second, in milliseconds.
            timer.Interval = 1000;
            timer.Tick += new EventHandler(OnTick);
            timer.Start();
        }

        /// <summary>
        /// Sets the ranges first, in the order of the chart's RangeName, which Default keeps too.
        /// </summary>
        public static UISmartFan CreateChart(SFKernel kernel)
        {
            Default d = kernel.DefaultSet;
            // Any chip value other than ITE and Fintek gets the Nuvoton sliders.
            switch (kernel.Chip)
            {
                case SmartFanChip.ITE:
                    return new FixChartITE { PWMRange = d.GetRange(0), TempRange = d.GetRange(1), DeltaTRange = d.GetRange(2), SlopeRange = d.GetRange(3) };
                case SmartFanChip.Fintek:
                    return new FixChartFintek { PWMRange = d.GetRange(0), TempRange = d.GetRange(1) };
                default:
                    // Nuvoton: the kernel makes smart-fan controls for these three chips only.
                    return new ScrollNuvoton
                    {
                        ToleranceRange = d.GetRange(0), TargetTempRange = d.GetRange(1), StepUpRange = d.GetRange(2),
                        StepDownRange = d.GetRange(3), StopValueRange = d.GetRange(4), StartUpRange = d.GetRange(5),
                        StopTimeRange = d.GetRange(6)
                    };
            }
        }

        private void SetupList()
        {
            // Clear drops the selection, so it is read first and restored afterwards; restoring it
            // raises SelectedIndexChanged, which OnListSelect ignores because the same control is
            // picked.
            int selected = list.SelectedIndex;
            list.Items.Clear();
            foreach (InfoBase info in entries)
                list.Items.Add(info.Name + ": " + info.ToString().Replace("\r", "").Replace("\n", " "));
            list.SelectedIndex = selected;
        }

        private void OnListSelect(object sender, EventArgs e)
        {
            // Entries that are not smart-fan controls give null through 'as', and both those and a
            // re-pick of the current control leave the chart as it is.
            InfoSmartFan picked = list.SelectedIndex < 0 ? null : entries[list.SelectedIndex] as InfoSmartFan;
            if (picked == null || picked == control)
                return;

            control = picked;
            // Keeps one chart on the form at a time.
            if (chart != null)
                Controls.Remove(chart);
            chart = CreateChart(kernel);
            chart.Bounds = new Rectangle(370, 10, 360, 320);
            chart.ChartStyle.ShowTestPoint = true;
            Controls.Add(chart);
            types.Enabled = true;
            // Setting SelectedItem in code does not raise SelectionChangeCommitted, so the handler
            // is called directly after it.
            types.SelectedItem = SmartFanDefault.Current;
            OnTypeSelect(this, EventArgs.Empty);
        }

        private void OnTypeSelect(object sender, EventArgs e)
        {
            control.UISet((SmartFanDefault)types.SelectedItem, chart);
            // Refreshes the test point and Apply's state for the newly loaded preset.
            OnTick(this, EventArgs.Empty);
        }

        private void OnApply(object sender, EventArgs e)
        {
            // The chart is copied into the control before it is enabled and sent, so Set writes
            // the edited values; the list is rebuilt afterwards to show the control's new text.
            control.UIGet(chart);
            control.Use(true);
            control.Set();
            Save.SaveMan.Save(SettingFile);
            SetupList();
            // The chart now matches the control, so this disables Apply again.
            OnTick(this, EventArgs.Empty);
        }

        private void OnTick(object sender, EventArgs e)
        {
            if (control == null)
                return;
            control.UICurrent(chart);
            temperature.Value = control.TempMonitor.Temperature;
            // Apply is enabled only while the edited chart differs from the control's stored
            // settings.
            apply.Enabled = !control.UISame(chart);
        }
    }
}
