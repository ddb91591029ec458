/*
 * Drives one Nuvoton smart fan channel with the same save-slot and WMI pattern as the ITE and
 * Fintek classes. Set sends StartUp, TargetTemp, Tolerance and StopValue as param1 to param4.
 * ToString lists those with their parameter positions beside StepUp, StepDown and StopTime, which
 * Set does not send. The class has no access modifier, so it is internal to its assembly.
 */
using System;

using StrTable;
using FixChart;
namespace eSFKernel
{
    class InfoNuvoton : InfoSmartFan
    {
        protected virtual NuvotonData CoreData
        {
            get { return (NuvotonData)Data; }
            set { Data.Copy(value); }
        }
  

        public InfoNuvoton(int StrID, int FuncID, Default inDefault, InfoFan FanCtrl, InfoTemp TempCtrl)
            : base(StrID, FuncID, FanCtrl, TempCtrl, inDefault)
        {
            // Both slots are registered before CoreData and CustomData are set, because those
            // properties read the save store by key.
            Save.SaveMan.Add(StrID, new NuvotonData());
            Save.SaveMan.Add(StrID + CustomBkId, new NuvotonData());
            CoreData = (NuvotonData)mDefault.Get(SmartFanDefault.Conservative, PECI);

            //////////////////////Setting Custom Type//////////////////////
            CustomData = (NuvotonData)mDefault.Get(SmartFanDefault.Conservative, PECI);
            CustomData.Type = SmartFanDefault.Custom;
        }

        #region Public Function


        public override void Set()
        {
            // While Use is false, WMI is skipped entirely.
            if (!CoreData.Use) return;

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
                    EnableSF["param1"] = CoreData.StartUp;
                    // Unlike the other chips, the temperature is sent unchanged for every PECI
                    // type.
                    EnableSF["param2"] = CoreData.TargetTemp;
                    EnableSF["param3"] = CoreData.Tolerance;
                    EnableSF["param4"] = CoreData.StopValue;
                    EnableSF["param5"] = 0x00;      //Reserved
                    EnableSF.InvokeMethod();
                }
            }
            catch (Exception e)
            {
                // Errors end up in ErrorMessage.LastMessage.
                ErrorMessage.LastMessage = e.ToString();
            }
        }

        public override string ToString()
        {
            return String.Format(
"\r\n                Tolerance:{0}(P3)" +
"\r\n                TargetTemp:{1}(P2)" +
"\r\n                StepUp(not used):{2}" +
"\r\n                StepDown(not used):{3}" +
"\r\n                StopValue:{4}(P4)" +
"\r\n                StartUp:{5}(P1)" +
"\r\n                StopTime(not used):{6}" +
"\r\n                (P5 : not used)",
 CoreData.Tolerance
, CoreData.TargetTemp
, CoreData.StepUp
, CoreData.StepDown
, CoreData.StopValue
, CoreData.StartUp
, CoreData.StopTime);
        }
        #endregion 
    }
}
