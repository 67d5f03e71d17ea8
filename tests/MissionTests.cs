/*
 * Covers the level select, the loading screen and the missions it leads to, mostly through the
 * Mission helper, which stores the highest unlocked level, picks a level, presses Race and runs
 * 1.6 seconds so loading hands over to the mission scene. Tests then call UIManager buttons or
 * fire collisions and triggers through Engine, and read the outcome from dialogs, timer text and
 * PlayerPrefs. A second Mission call in one test reloads the scene but keeps PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest
{
    [Fact]
    public void LockedLevelsStoreNothingAndRaceWaitsForAnUnlockedChoice()
    {
        // A fresh start writes level 1 as unlocked; Race with no choice, and a pick of locked
        // level 3, both leave the player on scene 2 with no current level stored.
        Load(2);
        Assert.Equal(1, PlayerPrefs.GetInt(Data.tag_level));
        Tap(Canvas.clickRace);
        Find("level3").GetComponent<Level>().CurrentLevel();
        Frames(0.1f);
        Assert.Equal(0, PlayerPrefs.GetInt(Data.tag_currentLevel));
        Assert.Equal(Data.MissionInfor[0], TextOf("mission"));
        Tap(Canvas.clickRace);
        Assert.Equal(2, Application.loadedLevel);

        // Unlocking is checked without a reload: after one frame the padlocks follow the new
        // value, and choosing level 3 stores it with its 4000 reward.
        PlayerPrefs.SetInt(Data.tag_level, 3);
        Find("level3").GetComponent<Level>().CurrentLevel();
        Frames(0.1f);
        Assert.False(Find("level3").transform.FindChild("padlock").gameObject.activeSelf);
        Assert.True(Find("level4").transform.FindChild("padlock").gameObject.activeSelf);
        Assert.Equal(3, PlayerPrefs.GetInt(Data.tag_currentLevel));
        Assert.Equal(4000, PlayerPrefs.GetFloat(Data.tag_levelMoney));
        Assert.Equal(Data.MissionInfor[3], TextOf("mission"));
        Tap(Canvas.clickRace);
        Assert.Equal(3, Application.loadedLevel);
        Frames(1.6f);
    }
}

public class LoadingTests : GameTest
{
    /// <summary>
    /// Levels 4 and 5 load the scene of the same number while level 8 loads scene 6; the switch
    /// must happen between 1.4 and 1.6 seconds.
    /// </summary>
    [Theory]
    [InlineData(4, 4)]
    [InlineData(5, 5)]
    [InlineData(8, 6)]
    public void AfterASecondAndAHalfTheLevelsMissionSceneLoads(int level, int scene)
    {
        PlayerPrefs.SetInt(Data.tag_currentLevel, level);
        Load(3);
        Frames(1.4f);
        Assert.Equal(3, Application.loadedLevel);
        Frames(0.2f);
        Assert.Equal(scene, Application.loadedLevel);
        Assert.False(Shown("loading"));
    }
}

public class MissionTests : GameTest
{
    [Fact]
    public void StartShowsTheSelectedTruckTheLevelsCargoAndTheBriefingBeforeTheTimer()
    {
        PlayerPrefs.SetInt(Data.tag_selectedCar, 2);
        Mission(3);
        Assert.Equal(new[] { false, false, true, false }, System.Array.ConvertAll(new[] { 0, 1, 2, 3 }, i => Shown("truck" + i)));
        Assert.True(Shown("cargo3") && !Shown("cargo2") && !Shown("cargo4"));
        Assert.Equal(Find("end3").transform.position, Find("checkpoint").transform.position);
        Assert.Equal(Data.MissionInfor[3], TextOf("txtNotifyIngame"));
        // The timer stays blank until the briefing is dismissed, and one second later it reads 59.
        Frames(1);
        Assert.Equal("", TextOf("M_Time"));
        Tap(Canvas.TapToContinue);
        Assert.False(Shown("dialogInforGame"));
        Frames(1);
        Assert.Equal("59", TextOf("M_Time"));
    }

    [Fact]
    public void TimeOutOpensTheFailedDialogWithTheBriefing()
    {
        Mission(4);
        Canvas.TapToContinue();
        // The failed dialog must appear between 58.5 and 59.5 seconds after the briefing closes.
        Frames(58.5f);
        Assert.False(Shown("dialogFailed"));
        Frames(1);
        Assert.True(Shown("dialogFailed"));
        Assert.Equal(Data.MissionInfor[4], TextOf("txtNotify"));
        Assert.False(UIManager.M_Start);
    }

    [Theory]
    [InlineData(1, 6)]
    [InlineData(4, 7)]
    [InlineData(5, 6)]
    [InlineData(6, 8)]
    [InlineData(7, 2)]
    [InlineData(10, 2)]
    public void LosingTheLevelsCountOfCargoFailsIt(int level, int lost)
    {
        // Drops pieces 1 to lost-1, then piece 1 again, which must not count twice; the last Drop
        // repeats those and adds piece lost. For level 1, five distinct pieces pass and the sixth
        // fails.
        Mission(level);
        Drop(level, lost - 1);
        Drop(level, 1);
        Assert.False(Shown("dialogFailed"));
        Drop(level, lost);
        Assert.True(Shown("dialogFailed"));
    }

    [Fact]
    public void LevelEightFailsOnOnePiecesHitsAndLevelTenOnTwentyWithFire()
    {
        Mission(8);
        // Checked before each hit, so failure comes exactly on the eighth hit of the one piece.
        for (int hit = 1; hit <= 8; hit++)
        {
            Assert.False(Shown("dialogFailed"));
            Engine.Collide(Find("cargo8_1"), Find("wall"));
        }
        Assert.True(Shown("dialogFailed"));

        // Fire and failure must both appear on the twentieth hit, not before.
        Mission(10);
        for (int hit = 1; hit <= 20; hit++)
        {
            Assert.False(Shown("fire") || Shown("dialogFailed"));
            Engine.Collide(Find("cargo10_1"), Find("truck0"));
        }
        Assert.True(Shown("fire") && Shown("dialogFailed"));
    }

    [Fact]
    public void DeliveryPaysTheRewardLessLossesAndUnlocksTheNextLevelOnce()
    {
        Mission(1);
        Drop(1, 2);
        Engine.Trigger(Find("truck0"), Find("checkpoint"));
        Assert.True(Shown("dialogCompleted"));
        // Two lost pieces deduct 1000, 500 each, and 3000 less 1000 leaves 2000, which also
        // becomes the balance from zero.
        Assert.Equal(new[] { "2", "1000", "3000", "2000" }, new[] { TextOf("txtLostCargo"), TextOf("txtDeduct"), TextOf("txtTotal"), TextOf("txtReceiv") });
        Assert.Equal(2, PlayerPrefs.GetInt(Data.tag_level));
        Assert.Equal(2000, PlayerPrefs.GetFloat(Data.tag_money));

        // Replaying with level 2 already unlocked pays 0 and leaves the level and balance
        // unchanged.
        Mission(1, highest: 2);
        Engine.Trigger(Find("truck0"), Find("checkpoint"));
        Assert.Equal("0", TextOf("txtReceiv"));
        Assert.Equal(2, PlayerPrefs.GetInt(Data.tag_level));
        Assert.Equal(2000, PlayerPrefs.GetFloat(Data.tag_money));
    }

    [Fact]
    public void LevelNineFailsOnTheSixthCrash()
    {
        Mission(9);
        // Five wall crashes with terrain contacts in between must not fail; the sixth wall crash
        // does.
        for (int crash = 1; crash <= 5; crash++)
        {
            Engine.Collide(Find("truck0"), Find("wall"));
            Engine.Collide(Find("truck0"), Find("terrain"));
        }
        Assert.False(Shown("dialogFailed"));
        Engine.Collide(Find("truck0"), Find("wall"));
        Assert.True(Shown("dialogFailed"));
    }

    [Fact]
    public void ThrottleBrakeGearAndPauseDriveTheTruckAndTheTimer()
    {
        Mission(1);
        Tap(Canvas.TapToContinue);
        Transform truck = Find("truck0").transform;
        Canvas.Throttle();
        Frames(1);
        float moved = truck.position.z;
        Assert.True(moved > 0);
        Canvas.UnThrottle();
        Canvas.Brake();
        // The position is sampled after a second of braking and must not change over the next
        // second.
        Frames(1);
        float stopped = truck.position.z;
        Frames(1);
        Assert.Equal(stopped, truck.position.z);

        // After switching to reverse the same throttle must carry the truck below the stopped z.
        Find("gear").GetComponent<Gear>().ChangeGear();
        Assert.Equal("reverse", Find("gear").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Canvas.UnBrake();
        Canvas.Throttle();
        Frames(1);
        Assert.True(truck.position.z < stopped);

        Canvas.btnPause();
        string time = TextOf("M_Time");
        Frames(2);
        Assert.Equal(time, TextOf("M_Time"));
        // The second press resumes, so the timer text must change over the next two seconds.
        Canvas.btnPause();
        Frames(2);
        Assert.NotEqual(time, TextOf("M_Time"));
    }

    [Fact]
    public void TryAgainReloadsTheMissionAndExitAndOkGoToLevelSelect()
    {
        Mission(2);
        Tap(Canvas.TapToContinue);
        // Level 2 reloads into scene 4 with its briefing and cargo shown again.
        Tap(Canvas.btnTryAgain);
        Assert.Equal(4, Application.loadedLevel);
        Assert.True(Shown("dialogInforGame") && Shown("cargo2"));
        Tap(Canvas.btnExit);
        Assert.Equal(2, Application.loadedLevel);

        Mission(2);
        // OK is pressed without a delivery and still returns to level select.
        Tap(Canvas.btnOKdialogCompleted);
        Assert.Equal(2, Application.loadedLevel);
    }
}
