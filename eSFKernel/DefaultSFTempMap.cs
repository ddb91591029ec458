using System;

using StrTable;
using System.Windows.Forms;

namespace eSFKernel
{
    /// <summary>
    /// Maps each SFStrID to a temperature-source ID; values in the model's _TempIn.xml replace
    /// these built-in ones.
    /// </summary>
    public class DefaultSFTempMap
    {
        private SaveControl SFTempMapList = new SaveControl();
        /// <summary>
        /// Cut-off date parsed from "MMddyy". Models dated on or after it read all three IDs from
        /// 0x101; older ones use a separate ID for each.
        /// </summary>
        private DateTime DateForTemp = DateTime.ParseExact("100110", "MMddyy", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
        
        public DefaultSFTempMap(string modelName, DateTime date)
        {
            if (date >= DateForTemp)
            {
                SFTempMapList.Add(0x401, 0x101);
                SFTempMapList.Add(0x402, 0x101);
                SFTempMapList.Add(0x403, 0x101);
            }
            else
            {
                SFTempMapList.Add(0x401, 0x101);
                SFTempMapList.Add(0x402, 0x102);
                SFTempMapList.Add(0x403, 0x105);
            }

            // Loaded after the built-in entries, so the file overrides them.
            SFTempMapList.Load(Application.StartupPath + @"\Default\" + modelName + @"_TempIn.xml");
        }
        public int Get(int SFStrID)
        {
            // An unknown ID falls back to 0x101, the same value the built-in table uses for 0x401.
            if (!SFTempMapList.SaveDataList.ContainsKey(SFStrID))
                return 0x101;
            return (int)SFTempMapList[SFStrID];
        }
    }

    /// <summary>
    /// Reference table per SFStrID; defaults to 0, and values in the model's _Ref.xml override
    /// them.
    /// </summary>
    public class DefaultSFCtrlRef
    {
        private SaveControl SFCtrlRefList = new SaveControl();
        
        public DefaultSFCtrlRef(string modelName)
        {
            SFCtrlRefList.Add(0x401, 0);   //SFStrID 0x401
            SFCtrlRefList.Add(0x402, 0);   //SFStrID 0x402
            SFCtrlRefList.Add(0x403, 0);   //SFStrID 0x403

            SFCtrlRefList.Load(Application.StartupPath + @"\Default\" + modelName + @"_Ref.xml");
        }
        public int Get(int SFStrID)
        {
            if (!SFCtrlRefList.SaveDataList.ContainsKey(SFStrID))
                return 0;
            return (int)SFCtrlRefList[SFStrID];
        }
    }
}
