/*
 * Drives one ITE smart fan channel with the same pattern as the other chip classes: the current
 * and custom presets live in the save store, and Set sends them through the AcpiHMM WMI methods.
 * The ITE curve carries a PWM value, a temperature, a DeltaT and a fractional slope. The slope is
 * split into an integer part and an eighths part before sending.
 */
using System;

using StrTable;
using FixChart;

namespace eSFKernel
{
    public class InfoITE : InfoSmartFan
    {
        /// <summary>
        /// Reads through the virtual Data property, so an override of Data, as in InfoITERef,
        /// changes what Set and ToString use.
        /// </summary>
        protected virtual ITEData CoreData
        {
            get { return (ITEData)Data; }
            set { Data.Copy(value); }
        }
        /// <summary>
        /// Step size of the fractional slope part: one eighth.
        /// </summary>
        private const float SlopeDiv = 0.125f;

        public InfoITE(int StrID, int FuncID,  Default inDefault, InfoFan FanCtrl, InfoTemp TempCtrl)
            : base(StrID, FuncID, FanCtrl, TempCtrl, inDefault)
        {
                Save.SaveMan.Add(StrID, new ITEData());
                Save.SaveMan.Add(StrID + CustomBkId, new ITEData());
            CoreData = (ITEData)mDefault.Get(SmartFanDefault.Conservative, PECI);

            //////////////////////Setting Custom Type//////////////////////
            CustomData = (ITEData)mDefault.Get(SmartFanDefault.Conservative, PECI);
            CustomData.Type = SmartFanDefault.Custom;
        }

        #region Public Function
        public override void Set()
        {
            if (!CoreData.Use) return;

            int intSlope = (int)CoreData.Slope;
            // Example: Slope 2.375 gives intSlope 2 and decSlope 0.375 / 0.125 = 3. Fractions that
            // are not multiples of 0.125 are truncated, so 2.3 gives 2 and 2.
            int decSlope = (int)((CoreData.Slope - (int)CoreData.Slope) / SlopeDiv);

            try
            {
                if (CoreData.Mode == SmartFanMode.Disable)
                {
                    DisableSF["FanCtlID"] = mFuncID;
                    DisableSF.InvokeMethod();
                }
                else
                {
                    EnableSF["FanCtlID"] = mFuncID;
                    EnableSF["param1"] = CoreData.PWM;
                    switch (PECI)
                    {
                        case (int)CPUType.Nehalem:
                            //Nehalem-Real
                            EnableSF["param2"] = CoreData.Temp;
                            break;
                        // Uses the same 256-minus encoding as the Fintek class, so a Temp of 30 is
                        // sent as 226.
                        case (int)CPUType.Others:
                            //SnB-Minus
                            EnableSF["param2"] = 256 - CoreData.Temp;
                            break;
                        case (int)CPUType.Westmere:
                            //Westmere-
                            EnableSF["param2"] = CoreData.Temp;
                            break;
                    }
                    EnableSF["param3"] = CoreData.DeltaT;
                    EnableSF["param4"] = intSlope;
                    EnableSF["param5"] = decSlope;
                    EnableSF.InvokeMethod();
                }
            }
            catch (Exception e)
            {
                // Errors are stored, not thrown.
                ErrorMessage.LastMessage = e.ToString();
            }
        }

        public override string ToString()
        {
            return String.Format(
"Temp:{0}\nPWM:{1}\nSlope:{2}\nDeltaT:{3}\n"
, CoreData.Temp, CoreData.PWM, CoreData.Slope, CoreData.DeltaT);
        }
        #endregion
    }
}
