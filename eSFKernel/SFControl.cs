/*
 * Holds a plain integer in InfoControl and, in InfoTjMax, fetches a value from the AcpiHMM
 * GetTjMax WMI method each time TJMAX or returnTjMax is read.
 */
using System;

namespace eSFKernel
{
    public class InfoControl
    {
        protected int mValue;

        public virtual int Value
        {
            get { return mValue; }
            set { mValue = value; }
        }
    }

    public class InfoTjMax : InfoControl
    {
        protected int TjMax;
        public int returnTjMax()
        {
            return TJMAX;
        }
        public int TJMAX
        {
            get
            {
                Get();
                return TjMax;
            }
        }
        public void Get()
        {
            try
            {
                // Any failure is silently ignored, so the previous value is returned, which is 0
                // before the first success.
                GetTjMax.InvokeMethod();
                TjMax = (int)(uint)GetTjMax["Data"];
            }
            catch (Exception)
            {
            }
        }

        protected StrTable.WMIControl GetTjMax = new StrTable.WMIControl("AcpiHMM", "GetTjMax");
    }
}
