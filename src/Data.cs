/*
 * Holds the game's shared constant tables and PlayerPrefs key names as static members, read by
 * GameManager, Level, LoadingProcess and UIManager. Per-car lists are indexed by car number, the
 * time list by level minus one, and the mission text by level number. Upgrade steps come from a
 * base list, its limit list and plus, and mMaxValue scales stat bars to a 0–1 fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class Data{

    /// <summary>
    /// Purchase price per car index; btnYes compares saved money against this and deducts it when a
    /// car is unlocked.
    /// </summary>
    public static List<float> mPriceList = new List<float> { 0, 50000f, 80000f, 150000f, 20000f };

    /// <summary>
    /// Base stats per car, written into PlayerPrefs by CreateDataBase only when a car's key is
    /// missing; the matching Limit list caps upgrades.
    /// </summary>
    public static List<float> mSpeedList = new List<float> { 100, 200, 300, 400, 500 };
    public static List<float> mHandlingList = new List<float> { 10, 30, 50, 60, 70};
    public static List<float> mBrakingList = new List<float> { 10, 20, 40,60 ,80 };
    /// <summary>
    /// Upgrade ceilings per car. Each purchase adds (limit - base) * plus, so car 0 speed goes 100,
    /// 150, 200, 250, 300 and then no further purchase passes the check.
    /// </summary>
    public static List<float> mSpeedListLimit = new List<float> { 300, 400, 600, 800, 1000 };
    public static List<float> mHandlingListLimit = new List<float> { 30, 50,70 ,80 , 90 };
    public static List<float> mBrakingListLimit = new List<float> { 30, 40, 60, 80, 100 };

    /// <summary>
    /// Seconds allowed per level; GameManager reads entry level - 1, so level 1 gets 120 seconds.
    /// </summary>
    public static List<int> mTimeList = new List<int> { 120, 80, 60, 60,180,300,240,240,240,300 };
    /// <summary>
    /// Denominators for the speed, handling and braking bars in that order; a speed of 300 fills
    /// 300 / 1000 = 0.3 of its bar.
    /// </summary>
    public static List<float> mMaxValue = new List<float> { 1000,90,100 };
   
    /// <summary>
    /// Fraction of the base-to-limit gap added by one upgrade purchase.
    /// </summary>
    public static float plus = 0.25f;

    /// <summary>
    /// Key for the level being played; Level writes it, and LoadingProcess, GameManager and
    /// UIManager read it to pick scene, cargo, timer and briefing.
    /// </summary>
    public static string tag_currentLevel = "currentlevel";

    /// <summary>
    /// Key for the highest unlocked level; Level creates it as 1 and ShowDialogCompleted raises it
    /// by one.
    /// </summary>
    public static string tag_level = "level";
    public static string tag_levelMoney = "levelMoney";

    /// <summary>
    /// Per-car keys get the car index appended, giving keys such as Speed0 or Lock2.
    /// </summary>
    public static string tag_handling = "Handling";
    public static string tag_speed = "Speed";
    public static string tag_braking = "Braking";
    public static string tag_money = "Money";
    public static string tag_car = "Car";
    public static string tag_lock = "Lock";
    public static string tag_selectedCar = "Selectedcar";

    /// <summary>
    /// Briefing text indexed by level number; entry 0 is shown when currentlevel is 0, which
    /// Level.CurrentLevel stores for a locked level.
    /// </summary>
    public static string[] MissionInfor = { "Locked level!","Drive Cargo Truck & Deliver barrels to destination within 120 seconds. Drive carefully & make sure things delivered without damage.", "Drive Cargo Truck & Deliver barrels to destination within 80 seconds. Drive carefully & make sure things delivered without damage",
    "Drive Cargo Truck &  Deliver barrels to destination within 60 seconds. Drive carefully & make sure things delivered without damage",
    "Drive Cargo Truck &  Deliver barrels to destination within 60 seconds. Drive carefully & make sure things don’t crash.",
                                            "Truck is loaded with box which is having eggs inside. User have to drive truck very slow as if box got hit again and again to the boundary wall of loaded area eggs will get crushed. If during 3 min ride box get hit to the boundary wall six times mission will failed. ",
                                            "Truck is loaded with frozen food cans lying in boxes 12 boxes. Truck loading shelf is 100% full single wrong turn can cause boxes to start falling down. So user has to drive carefully in this 5 min mission. Per boxes 500 points will be deducted (If boxes fell down).",
                                            "Truck is loaded with glass boxes. Total 4 boxes are lying on the loading shelf of truck. User have to drive with accuracy as they can fell off & even can crash with each other hitting to on another. 4 min drive is required. If all glass boxes broken down mission will be failed.",
                                            "Truck is loaded with huge statue cover in wooden box. User’s slightly tilt of the car can make the statue to cause unstable and can fell off from truck loading shelf. Mission will fail if statue fell down at any turn or twist of the truck.",
                                            "You have to drive the truck to a certain point within 4 min he has to reach that place to collect some cargo stuff. If truck goes out from road to the green grass ground area six times the mission will failed.",
                                            "Truck is loaded with explosive material, If any part of it goes out and hit the ground a blast will occur which will damage the car & mission will failed."};
}
