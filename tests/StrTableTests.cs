/*
 * Checks StringTable lookups of names, groups and the fan that belongs to each smart-fan id, and
 * checks that SaveControl writes keyed values to an XML file and reads them back. Before loading,
 * each key must be registered with a value of the type that will be read.
 */
using System.IO;
using StrTable;
using FixChart;
using Xunit;

public class StrTableTests
{
    [Fact]
    public void StringIdsHaveNamesAndGroups()
    {
        Assert.Equal("CPU Fan Speed", StringTable.GetString(StringTable.StrID.CPUFanSpeed));
        // The int overload returns the same names as the StrID overload.
        Assert.Equal("System Smart Fan", StringTable.GetString(1026));
        Assert.Equal(StringTable.Group.HmFan, StringTable.Id2Group(StringTable.StrID.CPUFanSpeed));
        Assert.Equal(StringTable.Group.HmTemperature, StringTable.Id2Group(StringTable.StrID.SoCTemperature));
        Assert.Equal(StringTable.Group.SmartFan, StringTable.Id2Group(StringTable.StrID.SystemFan4SmartFanControl));
        Assert.Equal(StringTable.StrID.CPUFan1SmartFanControlSpeed, StringTable.SmartFanFanID(StringTable.StrID.CPUFan1SmartFanControl));
        // Groups can be OR'ed together, and an id matches if it falls in either group.
        Assert.True(StringTable.IsThisGroup(258, StringTable.Group.HmFan | StringTable.Group.HmTemperature));
    }

    [Fact]
    public void IdsOutsideTheKnownBlocksHaveNoNameOrGroup()
    {
        Assert.Equal("Unknow WTF StrID", StringTable.GetString(StringTable.StrID.SIOTemp));
        Assert.Equal(StringTable.Group.NoGroup, StringTable.Id2Group(512));
        Assert.Equal(StringTable.Group.NoGroup, StringTable.Id2Group(-1));
        // An id with no group does not match even NoGroup.
        Assert.False(StringTable.IsThisGroup(512, StringTable.Group.NoGroup));
        Assert.Equal(0, StringTable.SmartFanFanID(StringTable.StrID.SmartFan));
    }

    [Fact]
    public void SettingsAreSavedToXmlAndLoadedBack()
    {
        // GetTempFileName creates an empty file, and the test deletes it at the end.
        string file = Path.GetTempFileName();
        var saved = new SaveControl();
        saved.Add(1, 42);
        saved.Add(2, new Range(3, 9));
        saved.Add(3, new ITEData(true, SmartFanMode.AutomaticMode, SmartFanDefault.Custom, 50, 60, 7, 2));
        Assert.True(saved.Save(file));

        // Each key is registered with an empty value of the type to read back before Load is
        // called.
        var loaded = new SaveControl();
        loaded.Add(1, 0);
        loaded.Add(2, new Range());
        loaded.Add(3, new ITEData());
        Assert.True(loaded.Load(file));
        Assert.Equal(42, loaded[1]);
        Assert.True((Range)loaded[2] == new Range(3, 9));
        var data = (ITEData)loaded[3];
        Assert.True(data == (ITEData)saved[3]);
        // The Use flag survives the round trip along with the other fields.
        Assert.True(data.Use);

        // A value the serializer cannot write fails the save but leaves the file free.
        saved.Add(4, new System.Collections.Generic.Dictionary<int, int>());
        Assert.False(saved.Save(file));
        // SaveDataList is the live store, so removing key 4 lets the next save to the same file
        // succeed.
        saved.SaveDataList.Remove(4);
        Assert.True(saved.Save(file));
        Assert.True(loaded.Load(file));
        File.Delete(file);
    }

    [Fact]
    public void LoadFailsOnAMissingFileOrAnUnknownKey()
    {
        string file = Path.GetTempFileName();
        var saved = new SaveControl();
        saved.Add(1, 42);
        saved.Add(7, 8);
        saved.Save(file);

        var loaded = new SaveControl();
        loaded.Add(1, 0);
        // Key 7 in the file is not registered here, so Load fails, yet key 1 still gets its 42.
        Assert.False(loaded.Load(file));
        Assert.Equal(42, loaded[1]);
        Assert.False(loaded.Load(file + ".missing"));
        Assert.False(loaded.Load(""));
        // Both Load and Save report failure on an empty path instead of throwing.
        Assert.False(loaded.Save(""));
        File.Delete(file);
    }
}
