/*
 * Discovers the board's sensors and fan controls over WMI and builds a table of info objects keyed
 * by string-table id. The constructor first reads chip maker, CPU maker, chip name, model name and
 * BIOS build day, uses them to build the default-settings objects, then probes fans, temperatures
 * and fan controls in that order. Fan-control entries are wired to already created fan and
 * temperature entries, so the probe order matters. Entries that report themselves invalid are
 * dropped, and IsValid reports whether any fan control survived.
 */
using FixChart;
using StrTable;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace eSFKernel
{
    public class SFKernel
    {
        /// <summary>
        /// Keyed by string-table id and filled by CreateInfo during construction.
        /// </summary>
        private EDictionary<int, InfoBase> InfoTable = new EDictionary<int, InfoBase>();

        /// <summary>
        /// One shared WMIControl per method name; probes reuse it by setting the input parameter
        /// before each call.
        /// </summary>
        private Dictionary<string, WMIControl> WmiMethod = new Dictionary<string, WMIControl>();

        /// <summary>
        /// These initial values are kept when the constructor's WMI reads fail before reaching
        /// them.
        /// </summary>
        private SmartFanChip mChip = SmartFanChip.Fintek;

        private CPUManufacturer mCPU = CPUManufacturer.INTEL;

        private String mChipName = "ITE_IT8718";

        private String mModelName = "P67H2-A4";

        /// <summary>
        /// Left at DateTime's default value when the build-day read or parse fails.
        /// </summary>
        private DateTime mDate;

        private Default mDefault;

        private DefaultSFTempMap mDefaultSFTemp;

        private DefaultSFCtrlRef mDefaultSFCtrlRef;

        public EDictionary<int, InfoBase> Info { get { return InfoTable; } }
        public SmartFanChip Chip { get { return mChip; } }
        public CPUManufacturer CPU { get { return mCPU; } }
        public String ChipString { get { return mChipName; } }
        public Default DefaultSet { get { return mDefault; } }

        public DefaultSFCtrlRef Reference { get { return mDefaultSFCtrlRef; } }

        public SFKernel()
        {
            // initial WMI method
            WmiMethod.Add("GetFan", new WMIControl("AcpiHMM", "GetFan"));
            WmiMethod.Add("GetTemp", new WMIControl("AcpiHMM", "GetTemp"));
            WmiMethod.Add("GetSIOManuf", new WMIControl("AcpiSIO", "GetSIOManuf"));
            WmiMethod.Add("GetSIOName", new WMIControl("AcpiSIO", "GetSIOName"));
            WmiMethod.Add("GetStrIdOfFanCtl", new WMIControl("AcpiHMM", "GetStrIdOfFanCtl"));
            WmiMethod.Add("GetCPUManuf", new WMIControl("AcpiExInfo", "GetCPUManuf"));
            WmiMethod.Add("GetModelName", new WMIControl("AcpiBIOSINFO", "GetModelName"));
            WmiMethod.Add("GetBIOSBuildDay", new WMIControl("AcpiBIOSINFO", "GetBIOSBuildDay"));

            // judge chip type
            try
            {
                // The reads run in sequence inside one try, so a failure keeps the values already
                // read and skips every later read, including model name and build day.
                mChip = ChipManuf();
                Trace.WriteLine("SIO Manuf :" + mChip.ToString());

                mCPU = CpuManuf();
                Trace.WriteLine("CPU Manuf :" + mCPU.ToString());

                mChipName = ChipName();
                Trace.WriteLine("SIO Name :" + mChipName.ToString());

                WmiMethod["GetModelName"].InvokeMethod();
                mModelName = (string)WmiMethod["GetModelName"]["Data"];
                Trace.WriteLine("Model Name :" + mModelName);

                WmiMethod["GetBIOSBuildDay"].InvokeMethod();
                mDate = ParseDate((string)WmiMethod["GetBIOSBuildDay"]["Data"]);
                Trace.WriteLine("BIOS Build Day :" + mDate.Year.ToString() + " - " + mDate.Month.ToString());
            }
            catch
            {
                Console.WriteLine("WMI Error!");
            }

            // The defaults are built after the try so they exist even when WMI fails, using
            // whatever values were obtained.
            mDefault = new Default(mChip, mChipName, mCPU);

            mDefaultSFTemp = new DefaultSFTempMap(mModelName, mDate);
            mDefaultSFCtrlRef = new DefaultSFCtrlRef(mModelName);

            // Fans and temperatures must be probed before fan controls, because CreateInfo links
            // each control to existing fan and temperature entries.
            Search("GetFan", "FanID", 0);
            Search("GetTemp", "TmpID", 0);
            Search("GetStrIdOfFanCtl", "FanCtlID", 0);

            Trace.WriteLine("Info Count :" + Info.Count);
        }

        protected void Search(string method, string func, int virtualID)
        {
            if (WmiMethod.ContainsKey(method) == false) return;

            // Ids run from 1 up to one less than StringTable.SearchCount; each id is written into
            // the method's input field, and the returned StrID decides what entry, if any, is
            // created.
            for (int i = 1; i < StringTable.SearchCount; i++)
            {
                // Any exception during a probe, from WMI or from creating or checking the entry,
                // is swallowed and the loop moves on to the next id.
                try
                {
                    WmiMethod[method][func] = i;
                    WmiMethod[method].InvokeMethod();
                    // StrID comes back boxed as uint, so it must be unboxed as uint before the int
                    // conversion; zero or less means nothing sits at this id.
                    int StrID = (int)(uint)WmiMethod[method]["StrID"];

                    if (StrID <= 0) continue;

                    CreateInfo(StrID + virtualID, i, WmiMethod[method]);

                    // All callers pass 0 for virtualID, so the key added above equals StrID; an
                    // entry whose own check fails is removed right after creation.
                    if (InfoTable[StrID].IsValid() == false)
                        InfoTable.Remove(StrID);
                }
                catch
                { }

            }
        }

        public bool IsValid()
        {
            bool result = false;

            Info.ForEachValue(delegate(InfoBase info)
            {
                // Any single surviving entry in the SmartFan group makes the result true, though
                // the loop still visits every entry.
                if (StringTable.IsThisGroup(info.StrID, StringTable.Group.SmartFan))
                {
                    result = true;
                }
            });

            return result;
        }

        protected void CreateInfo(int StrID, int funID, WMIControl Wmi)
        {
            Trace.WriteLine(string.Format("Create : {0}", StringTable.GetString(StrID)));

            // Fan and temperature ids create plain readers; ids of other groups create nothing.
            switch (StringTable.Id2Group(StrID))
            {
                case StringTable.Group.HmFan:
                    InfoTable.Add(StrID, new InfoFan(StrID, funID));
                    break;
                case StringTable.Group.HmTemperature:
                    InfoTable.Add(StrID, new InfoTemp(StrID, funID));
                    break;
                case StringTable.Group.SmartFan:
                    // A control whose fan entry is absent, because it was never found or was
                    // removed as invalid, is skipped.
                    if (Info.ContainsKey(StringTable.SmartFanFanID(StrID)) == false)
                    {
                        Trace.WriteLine(string.Format("    {0} not found", StringTable.GetString(StringTable.SmartFanFanID(StrID))));
                        break;
                    }

                    int TempID = GetTempID(StrID);
                    Trace.WriteLine(string.Format("    {0} <-> {1}", StringTable.GetString(StrID), StringTable.GetString(TempID)));

                    // Chip values other than Fintek, Nuvoton and ITE create no entry.
                    switch (Chip)
                    {
                        case SmartFanChip.Fintek:
                            InfoTable.Add(StrID,
                                    new InfoFintek(StrID, funID, mDefault,
                                        (InfoFan)Info[StringTable.SmartFanFanID(StrID)],
                                        (InfoTemp)Info[TempID])
                                            );
                            break;
                        case SmartFanChip.Nuvoton:
                            InfoTable.Add(StrID,
                                    new InfoNuvoton(StrID, funID, mDefault,
                                        (InfoFan)Info[StringTable.SmartFanFanID(StrID)],
                                        (InfoTemp)Info[TempID])
                                            );
                            break;
                        case SmartFanChip.ITE:
                            // A nonzero reference id from the model defaults makes this control
                            // follow another ITE control, which must already be in the table as an
                            // InfoITE for the cast to succeed.
                            int CtrlRef = mDefaultSFCtrlRef.Get(StrID);
                            if (CtrlRef == 0)
                            {
                                InfoTable.Add(StrID,
                                    new InfoITE(StrID, funID, mDefault,
                                        (InfoFan)Info[StringTable.SmartFanFanID(StrID)],
                                        (InfoTemp)Info[TempID])
                                            );
                            }
                            else
                            {// SF Ref workaround
                                Trace.WriteLine(string.Format("  Ref  {0} <-> {1}", StringTable.GetString(StrID), StringTable.GetString(CtrlRef)));
                                InfoTable.Add(StrID,
                                        new InfoITERef(StrID, funID, mDefault,
                                            (InfoFan)Info[StringTable.SmartFanFanID(StrID)],
                                            (InfoTemp)Info[TempID],
                                            (InfoITE)Info[CtrlRef])
                                                );
                            }
                            break;
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks the first present id of the default list, then lets the model's temperature map
        /// override it when that id is present. If none is present, CPUTemp is returned even though
        /// it is absent from the table.
        /// </summary>
        protected int GetTempID(int SFStrID)
        {
            int result = StringTable.StrID.CPUTemp;
            int[] defaultList = { StringTable.StrID.CPUTemp, 
                                    StringTable.StrID.CPUTcontrol,
                                    StringTable.StrID.SoCTemperature,
                                };

            // get default temp_id
            foreach (int id in defaultList)
            {
                if (Info.ContainsKey(id) == true)
                {
                    result = id;
                    break;
                }
            }

            // get temp_id from Defalut Set
            int TempID = mDefaultSFTemp.Get(SFStrID);
            if (Info.ContainsKey(TempID))
            {
                result = TempID;
            }

            return result;
        }

        protected SmartFanChip ChipManuf()
        {
            WmiMethod["GetSIOManuf"].InvokeMethod();
            // The raw number is cast straight to the enum, so an unlisted value yields an enum
            // value with no name.
            return (SmartFanChip)(int)(uint)WmiMethod["GetSIOManuf"]["Data"];
        }

        protected CPUManufacturer CpuManuf()
        {
            WmiMethod["GetCPUManuf"].InvokeMethod();
            return (CPUManufacturer)(int)(uint)WmiMethod["GetCPUManuf"]["Data"];
        }

        protected String ChipName()
        {
            WmiMethod["GetSIOName"].InvokeMethod();
            return (string)WmiMethod["GetSIOName"]["Data"];
        }

        private DateTime ParseDate(String date)
        {
            string[] formats = { "MMddyy" };

            // Expects two digits each of month, day and year, allowing surrounding white space;
            // any other text throws, which the constructor's catch absorbs.
            return DateTime.ParseExact(date, formats, null, DateTimeStyles.AllowWhiteSpaces);
        }
    }

    /// <summary>
    /// CpuManuf casts raw WMI numbers onto these members by position, AMD being 0 and INTEL 1.
    /// </summary>
    public enum CPUManufacturer
    {
        AMD,
        INTEL
    }

    public enum CPUType
    {
        Nehalem,
        Others,
        Westmere
    }
}
