/*
 * Reads one fan's speed through the AcpiHMM GetFan WMI method, picking the fan by the function id
 * held in the base class. Each Speed read or ToString call runs a fresh query and raises the
 * remembered maximum when the new reading is higher.
 */
using System;

namespace eSFKernel
{
    public class InfoFan : InfoBase
    {
        protected int mValue;  // Unit : RPM
        protected int mMax;
        protected StrTable.WMIControl GetFan = new StrTable.WMIControl("AcpiHMM", "GetFan");

        public int Speed
        {
            get
            {
                Get();
                return mValue;
            }
        }

        public int MaxSpeed
        {
            get
            {
                return mMax;
            }
        }

        public InfoFan(int StrID, int FuncID)
            : base(StrID, FuncID)
        {

        }

        public override void Get()
        {
            try
            {
                GetFan["FanID"] = mFuncID;
                GetFan.InvokeMethod();
                // The result comes back boxed as uint, so it is unboxed as uint before the int
                // conversion; a failed query keeps the previous reading and records the exception
                // text.
                mValue = (int)(uint)GetFan["Data"];
                if (mValue > mMax)
                    mMax = mValue;
            }
            catch (Exception e)
            {
                StrTable.ErrorMessage.LastMessage = e.ToString();
            }
        }

        public override bool IsValid()
        {
            if (GetFan.IsValid == false) return false;
            return true;
        }

        public override string ToString()
        {
            return Speed.ToString() + " RPM";
        }
    }
}
