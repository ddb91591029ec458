/*
 * Edits the seven Nuvoton fan settings with one slider each, arranged in a one-column table where
 * each label sits in the row above its slider. Callers set the seven Range properties to bound the
 * sliders, then assign Data. Data copies the values into the owned mData and pushes each value
 * into its slider. Every slider change, from the user or from code, rewrites its label with the
 * value, stores it in the matching mData field and calls the base OnFixPointMoveEvent. Listeners
 * then read the result back through Data. Zero-percent row styles collapse the StepUp, StepDown
 * and StopTime rows, so only four sliders take visible space.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FixChart
{
    /// <summary>
    /// Panel of labelled sliders that edits one NuvotonData; every slider change writes straight
    /// into that data and raises OnFixPointMoveEvent.
    /// </summary>
    public class ScrollNuvoton : UISmartFan
    {
        #region Field

        /// <summary>
        /// Stays null unless something assigns it; Dispose checks for null before disposing it.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Each slider has both Scroll and ValueChanged wired to handlers that write the same mData
        /// field, so either event alone keeps the data in step.
        /// </summary>
        private TrackBar tBStepUp;
        private TrackBar tBStepDown;
        private TrackBar tBStopValue;
        private TrackBar tBStartUp;
        private TrackBar tBTargetTemp;
        private TrackBar tBStopTime;
        private TrackBar tBTolerance;
        private TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The handlers replace each label's designer text with an upper-case caption plus the
        /// value, so the designer text shows only until that slider first changes.
        /// </summary>
        private Label aTargetTemp;
        private Label aTolerance;
        private Label aStepUp;
        private Label aStepDown;
        private Label aStopValue;
        private Label aStartUp;
        private Label aStopTime;

        /// <summary>
        /// Owned copy; the Data setter copies into this instance rather than replacing it, so
        /// callers never share it.
        /// </summary>
        protected NuvotonData mData = new NuvotonData();

        /// <summary>
        /// Each range is copied into, not replaced, so the getter returns a live object whose later
        /// edits do not reach the slider.
        /// </summary>
        protected Range mToleranceRange = new Range();

        protected Range mTargetTempRange = new Range();

        protected Range mStepUpRange = new Range();

        protected Range mStepDownRange = new Range();

        protected Range mStopValueRange = new Range();

        protected Range mStartUpRange = new Range();

        protected Range mStopTimeRange = new Range();

        #endregion

        #region Enum

        /// <summary>
        /// Numbers 0 to 6 follow the same order in which UpdateTrackBarValue fills the sliders and
        /// in which the Range fields are declared.
        /// </summary>
        public enum RangeName
        {
            Tolerance = 0,
            TargetTemp = 1,
            StepUp = 2,
            StepDown = 3,
            StopValue = 4,
            StartUp = 5,
            StopTime = 6
        };

        #endregion

        #region Property

        /// <summary>
        /// The getter returns the internal object itself, so a caller changing its fields skips the
        /// slider update.
        /// </summary>
        public override SmartFanData Data
        {
            get { return mData; }
            set
            {
                // Copy casts the value to NuvotonData, so assigning any other SmartFanData type
                // throws InvalidCastException.
                mData.Copy(value);
                // Setting each slider value fires its ValueChanged handler, which writes the value
                // back into mData; values equal to the current one fire nothing.
                UpdateTrackBarValue();
            }
        }

        /// <summary>
        /// Set ranges before Data: a TrackBar throws ArgumentOutOfRangeException when Value lies
        /// outside Minimum to Maximum.
        /// </summary>
        public Range ToleranceRange
        {
            get { return mToleranceRange; }
            // Copy keeps mToleranceRange the same object, so a reference taken earlier from the
            // getter also shows the new Min and Max.
            set
            {
                mToleranceRange.Copy(value);
                // TrackBar clamps its current Value into the new Minimum and Maximum, which can
                // fire ValueChanged and overwrite the stored setting.
                this.tBTolerance.Minimum = mToleranceRange.Min;
                this.tBTolerance.Maximum = mToleranceRange.Max;
            }
        }

        /// <summary>
        /// The other six range properties follow ToleranceRange and differ only in which field and
        /// slider they touch.
        /// </summary>
        public Range TargetTempRange
        {
            get { return mTargetTempRange; }
            set
            {
                mTargetTempRange.Copy(value);
                this.tBTargetTemp.Minimum = mTargetTempRange.Min;
                this.tBTargetTemp.Maximum = mTargetTempRange.Max;
            }
        }

        public Range StepUpRange
        {
            get { return mStepUpRange; }
            set
            {
                mStepUpRange.Copy(value);
                this.tBStepUp.Minimum = mStepUpRange.Min;
                this.tBStepUp.Maximum = mStepUpRange.Max;
            }
        }

        public Range StepDownRange
        {
            get { return mStepDownRange; }
            set
            {
                mStepDownRange.Copy(value);
                this.tBStepDown.Minimum = mStepDownRange.Min;
                this.tBStepDown.Maximum = mStepDownRange.Max;
            }
        }

        public Range StopValueRange
        {
            get { return mStopValueRange; }
            set
            {
                mStopValueRange.Copy(value);
                this.tBStopValue.Minimum = mStopValueRange.Min;
                this.tBStopValue.Maximum = mStopValueRange.Max;
            }
        }

        public Range StartUpRange
        {
            get { return mStartUpRange; }
            set
            {
                mStartUpRange.Copy(value);
                this.tBStartUp.Minimum = mStartUpRange.Min;
                this.tBStartUp.Maximum = mStartUpRange.Max;
            }
        }

        public Range StopTimeRange
        {
            get { return mStopTimeRange; }
            set
            {
                mStopTimeRange.Copy(value);
                this.tBStopTime.Minimum = mStopTimeRange.Min;
                this.tBStopTime.Maximum = mStopTimeRange.Max;
            }
        }

        #endregion

        #region Constructed and Initialize

        /// <summary>
        /// Double buffering cuts flicker while sliders repaint during drag.
        /// </summary>
        public ScrollNuvoton()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            // Matches the white background set on the table and on every slider, so no other
            // colour shows between them.
            this.BackColor = Color.White;
            this.InitializeComponent();
            // Set after InitializeComponent so the child controls exist when the base class
            // reacts.
            this.ScrollMode = true;
        }

        /// <summary>
        /// The components container is released only on an explicit dispose; the base call then
        /// disposes the child controls added to Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires two handlers per slider and places label k in row 2k with its slider in row 2k+1
        /// of a 14-row table. BeginInit and EndInit around the sliders, with SuspendLayout and
        /// ResumeLayout, hold initialization and layout until all properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.tBStepUp = new TrackBar();
            this.tBStepDown = new TrackBar();
            this.tBStopValue = new TrackBar();
            this.tBStartUp = new TrackBar();
            this.tBTargetTemp = new TrackBar();
            this.tBStopTime = new TrackBar();
            this.tBTolerance = new TrackBar();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.aTargetTemp = new Label();
            this.aTolerance = new Label();
            this.aStepUp = new Label();
            this.aStepDown = new Label();
            this.aStopValue = new Label();
            this.aStartUp = new Label();
            this.aStopTime = new Label();
            ((ISupportInitialize)(this.tBStepUp)).BeginInit();
            ((ISupportInitialize)(this.tBStepDown)).BeginInit();
            ((ISupportInitialize)(this.tBStopValue)).BeginInit();
            ((ISupportInitialize)(this.tBStartUp)).BeginInit();
            ((ISupportInitialize)(this.tBTargetTemp)).BeginInit();
            ((ISupportInitialize)(this.tBStopTime)).BeginInit();
            ((ISupportInitialize)(this.tBTolerance)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tBStepUp
            // 
            this.tBStepUp.BackColor = Color.White;
            this.tBStepUp.Dock = DockStyle.Fill;
            this.tBStepUp.Location = new Point(3, 107);
            this.tBStepUp.Name = "tBStepUp";
            this.tBStepUp.Size = new Size(270, 1);
            this.tBStepUp.TabIndex = 0;
            this.tBStepUp.TickStyle = TickStyle.None;
            this.tBStepUp.ValueChanged += new System.EventHandler(this.tBStepUp_ValueChanged);
            this.tBStepUp.Scroll += new System.EventHandler(this.tBStepUp_Scroll);
            // 
            // tBStepDown
            // 
            this.tBStepDown.BackColor = Color.White;
            this.tBStepDown.Dock = DockStyle.Fill;
            this.tBStepDown.Location = new Point(3, 107);
            this.tBStepDown.Name = "tBStepDown";
            this.tBStepDown.Size = new Size(270, 1);
            this.tBStepDown.TabIndex = 0;
            this.tBStepDown.TickStyle = TickStyle.None;
            this.tBStepDown.ValueChanged += new System.EventHandler(this.tBStepDown_ValueChanged);
            this.tBStepDown.Scroll += new System.EventHandler(this.tBStepDown_Scroll);
            // 
            // tBStopValue
            // 
            this.tBStopValue.BackColor = Color.White;
            this.tBStopValue.Dock = DockStyle.Fill;
            this.tBStopValue.Location = new Point(3, 133);
            this.tBStopValue.Name = "tBStopValue";
            this.tBStopValue.Size = new Size(270, 20);
            this.tBStopValue.TabIndex = 0;
            this.tBStopValue.TickStyle = TickStyle.None;
            this.tBStopValue.ValueChanged += new System.EventHandler(this.tBStopValue_ValueChanged);
            this.tBStopValue.Scroll += new System.EventHandler(this.tBStopValue_Scroll);
            // 
            // tBStartUp
            // 
            this.tBStartUp.BackColor = Color.White;
            this.tBStartUp.Dock = DockStyle.Fill;
            this.tBStartUp.Location = new Point(3, 185);
            this.tBStartUp.Name = "tBStartUp";
            this.tBStartUp.Size = new Size(270, 20);
            this.tBStartUp.TabIndex = 0;
            this.tBStartUp.TickStyle = TickStyle.None;
            this.tBStartUp.ValueChanged += new System.EventHandler(this.tBStartUp_ValueChanged);
            this.tBStartUp.Scroll += new System.EventHandler(this.tBStartUp_Scroll);
            // 
            // tBTargetTemp
            // 
            this.tBTargetTemp.BackColor = Color.White;
            this.tBTargetTemp.Dock = DockStyle.Fill;
            this.tBTargetTemp.Location = new Point(3, 81);
            this.tBTargetTemp.Name = "tBTargetTemp";
            this.tBTargetTemp.Size = new Size(270, 20);
            this.tBTargetTemp.TabIndex = 0;
            this.tBTargetTemp.TickStyle = TickStyle.None;
            this.tBTargetTemp.ValueChanged += new System.EventHandler(this.tBTargetTemp_ValueChanged);
            this.tBTargetTemp.Scroll += new System.EventHandler(this.tBTargetTemp_Scroll);
            // 
            // tBStopTime
            // 
            this.tBStopTime.BackColor = Color.White;
            this.tBStopTime.Dock = DockStyle.Fill;
            this.tBStopTime.Location = new Point(3, 211);
            this.tBStopTime.Name = "tBStopTime";
            this.tBStopTime.Size = new Size(270, 1);
            this.tBStopTime.TabIndex = 0;
            this.tBStopTime.TickStyle = TickStyle.None;
            this.tBStopTime.ValueChanged += new System.EventHandler(this.tBStopTime_ValueChanged);
            this.tBStopTime.Scroll += new System.EventHandler(this.tBStopTime_Scroll);
            // 
            // tBTolerance
            // 
            this.tBTolerance.BackColor = Color.White;
            this.tBTolerance.Dock = DockStyle.Fill;
            this.tBTolerance.Location = new Point(3, 29);
            this.tBTolerance.Name = "tBTolerance";
            this.tBTolerance.Size = new Size(270, 20);
            this.tBTolerance.TabIndex = 0;
            this.tBTolerance.TickStyle = TickStyle.None;
            this.tBTolerance.ValueChanged += new System.EventHandler(this.tBTolerance_ValueChanged);
            this.tBTolerance.Scroll += new System.EventHandler(this.tBTolerance_Scroll);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.BackColor = Color.White;
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.aTargetTemp, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.aTolerance, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.aStepUp, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.aStepDown, 0, 6);
            this.tableLayoutPanel1.Controls.Add(this.aStopValue, 0, 8);
            this.tableLayoutPanel1.Controls.Add(this.aStartUp, 0, 10);
            this.tableLayoutPanel1.Controls.Add(this.aStopTime, 0, 12);
            this.tableLayoutPanel1.Controls.Add(this.tBTolerance, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.tBTargetTemp, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.tBStepUp, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.tBStepDown, 0, 7);
            this.tableLayoutPanel1.Controls.Add(this.tBStopValue, 0, 9);
            this.tableLayoutPanel1.Controls.Add(this.tBStartUp, 0, 11);
            this.tableLayoutPanel1.Controls.Add(this.tBStopTime, 0, 13);
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Location = new Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 14;
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 12.5F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 0F));
            this.tableLayoutPanel1.Size = new Size(276, 214);
            this.tableLayoutPanel1.TabIndex = 1;
            // 
            // aTargetTemp
            // 
            this.aTargetTemp.Dock = DockStyle.Fill;
            this.aTargetTemp.Location = new Point(3, 52);
            this.aTargetTemp.Name = "aTargetTemp";
            this.aTargetTemp.Size = new Size(270, 26);
            this.aTargetTemp.TabIndex = 0;
            this.aTargetTemp.Text = "Target Temp";
            this.aTargetTemp.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aTolerance
            // 
            this.aTolerance.Dock = DockStyle.Fill;
            this.aTolerance.Location = new Point(3, 0);
            this.aTolerance.Name = "aTolerance";
            this.aTolerance.Size = new Size(270, 26);
            this.aTolerance.TabIndex = 1;
            this.aTolerance.Text = "Tolerance";
            this.aTolerance.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aStepUp
            // 
            this.aStepUp.Dock = DockStyle.Fill;
            this.aStepUp.Location = new Point(3, 104);
            this.aStepUp.Name = "aStepUp";
            this.aStepUp.Size = new Size(270, 1);
            this.aStepUp.TabIndex = 2;
            this.aStepUp.Text = "STEP Up";
            this.aStepUp.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aStepDown
            // 
            this.aStepDown.Dock = DockStyle.Fill;
            this.aStepDown.Location = new Point(3, 104);
            this.aStepDown.Name = "aStepDown";
            this.aStepDown.Size = new Size(270, 1);
            this.aStepDown.TabIndex = 3;
            this.aStepDown.Text = "STEP Down";
            this.aStepDown.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aStopValue
            // 
            this.aStopValue.Dock = DockStyle.Fill;
            this.aStopValue.Location = new Point(3, 104);
            this.aStopValue.Name = "aStopValue";
            this.aStopValue.Size = new Size(270, 26);
            this.aStopValue.TabIndex = 4;
            this.aStopValue.Text = "STOP Value";
            this.aStopValue.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aStartUp
            // 
            this.aStartUp.Dock = DockStyle.Fill;
            this.aStartUp.Location = new Point(3, 156);
            this.aStartUp.Name = "aStartUp";
            this.aStartUp.Size = new Size(270, 26);
            this.aStartUp.TabIndex = 5;
            this.aStartUp.Text = "START Up";
            this.aStartUp.TextAlign = ContentAlignment.BottomCenter;
            // 
            // aStopTime
            // 
            this.aStopTime.Dock = DockStyle.Fill;
            this.aStopTime.Location = new Point(3, 208);
            this.aStopTime.Name = "aStopTime";
            this.aStopTime.Size = new Size(270, 1);
            this.aStopTime.TabIndex = 6;
            this.aStopTime.Text = "STOP Time";
            this.aStopTime.TextAlign = ContentAlignment.BottomCenter;
            // 
            // ScrollNuvoton
            // 
            this.Controls.Add(this.tableLayoutPanel1);
            this.Size = new Size(276, 214);
            ((ISupportInitialize)(this.tBStepUp)).EndInit();
            ((ISupportInitialize)(this.tBStepDown)).EndInit();
            ((ISupportInitialize)(this.tBStopValue)).EndInit();
            ((ISupportInitialize)(this.tBStartUp)).EndInit();
            ((ISupportInitialize)(this.tBTargetTemp)).EndInit();
            ((ISupportInitialize)(this.tBStopTime)).EndInit();
            ((ISupportInitialize)(this.tBTolerance)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        #region Method

        /// <summary>
        /// Order matters: each assignment raises an event that reads only its own slider, so the
        /// earlier fields are not disturbed by later ones.
        /// </summary>
        private void UpdateTrackBarValue()
        {
            // If this throws, mData already holds the new values from Copy but this slider and the
            // ones after it keep their old positions.
            this.tBTolerance.Value = mData.Tolerance;

            // For example, if TargetTempRange was never set, the slider keeps the TrackBar default
            // range of 0 to 10, so the default TargetTemp of 37 throws here.
            this.tBTargetTemp.Value = mData.TargetTemp;

            // When a value equals the slider's current one, no handler runs, so that label keeps
            // its previous text and no move event is raised for it.
            this.tBStepUp.Value = mData.StepUp;

            this.tBStepDown.Value = mData.StepDown;

            this.tBStopValue.Value = mData.StopValue;

            this.tBStartUp.Value = mData.StartUp;

            this.tBStopTime.Value = mData.StopTime;
        }

        #endregion

        #region Event

        /// <summary>
        /// Scroll and ValueChanged both run on a drag, so the label, data and move event are each
        /// updated twice per step.
        /// </summary>
        private void tBStepUp_Scroll(object sender, System.EventArgs e)
        {
            // For example, a slider value of 40 gives the label text "STEP UP 40".
            this.aStepUp.Text = "STEP UP " + this.tBStepUp.Value;

            // Data returns this same object, so a listener reading Data in the move event sees the
            // value just stored.
            this.mData.StepUp = this.tBStepUp.Value;

            // Passing null means listeners get no event arguments.
            this.OnFixPointMoveEvent(null);
        }

        /// <summary>
        /// Also runs when code sets Value, through UpdateTrackBarValue or a range change, so those
        /// updates raise one move event for each slider whose value changes.
        /// </summary>
        private void tBStepUp_ValueChanged(object sender, System.EventArgs e)
        {
            this.aStepUp.Text = "STEP UP " + this.tBStepUp.Value;

            this.mData.StepUp = this.tBStepUp.Value;

            this.OnFixPointMoveEvent(null);
        }

        /// <summary>
        /// Same three steps as the StepUp handlers, applied to the Tolerance slider, label and
        /// field.
        /// </summary>
        private void tBTolerance_Scroll(object sender, System.EventArgs e)
        {
            this.aTolerance.Text = "TOLARENCE " + this.tBTolerance.Value;

            this.mData.Tolerance = this.tBTolerance.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBTolerance_ValueChanged(object sender, System.EventArgs e)
        {
            this.aTolerance.Text = "TOLARENCE " + this.tBTolerance.Value;

            this.mData.Tolerance = this.tBTolerance.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStepDown_Scroll(object sender, System.EventArgs e)
        {
            this.aStepDown.Text = "STEP DOWN " + this.tBStepDown.Value;

            this.mData.StepDown = this.tBStepDown.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStepDown_ValueChanged(object sender, System.EventArgs e)
        {
            this.aStepDown.Text = "STEP DOWN " + this.tBStepDown.Value;

            this.mData.StepDown = this.tBStepDown.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStopValue_Scroll(object sender, System.EventArgs e)
        {
            this.aStopValue.Text = "STOP VALUE " + this.tBStopValue.Value;

            this.mData.StopValue = this.tBStopValue.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStopValue_ValueChanged(object sender, System.EventArgs e)
        {
            this.aStopValue.Text = "STOP VALUE " + this.tBStopValue.Value;

            this.mData.StopValue = this.tBStopValue.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStartUp_Scroll(object sender, System.EventArgs e)
        {
            this.aStartUp.Text = "START UP " + this.tBStartUp.Value;

            this.mData.StartUp = this.tBStartUp.Value;

            this.OnFixPointMoveEvent(null);
        }

        /// <summary>
        /// Writes StartUp both when the user drags and when code moves the slider.
        /// </summary>
        private void tBStartUp_ValueChanged(object sender, System.EventArgs e)
        {
            this.aStartUp.Text = "START UP " + this.tBStartUp.Value;

            this.mData.StartUp = this.tBStartUp.Value;

            this.OnFixPointMoveEvent(null);
        }

        /// <summary>
        /// The explicit ToString gives the same text as the implicit conversion the other handlers
        /// rely on.
        /// </summary>
        private void tBTargetTemp_Scroll(object sender, System.EventArgs e)
        {
            this.aTargetTemp.Text = "TARGET TEMP " + this.tBTargetTemp.Value.ToString();

            this.mData.TargetTemp = this.tBTargetTemp.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBTargetTemp_ValueChanged(object sender, System.EventArgs e)
        {
            this.aTargetTemp.Text = "TARGET TEMP " + this.tBTargetTemp.Value.ToString();

            this.mData.TargetTemp = this.tBTargetTemp.Value;

            this.OnFixPointMoveEvent(null);
        }

        private void tBStopTime_Scroll(object sender, System.EventArgs e)
        {
            this.aStopTime.Text = "STOP TIME " + this.tBStopTime.Value;

            this.mData.StopTime = this.tBStopTime.Value;

            this.OnFixPointMoveEvent(null);
        }

        /// <summary>
        /// Still runs and stores StopTime even though its table row is collapsed to zero height.
        /// </summary>
        private void tBStopTime_ValueChanged(object sender, System.EventArgs e)
        {
            this.aStopTime.Text = "STOP TIME " + this.tBStopTime.Value;

            this.mData.StopTime = this.tBStopTime.Value;

            this.OnFixPointMoveEvent(null);
        }

        #endregion
    }
}
