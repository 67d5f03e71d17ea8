using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LevelTests
{
    static void AddLevelScene(int level, float money)
    {
        Engine.AddScene(2, () =>
        {
            Level button = new GameObject("level" + level).AddComponent<Level>();
            typeof(Level).GetField("level", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, level);
            typeof(Level).GetField("money", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(button, money);
        });
        Engine.Load(2);
    }

    [Fact]
    public void CurrentLevelStoresTheLevelAndItsRewardOnlyWhenUnlocked()
    {
        PlayerPrefs.DeleteAll();
        AddLevelScene(2, 3500);
        Assert.Equal(-1, PlayerPrefs.GetInt(Data.tag_currentLevel));
        GameObject.Find("level2").GetComponent<Level>().CurrentLevel();
        Assert.Equal(0, PlayerPrefs.GetInt(Data.tag_currentLevel));
        Assert.Equal(0, PlayerPrefs.GetFloat(Data.tag_levelMoney));

        PlayerPrefs.SetInt(Data.tag_level, 2);
        GameObject.Find("level2").GetComponent<Level>().CurrentLevel();
        Assert.Equal(2, PlayerPrefs.GetInt(Data.tag_currentLevel));
        Assert.Equal(3500, PlayerPrefs.GetFloat(Data.tag_levelMoney));
    }
}
