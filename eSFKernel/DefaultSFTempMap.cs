/*
 * DefaultSFTempMap maps each smart fan string ID to the temperature string ID that drives it, and
 * DefaultSFCtrlRef maps the same fan IDs to an integer reference, both per model. Each constructor
 * first adds built-in entries for the CPU, System and Power smart fans, then passes a
 * model-specific XML file from the Default folder to Load. Get returns the stored value, or a
 * fixed fallback when the key is absent.
 */
using System;

using StrTable;
using System.Windows.Forms;

namespace eSFKernel
{
    public class DefaultSFTempMap
    {
        private SaveControl SFTempMapList = new SaveControl();
        /// <summary>
        /// Cut-off date parsed from "MMddyy". Models dated on or after it read all three IDs from
        /// CPUTemp; older ones use a separate ID for each.
        /// </summary>
        private DateTime DateForTemp = DateTime.ParseExact("100110", "MMddyy", null, System.Globalization.DateTimeStyles.AllowWhiteSpaces);
        
        public DefaultSFTempMap(string modelName, DateTime date)
        {
            // A date equal to the cut-off takes this branch, because the test is >=.
            if (date >= DateForTemp)
            {
                SFTempMapList.Add(StringTable.StrID.CPUSmartFan, StringTable.StrID.CPUTemp);
                SFTempMapList.Add(StringTable.StrID.SystemSmartFan, StringTable.StrID.CPUTemp);
                SFTempMapList.Add(StringTable.StrID.PowerSmartFan, StringTable.StrID.CPUTemp);
            }
            else
            {
                SFTempMapList.Add(StringTable.StrID.CPUSmartFan, StringTable.StrID.CPUTemp);
                SFTempMapList.Add(StringTable.StrID.SystemSmartFan, StringTable.StrID.SystemTemp);
                SFTempMapList.Add(StringTable.StrID.PowerSmartFan, StringTable.StrID.PowerTemp);
            }

            // Loads StartupPath\Default\<modelName>_TempIn.xml after the built-in entries are
            // added.
            SFTempMapList.Load(Application.StartupPath + @"\Default\" + modelName + @"_TempIn.xml");
        }
        public int Get(int SFStrID)
        {
            // An unknown ID falls back to CPUTemp, the same value the built-in table uses for
            // CPUSmartFan.
            if (!SFTempMapList.SaveDataList.ContainsKey(SFStrID))
                return StringTable.StrID.CPUTemp;
            // Stored values are unboxed with a direct int cast, so an entry whose object is not a
            // boxed int throws here.
            return (int)SFTempMapList[SFStrID];
        }
    }

    public class DefaultSFCtrlRef
    {
        private SaveControl SFCtrlRefList = new SaveControl();
        
        /// <summary>
        /// Every fan starts at 0, which is also what Get returns for an unknown ID, so a built-in
        /// entry and an unknown ID both yield 0.
        /// </summary>
        public DefaultSFCtrlRef(string modelName)
        {
            SFCtrlRefList.Add(StringTable.StrID.CPUSmartFan, 0);
            SFCtrlRefList.Add(StringTable.StrID.SystemSmartFan, 0);
            SFCtrlRefList.Add(StringTable.StrID.PowerSmartFan, 0);

            // Uses the _Ref.xml suffix under the Default folder.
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
