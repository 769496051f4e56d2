using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and GlobalSettingInfo are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    [Fact]
    public void SavedLevelSurvivesARestart()
    {
        GlobalSettingInfo.Level = 4;
        Assert.Contains("SubmarineDefender=4", File.ReadAllText(PlayerPrefs.file));

        // What a new run finds in the file is what it reads.
        File.WriteAllText(PlayerPrefs.file, "SubmarineDefender=2");
        Assert.Equal(2, GlobalSettingInfo.Level);
    }
}
