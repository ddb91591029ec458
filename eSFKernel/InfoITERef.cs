/*
 * An ITE channel that can share its preset with another InfoITE. When the reference is set and
 * this channel's own type is not Disable, reads come from the referenced object's Data and writes
 * go to both.
 */
using System;

using StrTable;
using FixChart;

namespace eSFKernel
{
    public class InfoITERef : InfoITE
    {
        override public SmartFanData Data
        {
            get
            {
                // The test uses this channel's own stored type, so a Disable preset keeps the
                // channel independent.
                if(mSmartFanRef != null && base.Data.Type != SmartFanDefault.Disable)
                    return mSmartFanRef.Data;
                else
                    return base.Data;
            }
            set
            {
                if (mSmartFanRef != null && value.Type != SmartFanDefault.Disable)
                {
                    base.Data = value;
                    mSmartFanRef.Data = value;
                }
                else
                    base.Data = value;
            }
        }
        private InfoITE mSmartFanRef = null;

        public InfoITERef(int StrID, int FuncID, Default inDefault, InfoFan FanCtrl, InfoTemp TempCtrl, InfoITE SmartFanRef)
            : base(StrID, FuncID, inDefault, FanCtrl, TempCtrl)
        {
            // Assigned after the base constructor runs, so the seeding done in InfoITE's
            // constructor uses this channel's own slot.
            mSmartFanRef = SmartFanRef;
        }
    }
}
