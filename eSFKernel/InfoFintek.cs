/*
 * Drives one Fintek smart fan channel by keeping the current and custom presets in the shared save
 * store and sending them, in Set, to the AcpiHMM EnableSmartFan or DisableSmartFan WMI method. The
 * constructor registers both save slots, then seeds each from the Conservative default for the
 * current PECI type. Temperatures are sent unchanged for Nehalem and Westmere but as 256 minus the
 * value for Others, and ToString marks that case with a minus sign.
 */
using System;

using StrTable;
using FixChart;

namespace eSFKernel
{
    public class InfoFintek : InfoSmartFan
    {
        /// <summary>
        /// Typed view of Data. The setter passes the value to Copy on the existing slot object
        /// rather than replacing the slot.
        /// </summary>
        protected FintekData CoreData
        {
            get { return (FintekData)Data; }
            set { Data.Copy(value); }
        }

        public InfoFintek(int StrID, int FuncID, Default inDefault, InfoFan FanCtrl, InfoTemp TempCtrl)
            : base(StrID, FuncID, FanCtrl, TempCtrl, inDefault)
        {
            // Both slots must exist before CoreData or CustomData is used, because both read
            // Save.SaveMan by key. The backup slot sits at StrID + 0x1000.
            Save.SaveMan.Add(StrID, new FintekData());
            Save.SaveMan.Add(StrID + CustomBkId, new FintekData());
            // PECI reads TempMonitor, which the base constructor has already set, so TempCtrl must
            // not be null.
            CoreData = (FintekData)mDefault.Get(SmartFanDefault.Conservative, PECI);
            
            //////////////////////Setting Custom Type//////////////////////
            CustomData = (FintekData)mDefault.Get(SmartFanDefault.Conservative, PECI);
            // Marks the backup as Custom. The CustomData getter also forces Custom on every read.
            CustomData.Type = SmartFanDefault.Custom;
        }

        #region Public Function
        public override void Set()
        {
            // While Use is false, nothing is sent to WMI.
            if (!CoreData.Use) return;
            try
            {
                if (CoreData.Mode == SmartFanMode.Disable)
                {
                    // Disabling sends only the function ID.
                    DisableSF["FanCtlID"] = mFuncID;
                    DisableSF.InvokeMethod();
                }
                else
                {
                    EnableSF["FanCtlID"] = mFuncID;

                    switch (PECI)
                    {
                        case (int)CPUType.Nehalem:
                            //Nehalem-Real
                            EnableSF["param1"] = CoreData.HTemp;
                            EnableSF["param2"] = CoreData.LTemp;
                            break;
                        // Example: HTemp 30 is sent as 226. For a PECI value outside the three
                        // cases, param1 and param2 are not assigned in this call.
                        case (int)CPUType.Others:
                            //SnB-Minus
                            EnableSF["param1"] = 256 - CoreData.HTemp;
                            EnableSF["param2"] = 256 - CoreData.LTemp;
                            break;
                        case (int)CPUType.Westmere:
                            //Westmere-
                            EnableSF["param1"] = CoreData.HTemp;
                            EnableSF["param2"] = CoreData.LTemp;
                            break;
                    }
                    EnableSF["param3"] = CoreData.HPwm;
                    EnableSF["param4"] = CoreData.LPwm;
                    EnableSF["param5"] = 0x00;      //Reserved
                    EnableSF.InvokeMethod();
                }
            }
            catch (Exception e)
            {
                // Failures are recorded in ErrorMessage.LastMessage instead of being thrown, so
                // callers must check it to learn that a call failed.
                ErrorMessage.LastMessage = e.ToString();
            }
        }


        public override string ToString()
        {
            switch(PECI)
            {
            case (int)CPUType.Nehalem:
                 return String.Format(
"HTemp:{0}\nLTemp:{1}\nHPwm:{2}\nLPwm:{3}\n", CoreData.HTemp, CoreData.LTemp, CoreData.HPwm, CoreData.LPwm);
            // Only the Others case prefixes the temperatures with a minus sign. The stored values
            // are printed unchanged in every case.
            case (int)CPUType.Others:
                return String.Format(
"HTemp:-{0}\nLTemp:-{1}\nHPwm:{2}\nLPwm:{3}\n", CoreData.HTemp, CoreData.LTemp, CoreData.HPwm, CoreData.LPwm);
            case (int)CPUType.Westmere:
                  return String.Format(
"HTemp:{0}\nLTemp:{1}\nHPwm:{2}\nLPwm:{3}\n", CoreData.HTemp, CoreData.LTemp, CoreData.HPwm, CoreData.LPwm);
             default:
                  return String.Format(
"HTemp:{0}\nLTemp:{1}\nHPwm:{2}\nLPwm:{3}\n", CoreData.HTemp, CoreData.LTemp, CoreData.HPwm, CoreData.LPwm);
            }
        }
        #endregion
    }
}
