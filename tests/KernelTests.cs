/*
 * Checks the eSFKernel library against a Board fixture that is made and disposed in each test. A
 * test changes settings on the board (chip, CPU, fans, temperatures, PECI mode, date, XML
 * overrides) and then calls board.Kernel() again, so each new SFKernel sees the changes while
 * kernels already built keep theirs. The tests cover firmware calls through WMIControl, how the
 * kernel keys its Info entries and pairs controls with fans and temperatures, preset tables, XML
 * overrides and saving, sensor readings, and the parameters that Set sends for each chip.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using eSFKernel;
using FixChart;
using StrTable;
using Xunit;

public class KernelTests
{
    /// <summary>
    /// The cast throws if the entry is not a fan control, so pass only control ids such as 1025 or
    /// 1026.
    /// </summary>
    static InfoSmartFan Control(SFKernel kernel, int id) { return (InfoSmartFan)kernel.Info[id]; }

    [Fact]
    public void FirmwareMethodsAreCalledThroughTheStandIn()
    {
        using (var board = new Board())
        {
            board.Write();
            var fan = new WMIControl("AcpiHMM", "GetFan");
            Assert.True(fan.IsValid);
            // Parameters are set by name through the indexer, and results are read back through
            // the same indexer after InvokeMethod.
            fan["FanID"] = 2;
            fan.InvokeMethod();
            // StrID comes back as an unsigned value, so the expected value must be 2u and not 2.
            Assert.Equal(2u, fan["StrID"]);
            Assert.Equal(2100u, fan["Data"]);
            // A call that fails leaves no result of the last call behind.
            fan["FanID"] = null;
            fan.InvokeMethod();
            // After the failed call, Data reads as the int 0, not the 2100 from the call before.
            Assert.Equal(0, fan["Data"]);
            fan["FanID"] = 7;
            fan.InvokeMethod();
            // A fan id the firmware does not know still answers, with StrID 0u.
            Assert.Equal(0u, fan["StrID"]);
            // A method that was never invoked also reads 0.
            Assert.Equal(0, new WMIControl("AcpiHMM", "GetTemp")["Data"]);

            var name = new WMIControl("AcpiSIO", "GetSIOName");
            // A parameter the method does not take is accepted and does not stop the call.
            name["NoSuchParameter"] = 1;
            name.InvokeMethod();
            Assert.Equal("IT8728", name["Data"]);
            // An unknown firmware class makes the control invalid before any call.
            Assert.False(new WMIControl("AcpiNone", "GetFan").IsValid);
        }
    }

    [Fact]
    public void KernelFindsTheChipAndOneInfoPerSensorAndControl()
    {
        using (var board = new Board())
        {
            SFKernel kernel = board.Kernel();
            Assert.Equal(SmartFanChip.ITE, kernel.Chip);
            Assert.Equal(CPUManufacturer.INTEL, kernel.CPU);
            Assert.Equal("IT8728", kernel.ChipString);
            // Entries come in key order: fans, then temperatures, then controls, and the control
            // type follows the chip.
            Assert.Equal(new[] { "InfoFan", "InfoFan", "InfoTemp", "InfoTemp", "InfoITE", "InfoITE" },
                kernel.Info.Values.Select(i => i.GetType().Name));
            Assert.Equal(new[] { 1, 2, 257, 258, 1025, 1026 }, kernel.Info.Keys);
            // Control 1026 uses fan 2, that is its id minus 1024, and it holds the same object
            // that Info holds under that key.
            Assert.Same(kernel.Info[2], Control(kernel, 1026).FanMonitor);
            Assert.True(kernel.IsValid());

            // Board.Chip takes the enum as an int, and only a kernel built after the change uses
            // the new control type.
            board.Chip = (int)SmartFanChip.Fintek;
            Assert.Equal("InfoFintek", board.Kernel().Info[1025].GetType().Name);
            board.Chip = (int)SmartFanChip.Nuvoton;
            Assert.Equal("InfoNuvoton", board.Kernel().Info[1026].GetType().Name);
        }
    }

    [Fact]
    public void ControlsWithoutTheirFanAreSkipped()
    {
        using (var board = new Board())
        {
            // With only fan 1 present, control 1025 (1025 − 1024 = 1) is kept and control 1026
            // gets no entry.
            board.Fans = new[] { 1 };
            SFKernel kernel = board.Kernel();
            Assert.True(kernel.Info.ContainsKey(1025));
            Assert.False(kernel.Info.ContainsKey(1026));

            board.Fans = new[] { 3 };
            // With fan 3 alone, neither control finds its fan and the kernel reports itself
            // invalid.
            Assert.False(board.Kernel().IsValid());
        }
    }

    [Fact]
    public void ControlsAreJoinedToTheirTemperature()
    {
        using (var board = new Board())
        {
            Assert.Equal(257, Control(board.Kernel(), 1026).TempMonitor.StrID);
            // The temperature map depends on this date, so the same model pairs control 1026 with
            // 258 instead of 257.
            board.Date = "093010";
            Assert.Equal(258, Control(board.Kernel(), 1026).TempMonitor.StrID);
            // Control 1025 takes the second available temperature, 262, once the board lists 258
            // and 262.
            board.Temps = new[] { 258, 262 };
            Assert.Equal(262, Control(board.Kernel(), 1025).TempMonitor.StrID);

            // An override under the model name plus "_TempIn" wins over both the date table and
            // the available sensors.
            board.Override(board.Model + "_TempIn", Board.Item(1025, 258));
            Assert.Equal(258, Control(board.Kernel(), 1025).TempMonitor.StrID);
            Assert.Equal(258, new DefaultSFTempMap(board.Model, DateTime.Now).Get(1025));
            // A control id that has no entry falls back to temperature 257, while the reference
            // map returns 0 for it.
            Assert.Equal(257, new DefaultSFTempMap(board.Model, DateTime.Now).Get(1040));
            Assert.Equal(0, new DefaultSFCtrlRef(board.Model).Get(1040));
        }
    }

    [Fact]
    public void PresetsFollowTheCPUAndPECIMode()
    {
        using (var board = new Board())
        {
            // Get takes a preset type and an index, and the three indexes carry different
            // temperatures.
            Default presets = board.Kernel().DefaultSet;
            Assert.Equal(0x3C, ((ITEData)presets.Get(SmartFanDefault.Performance, 0)).Temp);
            Assert.Equal(0x1D, ((ITEData)presets.Get(SmartFanDefault.Performance, 1)).Temp);
            Assert.Equal(0x47, ((ITEData)presets.Get(SmartFanDefault.Performance, 2)).Temp);
            Assert.Equal(SmartFanMode.Disable, ((ITEData)presets.Get(SmartFanDefault.Disable, 1)).Mode);

            board.TjMax = 95;
            // Only index 2 changes with TjMax, so indexes 0 and 1 do not depend on it.
            Assert.Equal(0x2E, ((ITEData)board.Kernel().DefaultSet.Get(SmartFanDefault.Performance, 2)).Temp);

            board.CPU = (int)CPUManufacturer.AMD;
            // Switching to AMD changes index 1.
            Assert.Equal(0x33, ((ITEData)board.Kernel().DefaultSet.Get(SmartFanDefault.Performance, 1)).Temp);

            board.CPU = (int)CPUManufacturer.INTEL;
            board.Chip = (int)SmartFanChip.Fintek;
            Default fintek = board.Kernel().DefaultSet;
            Assert.Equal(0x50, ((FintekData)fintek.Get(SmartFanDefault.Performance, 2)).HTemp);
            // Ranges are compared with == rather than Assert.Equal; the ITE range at index 3 comes
            // from presets, a kernel built before the chip changed.
            Assert.True(fintek.GetRange(0) == new Range(0, 255));
            Assert.True(fintek.GetRange(5) == new Range(0, 100));
            Assert.True(presets.GetRange(3) == new Range(1, 15));
        }
    }

    [Fact]
    public void PresetsAreOverriddenFromXmlAndSaved()
    {
        using (var board = new Board())
        {
            board.Name = "IT8728Test";
            var custom = new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Conservative, 50, 70, 4, 2);
            // Key 1 replaces the Conservative preset at index 0, and key 301 replaces range 1.
            board.Override(board.Name, Board.Item(1, custom), Board.Item(301, new Range(0, 90)));
            SFKernel kernel = board.Kernel();
            Assert.True((ITEData)kernel.DefaultSet.Get(SmartFanDefault.Conservative, 0) == custom);
            Assert.True(kernel.DefaultSet.GetRange(1) == new Range(0, 90));
            // Control 1025 starts with that overridden preset as its data.
            Assert.True((ITEData)Control(kernel, 1025).Data == custom);

            // The kernel writes <Name>.xml next to the application, with an item element per key
            // whose value holds one child element.
            var saved = XDocument.Load(Path.Combine(Application.StartupPath, board.Name + ".xml")).Root.Elements("item")
                .ToDictionary(i => (int)i.Element("key"), i => i.Element("value").Elements().Single());
            Assert.Equal(50, (int)saved[1].Element("Temp"));
            Assert.Equal(90, (int)saved[301].Element("Max"));
            // Keys that were not overridden are saved too, with their built-in values, for 24
            // items in all.
            Assert.Equal(0x3C, (int)saved[2].Element("Temp"));
            Assert.Equal(24, saved.Count);
        }
    }

    [Fact]
    public void ReadingsComeFromTheFirmware()
    {
        using (var board = new Board())
        {
            SFKernel kernel = board.Kernel();
            var fan = (InfoFan)kernel.Info[1];
            // MaxSpeed stays 0 until the first reading; the ToString call below performs it and
            // raises MaxSpeed to 2100.
            Assert.Equal(0, fan.MaxSpeed);
            Assert.Equal("2100 RPM", fan.ToString());
            Assert.Equal(2100, fan.MaxSpeed);
            Assert.Equal("45 ℃", kernel.Info[257].ToString());
            Assert.Equal(100, new InfoTjMax().TJMAX);

            board.Peci = 1;
            board.Temperature = 246;
            // In PECI mode 1 the raw 246 is read as a signed byte: 246 − 256 = −10, shown with the
            // PECI suffix.
            Assert.Equal("-10 PECI", board.Kernel().Info[258].ToString());
            board.Peci = 2;
            board.Temperature = 70;
            var temp = (InfoTemp)board.Kernel().Info[257];
            Assert.Equal("70 DTS", temp.ToString());
            // Mode 2 labels the reading DTS and is also exposed through the PECI property.
            Assert.Equal(2, temp.PECI);
        }
    }

    [Fact]
    public void SetSendsTheSettingOfEachChip()
    {
        using (var board = new Board())
        {
            InfoSmartFan ite = Control(board.Kernel(), 1026);
            ite.Data = new ITEData(false, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 50, 60, 2, 3) { Slope = 2.375f };
            // Nothing is sent while the data's Use flag is false; Use(true) turns it on.
            Assert.Equal("", Board.Sent(ite.Set));
            ite.Use(true);
            // The two temperatures go out in reverse order: param1 gets 60 and param2 gets 50.
            Assert.Equal("AcpiHMM.EnableSmartFan FanCtlID=2 param1=60 param2=50 param3=3 param4=2 param5=3", Board.Sent(ite.Set));

            board.Peci = 1;
            ite = Control(board.Kernel(), 1025);
            ite.Data = new ITEData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 30, 60, 5, 3);
            // In PECI mode 1 the lower temperature 30 is sent as 256 − 30 = 226, while 60 is sent
            // as it is.
            Assert.Equal("AcpiHMM.EnableSmartFan FanCtlID=1 param1=60 param2=226 param3=3 param4=5 param5=0", Board.Sent(ite.Set));
            ite.UIGet(new FixChartITE());
            ite.Use(true);
            // After taking its settings from a new FixChartITE, the control sends DisableSmartFan
            // instead.
            Assert.Equal("AcpiHMM.DisableSmartFan FanCtlID=1", Board.Sent(ite.Set));

            board.Chip = (int)SmartFanChip.Fintek;
            InfoSmartFan fintek = Control(board.Kernel(), 1025);
            fintek.Data = new FintekData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 20, 40, 200, 58);
            // Fintek in PECI mode 1 sends both temperatures as 256 minus the value: 236 for 20 and
            // 216 for 40.
            Assert.Equal("AcpiHMM.EnableSmartFan FanCtlID=1 param1=236 param2=216 param3=200 param4=58 param5=0", Board.Sent(fintek.Set));
            board.Peci = 0;
            fintek = Control(board.Kernel(), 1025);
            fintek.Data = new FintekData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 63, 43, 200, 58);
            // With PECI off, the same fields go out unchanged.
            Assert.Equal("AcpiHMM.EnableSmartFan FanCtlID=1 param1=63 param2=43 param3=200 param4=58 param5=0", Board.Sent(fintek.Set));

            board.Chip = (int)SmartFanChip.Nuvoton;
            InfoSmartFan nuvoton = Control(board.Kernel(), 1025);
            nuvoton.Use(true);
            // No data is assigned here, so Use(true) sends the values the Nuvoton control already
            // holds.
            Assert.Equal("AcpiHMM.EnableSmartFan FanCtlID=1 param1=102 param2=37 param3=3 param4=77 param5=0", Board.Sent(nuvoton.Set));
        }
    }

    [Fact]
    public void ReferencedITEControlsShareTheirSettings()
    {
        using (var board = new Board())
        {
            // The "_Ref" override makes control 1026 follow 1025, and the kernel then builds 1026
            // as an InfoITERef.
            board.Override(board.Model + "_Ref", Board.Item(1026, 1025));
            SFKernel kernel = board.Kernel();
            Assert.Equal(1025, kernel.Reference.Get(1026));
            InfoSmartFan main = Control(kernel, 1025), follower = Control(kernel, 1026);
            Assert.IsType<InfoITERef>(follower);

            var custom = new ITEData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 50, 70, 4, 2);
            follower.Data = custom;
            // Data written on the follower shows up on the main control, and the next lines show
            // the other direction too.
            Assert.True((ITEData)main.Data == custom);
            main.Data = kernel.DefaultSet.Get(SmartFanDefault.Aggressive, 0) as SmartFanData;
            Assert.Equal(SmartFanDefault.Aggressive, follower.Data.Type);

            // A Disable preset set on the follower stays on the follower; the main control keeps
            // Aggressive.
            follower.Data = kernel.DefaultSet.Get(SmartFanDefault.Disable, 0) as SmartFanData;
            Assert.Equal(SmartFanDefault.Disable, follower.Data.Type);
            Assert.Equal(SmartFanDefault.Aggressive, main.Data.Type);
        }
    }
}
