/*
 * Reads one temperature sensor through the AcpiHMM GetTemp WMI method, selected by the function
 * id. The constructor queries once to learn the sensor's reporting mode, which then stays fixed
 * for the object's life, while every Temperature read or ToString call queries again for the
 * current value.
 */
using System;

namespace eSFKernel
{
    public class InfoTemp : InfoBase
    {
        protected int mValue;  // Unit : Centigrade
        protected short mPECI;
        protected StrTable.WMIControl GetTemp = new StrTable.WMIControl("AcpiHMM", "GetTemp");

        public short PECI
        {
            get
            {
                return mPECI;
            }
        }

        public InfoTemp(int StrID, int FuncID)
            : base(StrID, FuncID)
        {
            try
            {
                GetTemp["TmpID"] = mFuncID;
                GetTemp.InvokeMethod();
                // Modes other than 0, 1 or 2 leave mPECI at its default of 0, so such sensors are
                // shown in degrees.
                switch ((uint)GetTemp["PECI"])
                {
                    case 0: mPECI = 0; break;
                    case 1: mPECI = 1; break;
                    case 2: mPECI = 2; break;
                }
            }
            catch (Exception e)
            {
                StrTable.ErrorMessage.LastMessage = e.ToString();
            }
        }

        public int Temperature
        {
            get
            {
                Get();
                return mValue;
            }
        }

        public override void Get()
        {
            try
            {
                GetTemp["TmpID"] = mFuncID;
                GetTemp.InvokeMethod();
                // On failure mValue keeps the last successful reading, which is 0 before any
                // success.
                mValue = (int)(uint)GetTemp["Data"];
            }
            catch (Exception e)
            {
                StrTable.ErrorMessage.LastMessage = e.ToString();
            }
        }

        public override bool IsValid()
        {
            if (GetTemp.IsValid == false) return false;

            return true;
        }

        public override string ToString()
        {
            string result = "";

            switch (mPECI)
            {
                case 0:
                    result = Temperature.ToString() + " ℃";
                    break;
                case 1:
                    // In this mode the raw value is offset by 256, so a raw 246 is shown as -10
                    // PECI.
                    int temp = Temperature - 256;
                    result = temp.ToString() + " PECI";
                    break;
                case 2:
                    result = Temperature.ToString() + " DTS";
                    break;
            }
            return result;
        }
    }
}
