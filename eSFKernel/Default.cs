/*
 * Builds a per-chip table of built-in smart fan presets and value ranges under integer keys, then
 * hands it to a SaveControl that loads a per-chip XML file and saves the result. Presets sit in
 * groups whose base key depends on the CPU maker and PECI type: 0, mPECI, mAMD, mDTS, and mDTS
 * plus mDTS_under95. Offsets 0 to 3 in each group hold the Disable, Conservative, Performance and
 * Aggressive entries. Get turns a requested preset type and PECI value into one of those keys, and
 * GetRange reads the range group at mRange. The constructor fills the table before loading and
 * saving, and callers then only read from it.
 */
using System;
using System.Windows.Forms;


using StrTable;
using FixChart;

namespace eSFKernel
{
    public class Default
    {
        /// <summary>
        /// Group base keys. They are 100 apart, so the four presets of a group (offsets 0 to 3) and
        /// the range entries (up to mRange + 6 for Nuvoton) never collide with another group. mDTS
        /// + mDTS_under95 is 430.
        /// </summary>
        private const int mPECI = 100;
        private const int mAMD = 200;
        private const int mRange = 300;
        private const int mDTS = 400;
        /// <summary>
        /// Added to mDTS for the group that is used when TjMax is 95 or lower.
        /// </summary>
        private const int mDTS_under95 = 0x1E;
        /// <summary>
        /// The chip and the CPU maker are fixed at construction, and Get reads both on every call
        /// to choose a group.
        /// </summary>
        private SmartFanChip mChip;
        private CPUManufacturer mCPU;
        /// <summary>
        /// Holds every preset and range. It is filled by the Create methods and the XML load, and
        /// read by Get and GetRange.
        /// </summary>
        private SaveControl mDefaultList = new SaveControl();
        /// <summary>
        /// Forms part of both XML file names, so it must be usable inside a path.
        /// </summary>
        private string mChipName = "Unknown";

        /// <summary>
        /// Fills the table for the chip, then loads and saves it. A chip value outside the three
        /// handled cases adds no built-in entries.
        /// </summary>
        public Default(SmartFanChip Chip, string ChipName, CPUManufacturer CPU)
        {
            mChipName = ChipName;
            mChip = Chip;
            mCPU = CPU;
            switch (Chip)
            {
                case SmartFanChip.ITE:
                    CreateITE();
                    break;
                case SmartFanChip.Fintek:
                    CreateFintek();
                    break;
                case SmartFanChip.Nuvoton:
                    CreateNuvoton();
                    break;
            }
            //Auto Load XML
            mDefaultList.Load(Application.StartupPath + @"\Default\" + mChipName + @".xml");
            // Runs after the Create method has added the built-in entries and after the file
            // StartupPath\Default\<ChipName>.xml has been passed to Load. The result is written to
            // the startup folder itself, not to the Default subfolder.
            CreateXML();
        }

        /// <summary>
        /// Public so the table can be written again later. The target path is built only from
        /// mChipName, which is set only in the constructor, so every call writes the same file.
        /// </summary>
        public void CreateXML()
        {
            mDefaultList.Save(Application.StartupPath + @"\" + mChipName + @".xml");
        }

        /// <summary>
        /// Get Default Value By Type & PECI
        /// </summary>
        /// <param name="mode"></param>
        /// <param name="PECI"></param>
        /// <returns></returns>
        public object Get(SmartFanDefault mode, short PECI)
        {
            // Group choice: on Intel, PECI Nehalem uses group 0, Others uses mPECI, and Westmere
            // on an ITE chip uses one of the two DTS groups. AMD uses mAMD. Every other case ends
            // at the group-0 lookup at the bottom, including Westmere on Fintek or Nuvoton, an
            // unlisted PECI value and another CPU maker. Callers cast the returned object to the
            // chip's data type or to SmartFanData.
            if (mCPU == CPUManufacturer.INTEL)
            {
                switch (PECI)
                {
                    // The PECI short is compared with CPUType values cast to int, so it must hold
                    // one of those enum numbers to match a case.
                    case (int)CPUType.Nehalem:
                        return mDefaultList[(int)mode];

                    case (int)CPUType.Others:
                        return mDefaultList[mPECI + (int)mode];
                    case (int)CPUType.Westmere:
                        // Only the ITE chip takes the DTS groups on this path. Fintek and Nuvoton
                        // drop to group 0.
                        if (mChip == SmartFanChip.ITE)
                        {
                            InfoTjMax Tj = new InfoTjMax();
                            // A new InfoTjMax is built on each such call, and nothing is cached
                            // here.
                            int TjMax = Tj.returnTjMax();
                            // Example: TjMax 100 with Performance gives mDTS + 2 = 402. TjMax 95
                            // is not above 95, so it gives 400 + 30 + 2 = 432. This assumes
                            // Performance is 2, as the slot layout in the Create methods implies.
                            if (TjMax > 95)
                            {
                                return mDefaultList[mDTS + (int)mode];
                            }
                            else
                            { 
                            return mDefaultList[mDTS + mDTS_under95 + (int)mode];
                            }
                        }
                        else
                        {
                            // Leaves the switch and drops to the group-0 lookup below.
                            break;
                        }
                    default:
                        break;
                }
            }
            else if (mCPU == CPUManufacturer.AMD)
            {
                // AMD ignores the PECI value entirely.
                return mDefaultList[mAMD + (int)mode];
            }

            // Fallback for every case not returned above.
            return mDefaultList[(int)mode];
        }

        /// <summary>
        /// For FintekData
        /// </summary>
        /// <param name="Index"></param>
        /// <returns></returns>
        public Range GetRange(int Index)
        {
            // Reads slot mRange + Index. ITE fills indices 0 to 3, Fintek 0 and 1, and Nuvoton 0
            // to 6.
            try
            {
                return (Range)mDefaultList[mRange + Index];
            }
            catch
            {
                // Any exception from the lookup or from the cast to Range yields a new 0 to 100
                // range instead of propagating.
                return new FixChart.Range(0, 100);
            }
        }

        /// <summary>
        /// Each group is added in the order Disable, Conservative, Performance, Aggressive at
        /// offsets 0 to 3, and Get's base plus (int)mode arithmetic depends on that order. The
        /// Disable entries of all five groups use the same argument list.
        /// </summary>
        protected void CreateITE()
        {
            mDefaultList.Add(0, new ITEData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(1, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x2B, 0x38, 0xA, 0x3));
            mDefaultList.Add(2, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x3C, 0x28, 0xf, 0x3));
            mDefaultList.Add(3, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x46, 0x5, 0xf, 0x3));

            // This PECI group is used when PECI is Others. InfoITE.Set sends 256 minus the
            // temperature in that case.
            mDefaultList.Add(mPECI, new ITEData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mPECI + 1, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x1E, 0xB4, 0xA, 0x3));
            mDefaultList.Add(mPECI + 2, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x1D, 0x22, 0xA, 0x3));
            mDefaultList.Add(mPECI + 3, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x1A, 0xD, 0xC, 0x3));
            
            mDefaultList.Add(mAMD, new ITEData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mAMD + 1, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x1B, 0x38, 0x6, 0x3));
            mDefaultList.Add(mAMD + 2, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x33, 0x28, 0xf, 0x3));
            mDefaultList.Add(mAMD + 3, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x34, 0xA, 0xf, 0x3));

            // DTS group for Westmere when TjMax is above 95.
            mDefaultList.Add(mDTS, new ITEData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mDTS + 1, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x46, 0xB4, 0xA, 0x3));
            mDefaultList.Add(mDTS + 2, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x47, 0x22, 0xA, 0x3));
            mDefaultList.Add(mDTS + 3, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x4A, 0xD, 0xC, 0x3));

            // DTS group for TjMax 95 or lower, at keys 430 to 433.
            mDefaultList.Add(mDTS + mDTS_under95, new ITEData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mDTS + mDTS_under95 + 1, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x2D , 0xB4, 0xA, 0x3));
            mDefaultList.Add(mDTS + mDTS_under95 + 2, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x2E, 0x22, 0xA, 0x3));
            mDefaultList.Add(mDTS + mDTS_under95 + 3, new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x31, 0xD, 0xC, 0x3));

            //Range:
            mDefaultList.Add(mRange, new Range(0, 255));

            // Range slots read by GetRange. Slot 0 (key 300) is added just above.
            mDefaultList.Add(mRange + 1, new Range(0, 100));
            mDefaultList.Add(mRange + 2, new Range(0, 0xF));
            mDefaultList.Add(mRange + 3, new Range(1, 0xF));
        }

        /// <summary>
        /// Uses the same group layout as CreateITE but with FintekData. The DTS groups are filled
        /// here too, though Get reaches them only for the ITE chip.
        /// </summary>
        protected void CreateFintek()
        {
            mDefaultList.Add(0, new FintekData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 0, 300, 300));
            mDefaultList.Add(1, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x3F, 0x2B, 0xC8, 0x3A));
            mDefaultList.Add(2, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x50, 0x3C, 0xC8, 0x1E));
            mDefaultList.Add(3, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x55, 0x46, 0xC8, 0xF));

            mDefaultList.Add(mPECI, new FintekData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 0, 300, 300));
            mDefaultList.Add(mPECI + 1, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x1E, 0x28, 0xC8, 0x3A));
            mDefaultList.Add(mPECI + 2, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0xF, 0x14, 0xC8, 0x1E));
            mDefaultList.Add(mPECI + 3, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x8, 0xA, 0xC8, 0xF));

            mDefaultList.Add(mAMD, new FintekData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 0, 300, 300));
            mDefaultList.Add(mAMD + 1, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x3C, 0x25, 0xC8, 0x38));
            mDefaultList.Add(mAMD + 2, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x41, 0x34, 0xC8, 0x28));
            mDefaultList.Add(mAMD + 3, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x44, 0x3C, 0xC8, 0xF));

            mDefaultList.Add(mDTS, new FintekData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mDTS + 1, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x46, 0xB4, 0xA, 0x3));
            mDefaultList.Add(mDTS + 2, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x47, 0x22, 0xA, 0x3));
            mDefaultList.Add(mDTS + 3, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x4A, 0xD, 0xC, 0x3));

            mDefaultList.Add(mDTS + mDTS_under95, new FintekData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 200, 400, 0, 0));
            mDefaultList.Add(mDTS + mDTS_under95 + 1, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 0x2D, 0xB4, 0xA, 0x3));
            mDefaultList.Add(mDTS + mDTS_under95 + 2, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 0x2E, 0x22, 0xA, 0x3));
            mDefaultList.Add(mDTS + mDTS_under95 + 3, new FintekData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 0x31, 0xD, 0xC, 0x3));

            //Range:
            mDefaultList.Add(mRange, new Range(0, 255));

            // Fintek fills only range slots 300 and 301.
            mDefaultList.Add(mRange + 1, new Range(0, 100));
        }

        /// <summary>
        /// Nuvoton's groups 0, PECI and AMD are built from identical argument lists, and no DTS
        /// group is created.
        /// </summary>
        protected void CreateNuvoton()
        {
            mDefaultList.Add(0, new NuvotonData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 7, 255, 255, 255, 255, 255, 255));
            mDefaultList.Add(1, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 3, 0x25, 10, 10, 77, 102, 60));
            mDefaultList.Add(2, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 5, 45, 8, 6, 64, 90, 50));
            mDefaultList.Add(3, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 7, 0x34, 6, 4, 51, 77, 40));

            mDefaultList.Add(mPECI, new NuvotonData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 7, 255, 255, 255, 255, 255, 255));
            mDefaultList.Add(mPECI + 1, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 3, 0x25, 10, 10, 77, 102, 60));
            mDefaultList.Add(mPECI + 2, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 5, 45, 8, 6, 64, 90, 50));
            mDefaultList.Add(mPECI + 3, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 7, 0x34, 6, 4, 51, 77, 40));

            mDefaultList.Add(mAMD, new NuvotonData(false, SmartFanMode.Disable, SmartFanDefault.Disable, 7, 255, 255, 255, 255, 255, 255));
            mDefaultList.Add(mAMD + 1, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 3, 0x25, 10, 10, 77, 102, 60));
            mDefaultList.Add(mAMD + 2, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Performance, 5, 45, 8, 6, 64, 90, 50));
            mDefaultList.Add(mAMD + 3, new NuvotonData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Aggressive, 7, 0x34, 6, 4, 51, 77, 40));

            // Seven range slots at keys 300 to 306, the most of the three chips.
            mDefaultList.Add(mRange, new Range(0, 7));

            mDefaultList.Add(mRange + 1, new Range(0, 255));
            mDefaultList.Add(mRange + 2, new Range(1, 255));
            mDefaultList.Add(mRange + 3, new Range(1, 255));
            mDefaultList.Add(mRange + 4, new Range(0, 255));
            mDefaultList.Add(mRange + 5, new Range(0, 255));
            mDefaultList.Add(mRange + 6, new Range(0, 255));
        }


    }
}
