/*
 * Stacks one AssemblySlider per string in Items down a transparent panel and reports which slider
 * changed as an index. Assigning Items removes and rebuilds every child slider. Each slider's
 * change event goes to OnSliderChange, which finds the sender's position and raises
 * ValueChangeEvent with that index in a SelectID.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;

namespace EControl
{
    [ToolboxBitmap(typeof(TrackBar))]
    public class AssemblySliderList : Panel
    {
        List<String> TextList = new List<string>();
        List<AssemblySlider> SliderList = new List<AssemblySlider>();
        public event EventHandler<SelectID> ValueChangeEvent;

        [Editor("System.Windows.Forms.Design.StringCollectionEditor, " +
          "System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public List<String>  Items
        {
            // The getter hands out the live list, so the sliders follow its contents only when
            // Items is assigned and SetupAssemblySliderList runs.
            get { return TextList; }
            set
            {
                this.TextList = value;
                this.SetupAssemblySliderList(); 
                this.Invalidate();
            }
        }
    
        public AssemblySliderList()
        {
            // Seed text so a new panel starts with one slider.
            TextList.Add("AS1");
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            SetupAssemblySliderList();
        }


        protected void SetupAssemblySliderList()
        {
            foreach (AssemblySlider slider in SliderList)
                this.Controls.Remove(slider);
            SliderList.Clear();
            for (int i = 0; i < TextList.Count; i += 1)
            {
                SliderList.Add(new AssemblySlider());
                SliderList[i].Text = TextList[i];
                SliderList[i].Style = AssemblySlider.AssemblySliderStyle.TwoLine;
                // Each slider sits directly below the previous one, spaced by its own height; with
                // a height of 40, index 2 lands at y = 80.
                SliderList[i].Location = new Point(0, i * SliderList[i].Height);
                SliderList[i].ValueChangeEvent += new EventHandler<EventArgs>(OnSliderChange);
                this.Controls.Add(SliderList[i]);
            }
        }

        protected virtual void OnValueChangeEvent(SelectID e)
        {
            EventHandler<SelectID> handler = ValueChangeEvent;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnSliderChange(object sender, EventArgs e)
        {
            SelectID select = new SelectID();
            // Matches by reference; if the sender is not in SliderList, ID keeps its default of 0.
            for (int i = 0; i < SliderList.Count; i++)
            {
                if (SliderList[i] == (AssemblySlider)sender)
                {
                    select.ID = i;
                }
            }
            OnValueChangeEvent(select);
        }

       


        /// <summary>
        /// Index must lie within 0 to SliderList.Count - 1, otherwise the List indexer throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public void SetValue(int Index, int Value)
        {
            SliderList[Index].Value = Value;
        }
    }

    public class SelectID : EventArgs
    {
        int id = 0;
        public int ID
        {
            get { return id; }
            set { id = value; }
        }
    }
}
