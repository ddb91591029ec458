/*
 * A test fixture that writes a board XML file from its public fields and points WMI_BOARD at it,
 * so ManagementClass answers from it. Kernel() builds a fresh SFKernel against that file. A test
 * may change the fields and call Kernel() again to get another board. Every file it writes or
 * expects the kernel to write is recorded, and Dispose deletes them and clears the variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using eSFKernel;
using StrTable;

// Writes a board file for the firmware stand-in and files in the program's Default folder, and
// removes them again.
class Board : IDisposable
{
    /// <summary>
    /// With Chip 1 the tests expect CreateChart to return the ITE chart; every GetTemp entry
    /// reports Temperature and every GetFan entry reports Rpm.
    /// </summary>
    public int Chip = 1, CPU = 1, TjMax = 100, Peci = 0, Rpm = 2100, Temperature = 45;
    public string Name = "IT8728", Model = "TestBoard", Date = "031511";
    /// <summary>
    /// Entry i of each array gets index i+1 and that array element as its StrID: Controls {1025,
    /// 1026} gives FanCtlID 1 with StrID 1025, which is why the tests read kernel.Info[1025].
    /// </summary>
    public int[] Fans = { 1, 2 }, Temps = { 257, 258 }, Controls = { 1025, 1026 };
    readonly string file = Path.GetTempFileName();
    readonly List<string> written = new List<string>();

    public SFKernel Kernel()
    {
        // The file must exist before the kernel is constructed, and clearing SaveDataList keeps an
        // earlier kernel's settings out of the new one.
        Write();
        Save.SaveMan.SaveDataList.Clear();
        written.Add(Path.Combine(Application.StartupPath, Name + ".xml"));
        return new SFKernel();
    }

    public void Write()
    {
        File.WriteAllText(file, string.Format(
            "<Board><AcpiSIO GetSIOManuf='{0}' GetSIOName='{1}' /><AcpiExInfo GetCPUManuf='{2}' />" +
            "<AcpiBIOSINFO GetModelName='{3}' GetBIOSBuildDay='{4}' /><AcpiHMM GetTjMax='{5}'>{6}{7}{8}</AcpiHMM></Board>",
            Chip, Name, CPU, Model, Date, TjMax,
            Items("GetFan", "FanID", Fans, string.Format(" Data='{0}'", Rpm)),
            Items("GetTemp", "TmpID", Temps, string.Format(" Data='{0}' PECI='{1}'", Temperature, Peci)),
            Items("GetStrIdOfFanCtl", "FanCtlID", Controls, "")));
        Environment.SetEnvironmentVariable("WMI_BOARD", file);
    }

    static string Items(string method, string index, int[] ids, string readings)
    {
        // For example Items("GetFan", "FanID", {1, 2}, " Data='2100'") gives two GetFan elements
        // with FanID 1 and 2, StrID 1 and 2, and the same Data.
        return string.Concat(ids.Select((id, i) => string.Format("<{0} {1}='{2}' StrID='{3}'{4} />", method, index, i + 1, id, readings)));
    }

    // Saves settings where the program looks for its overrides: Default\<name>.xml.
    public void Override(string name, params KeyValuePair<int, object>[] items)
    {
        var save = new SaveControl();
        foreach (var item in items)
            save.Add(item.Key, item.Value);
        string path = Path.Combine(Application.StartupPath, "Default", name + ".xml");
        // Creates the Default folder on first use; the file is then removed by Dispose.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        save.Save(path);
        written.Add(path);
    }

    // What the firmware stand-in was sent while the action ran.
    public static string Sent(Action action)
    {
        TextWriter console = Console.Out;
        var sent = new StringWriter();
        Console.SetOut(sent);
        // The console is restored even if the action throws; Trim drops the trailing newline of
        // the last write.
        try { action(); }
        finally { Console.SetOut(console); }
        return sent.ToString().Trim();
    }

    public static KeyValuePair<int, object> Item(int key, object value)
    {
        return new KeyValuePair<int, object>(key, value);
    }

    public void Dispose()
    {
        Environment.SetEnvironmentVariable("WMI_BOARD", null);
        File.Delete(file);
        // Deletes only the files this board recorded, after the board file itself.
        written.ForEach(File.Delete);
    }
}
