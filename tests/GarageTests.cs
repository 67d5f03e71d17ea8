/*
 * Drives the main menu and garage scenes through the GameTest helpers, each test starting from
 * cleared PlayerPrefs. Buttons are called as UIManager methods, or through Tap when the press
 * loads a scene. Results are read back as the loaded level index, PlayerPrefs keys or UI objects
 * found by name. Garage choices reach later scenes only through PlayerPrefs, which stays uncleared
 * for the length of a test.
 */
using System;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void ButtonsLoadTheirScenesOpenTheStoreAndShowTheAdOnExit()
    {
        // Each press leaves the player in the scene it loaded, so the menu is loaded again before
        // the next button and Canvas refers to the menu's UIManager.
        Load(0);
        Tap(Canvas.clickPlayNow);
        Assert.Equal(1, Application.loadedLevel);
        Load(0);
        Tap(Canvas.clickHowToPlay);
        Assert.Equal(7, Application.loadedLevel);

        Load(0);
        string printed = Printed(() => { Canvas.clickWebsite(); Canvas.clickMoreGame(); });
        // Splitting gives one more piece than there are matches, so 2 means both buttons printed
        // the store link.
        Assert.Equal(2, printed.Split("OpenURL https://play.google.com/store/apps/developer").Length - 1);
        Assert.Contains("An ad shows now.", Printed(() => Tap(Canvas.btnExitGame)));
        Assert.Equal(1, Application.loadedLevel);
    }
}

public class GarageTests : GameTest
{
    [Fact]
    public void FirstRunStoresDefaultsAndLocksCarsOneToThree()
    {
        // Defaults are expected after one 0.1-second frame, so the keys are read only after it.
        Load(1);
        Frames(0.1f);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(Data.mSpeedList[i], PlayerPrefs.GetFloat(Data.tag_speed + i));
            Assert.Equal(Data.mHandlingList[i], PlayerPrefs.GetFloat(Data.tag_handling + i));
            Assert.Equal(Data.mBrakingList[i], PlayerPrefs.GetFloat(Data.tag_braking + i));
            Assert.Equal(1, PlayerPrefs.GetInt(Data.tag_car + i));
            // A lock value of 1 marks an owned car, the value buying writes, so only car 0 starts
            // owned.
            Assert.Equal(i == 0 ? 1 : 0, PlayerPrefs.GetInt(Data.tag_lock + i));
        }
        Assert.True(PlayerPrefs.HasKey(Data.tag_money) && PlayerPrefs.HasKey(Data.tag_selectedCar));
        Assert.False(Shown("mLock"));

        for (int i = 1; i < 4; i++)
        {
            Canvas.btnNextCar();
            Canvas.btnUpgrade();
            Frames(0.1f);
            Assert.True(Shown("mLock"));
            Assert.Equal(Data.mPriceList[i].ToString(), TextOf("txtPrice"));
            Assert.False(Shown("chooseColorGroup") || Shown("upgradeGroup"));
        }
    }

    [Fact]
    public void NextAndPreviousBringEachCarToTheViewPointAndStopAtTheEnds()
    {
        Load(1);
        // The car is held by reference because Find stops returning it once it has slid out of
        // view.
        GameObject car2 = Canvas.carArray[2];
        // The fourth press finds no car past 3 and leaves car 3 at the view point.
        Browse(Canvas.btnNextCar, new[] { 1, 2, 3, 3 }, -1);
        // The slide stops 2 seconds after the last press that moved a car, 1.4 seconds ago.
        Frames(1);
        Vector3 slidOut = car2.transform.position;
        Frames(1);
        Assert.Equal(slidOut, car2.transform.position);
        // The reload opens on the stored car 3, so Previous walks 2, 1, 0 and then stays on 0.
        PlayerPrefs.SetInt(Data.tag_selectedCar, 3);
        Load(1);
        Browse(Canvas.btnPreviousCar, new[] { 2, 1, 0, 0 }, 1);
    }

    /// <summary>
    /// slidOut is the offset to the car just moved away, -1 for Next and 1 for Previous; 0.7
    /// seconds is seven frames of 0.1.
    /// </summary>
    static void Browse(Action button, int[] cars, int slidOut)
    {
        foreach (int car in cars)
        {
            button();
            Frames(0.7f);
            Assert.Equal(Find("viewPoint").transform.position, Find("car" + car).transform.position);
            Assert.False(Shown("car" + (car + slidOut)));
            // The speed bar shows the car's limit rather than its current speed.
            Assert.Equal(Data.mSpeedListLimit[car] / Data.mMaxValue[0], Fill("proSpeedCentral"));
            Assert.Equal(Data.mBrakingList[car] / Data.mMaxValue[2], Fill("proBraking"));
            Assert.Equal(Data.mHandlingList[car].ToString(), TextOf("txtHandling"));
        }
        Assert.Equal(cars[3], UIManager.currentCar);
    }

    [Fact]
    public void BuyingPaysThePriceOnlyWithEnoughMoney()
    {
        PlayerPrefs.SetFloat(Data.tag_money, 60000);
        Load(1);
        Canvas.btnNextCar();
        Canvas.btnBuy();
        Assert.True(Shown("dialog"));
        Canvas.btnYes();
        Assert.False(Shown("dialog") || Shown("dialog_2"));
        Assert.Equal(1, PlayerPrefs.GetInt(Data.tag_lock + 1));
        Assert.Equal(10000, PlayerPrefs.GetFloat(Data.tag_money));

        // With 60000 less the first price leaving 10000, car 2 is unaffordable, so dialog_2 opens
        // and both lock and money stay as they were.
        Canvas.btnNextCar();
        Canvas.btnBuy();
        Canvas.btnYes();
        Assert.True(Shown("dialog_2"));
        Assert.Equal(0, PlayerPrefs.GetInt(Data.tag_lock + 2));
        Assert.Equal(10000, PlayerPrefs.GetFloat(Data.tag_money));
    }

    [Fact]
    public void PaintIsStoredShownAndTakenByTheMissionTruck()
    {
        Load(1);
        Canvas.btnChooseColor();
        Canvas.RedClick();
        Assert.Equal(2, PlayerPrefs.GetInt(Data.tag_car + 0));
        Assert.Equal(Color.red, Canvas.carForm[0].GetComponent<Renderer>().materials[0].color);
        Canvas.GreenClick();
        Assert.Equal(Color.green, Canvas.carForm[0].GetComponent<Renderer>().materials[0].color);

        // PlayerPrefs is not cleared between the garage and the mission, so the truck is expected
        // in the last colour chosen, green.
        Mission(1);
        Assert.Equal(Color.green, Find("truck0").transform.FindChild("body").GetComponent<Renderer>().materials[0].color);
    }

    [Fact]
    public void UpgradesAddAQuarterOfTheGapForFiveHundredUpToTheCap()
    {
        PlayerPrefs.SetFloat(Data.tag_money, 10000);
        Load(1);
        Canvas.btnPlusSpeed();
        Assert.Equal(150, PlayerPrefs.GetFloat(Data.tag_speed + 0));
        Assert.Equal("150", TextOf("txtSpeed"));
        Assert.Equal(0.15f, Fill("proSpeed"));
        for (int i = 0; i < 4; i++)
        {
            Canvas.btnPlusSpeed();
        }
        // 10000 falling to 8000 is four charges of 500, so one of the five presses charged
        // nothing.
        Assert.Equal(Data.mSpeedListLimit[0], PlayerPrefs.GetFloat(Data.tag_speed + 0));
        Assert.Equal(8000, PlayerPrefs.GetFloat(Data.tag_money));

        // 499 is one short of the 500 price, so both upgrades are refused and money is untouched.
        PlayerPrefs.SetFloat(Data.tag_money, 499);
        Canvas.btnPlusHandling();
        Canvas.btnPlusBraking();
        Assert.Equal("10", TextOf("txtHandling"));
        Assert.Equal(10, PlayerPrefs.GetFloat(Data.tag_braking + 0));
        Assert.Equal(499, PlayerPrefs.GetFloat(Data.tag_money));
    }

    [Fact]
    public void ReturningShowsTheSelectedCarWithItsSavedStats()
    {
        // 500 pays for exactly one braking upgrade, which must survive the reload.
        PlayerPrefs.SetFloat(Data.tag_money, 500);
        PlayerPrefs.SetInt(Data.tag_lock + 2, 1);
        PlayerPrefs.SetInt(Data.tag_selectedCar, 2);
        Load(1);
        Canvas.btnPlusBraking();
        Load(1);
        Assert.Equal(Find("viewPoint").transform.position, Find("car2").transform.position);
        Assert.Equal("300", TextOf("txtSpeed"));
        Assert.Equal("45", TextOf("txtBraking"));
        Assert.Equal(0.6f, Fill("proSpeedCentral"));
        Assert.Equal(1, PlayerPrefs.GetInt(Data.tag_lock + 2));
    }

    [Fact]
    public void PlayRefusesALockedCarAndTakesAnUnlockedOne()
    {
        Load(1);
        Canvas.btnNextCar();
        Tap(Canvas.btnPlay);
        Assert.Equal(1, Application.loadedLevel);

        // The lock is set with the garage still loaded, so Play reads it at the moment of the
        // press.
        PlayerPrefs.SetInt(Data.tag_lock + 1, 1);
        Tap(Canvas.btnPlay);
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1, PlayerPrefs.GetInt(Data.tag_selectedCar));
    }
}
