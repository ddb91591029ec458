/*
 * Common base for a smart fan channel. It binds a fan sensor, a temperature sensor, a Default
 * preset table and two entries in the shared save store: the current preset at StrID and a custom
 * backup at StrID + CustomBkId. The UI methods move presets between those entries and a UISmartFan
 * control. UISet fills the control from a default, the backup or the current data; UIGet writes
 * the control's choice back; UISame compares the two. Chip subclasses register the save entries in
 * their constructors and override Set to push Data through the WMI controls created here.
 */
using System;


using StrTable;
using FixChart;

namespace eSFKernel
{
    public class InfoSmartFan : InfoBase
    {
        //[Sensor]
        protected InfoFan mFanCtrl;
        /// <summary>
        /// Both sensors are set only in the constructor.
        /// </summary>
        protected InfoTemp mTempCtrl;

        //[Save Data]
        public virtual FixChart.SmartFanData Data
        {
            // Reads the slot registered under StrID, so the subclass constructor must add that
            // slot first. The setter copies into the existing object.
            get { return (SmartFanData)Save.SaveMan[StrID];}
            set { ((SmartFanData)Save.SaveMan[StrID]).Copy(value); }
        }
        public virtual FixChart.SmartFanData CustomData
        {
            // Writes Custom into the stored object on every read, so the backup is reported as
            // Custom whatever was copied into it.
            get 
            {
                //INFO:Always Custom Data
                ((SmartFanData)Save.SaveMan[StrID + CustomBkId]).Type = SmartFanDefault.Custom;
                return (SmartFanData)Save.SaveMan[StrID + CustomBkId]; }
            set { ((SmartFanData)Save.SaveMan[StrID + CustomBkId]).Copy(value); }
        }
        public short PECI
        {
            // Comes from the temperature sensor, so every preset lookup depends on TempCtrl being
            // set.
            get{return TempMonitor.PECI;}
        }

        public InfoFan FanMonitor
        {
            get { return mFanCtrl; }
        }
        public InfoTemp TempMonitor
        {
            get { return mTempCtrl; }
        }
        //[Default]
        protected Default mDefault;
        //[WMI Function]
        protected WMIControl DisableSF = new WMIControl("AcpiHMM", "DisableSmartFan");
        /// <summary>
        /// Both controls target the AcpiHMM class, and IsValid requires both.
        /// </summary>
        protected WMIControl EnableSF = new WMIControl("AcpiHMM", "EnableSmartFan");

        //[Backup] CustomData backup. SmartFanData.Type has defined from 0+id + ~ 0+CustomBkId + id
        protected int CustomBkId = 0x1000;

        public InfoSmartFan(int StrID, int FuncID,  InfoFan FanCtrl,InfoTemp TempCtrl, Default inDefault)
            : base(StrID, FuncID)
        {
            mFanCtrl = FanCtrl;
            mTempCtrl = TempCtrl;
            mDefault = inDefault;
        }

        #region Function

        /// <summary>
        /// Switch the SFC or SF(PECI).
        /// To avoid the SFC be disabled when you use SF performance mode.
        /// </summary>
        /// <param name="use">enable / disable</param>
        public virtual void Use(bool use)
        {
            // Subclass Set methods return early while this flag is false.
            Data.Use = use;
        }
        /// <summary>
        /// Split the Smart Fan class&Type & data
        /// </summary>
        /// <param name="UI"></param>
        public virtual void UIGet(object UI)
        {
            if (!(UI is UISmartFan)) return;
            UISmartFan gUI = (UISmartFan)UI;
            //Check Type
            if (gUI.Data.Type == SmartFanDefault.Custom)
            {
                // A Custom choice is written to both the current slot and the backup, so the
                // backup keeps the last custom curve. Any other type reloads that preset from
                // Default for the current PECI and leaves the backup untouched.
                Data = gUI.Data;
                CustomData = gUI.Data;
            }
            else
            {
                Data = (SmartFanData)mDefault.Get(gUI.Data.Type, PECI);

            }
        }
        /// <summary>
        /// Get Default & Update UI
        /// </summary>
        /// <param name="UI"></param>
        public virtual void UISet(SmartFanDefault type, object UI)
        {
            if (!(UI is UISmartFan)) return;
            UISmartFan gUI = (UISmartFan)UI;

            // Editing is turned off first and turned back on only when the shown data is Custom.
            // As a result, choosing Current enables editing exactly when the current preset is
            // Custom.
            gUI.Enabled = false;
            gUI.PECI = PECI;
            switch (type)
            {
                case SmartFanDefault.Disable:
                case SmartFanDefault.Conservative:
                case SmartFanDefault.Performance:
                case SmartFanDefault.Aggressive:
                    gUI.Data = (SmartFanData)mDefault.Get(type, PECI);
                    break;
                case SmartFanDefault.Custom:
                    gUI.Data = CustomData;
                    break;
                // Current shows Data from the current slot.
                case SmartFanDefault.Current:
                    gUI.Data = Data;
                    break;
            }
            
            if (gUI.Data.Type == SmartFanDefault.Custom)
                gUI.Enabled = true;
        }

        /// <summary>
        /// Update the Current Info (TEMP & PWM)
        /// </summary>
        /// <param name="UI"></param>
        public virtual void UICurrent(object UI)
        {
            UISmartFan gUI = (UISmartFan)UI;
            gUI.CurrentTemp = mTempCtrl.Temperature;
            // Speed as a fraction of MaxSpeed; for example, 1500 of 3000 gives 0.5.
            gUI.CurrentSpeed = (float)mFanCtrl.Speed / (float)mFanCtrl.MaxSpeed;
        }

        /// <summary>
        /// Two Disable presets count as the same even if their other fields differ. Otherwise
        /// equality follows SmartFanData.Equals.
        /// </summary>
        public virtual bool UISame(object UI)
        {
            //Disable = Disable
            if (Data.Type == SmartFanDefault.Disable && ((UISmartFan)UI).Data.Type == SmartFanDefault.Disable)
                return true;
            if (!Data.Equals(((UISmartFan)UI).Data))
            {
                return false;
            }
            return true;
        }
        #endregion

        public override bool IsValid()
        {
            // The channel is valid only when both WMI controls report valid.
            if (!DisableSF.IsValid)
                return false;
            if (!EnableSF.IsValid)
                return false;
            return true;
        }
    }
}
