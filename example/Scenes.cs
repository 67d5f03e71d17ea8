using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The host's part of the scenes: the layout of each build index that the scripts load, with just
/// the objects and serialized fields that the scripts use, set as the Unity editor would set them.
/// Sprites are blank placeholders.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Cargo pieces of levels 1 to 10, from the briefings, and enough for each level's fail rule.
    /// </summary>
    static readonly int[] cargoPieces = { 6, 6, 6, 7, 6, 12, 4, 1, 0, 2 };

    /// <summary>
    /// Indexes 4, 5 and 6 all get the same Mission layout. An index that is not registered makes
    /// Engine.Flush print that nothing loads and keep the old scene. A second AddScene for an index
    /// replaces the first.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene(0, Menu);
        Engine.AddScene(1, Garage);
        Engine.AddScene(2, LevelSelect);
        Engine.AddScene(3, Loading);
        Engine.AddScene(4, Mission);
        Engine.AddScene(5, Mission);
        Engine.AddScene(6, Mission);
        Engine.AddScene(7, HowToPlay);
    }

    static void Menu()
    {
        GameObject canvas = Make("canvas");
        canvas.AddComponent<UIManager>();
        canvas.AddComponent<AdsMode>();
    }

    static void Garage()
    {
        GameObject canvas = Make("canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        canvas.AddComponent<AdsMode>();
        ui.txtMoney = Label("txtMoney", canvas);
        ui.txtPrice = Label("txtPrice", canvas);
        ui.mLock = Make("mLock", canvas);
        ui.chooseColorGroup = Make("chooseColorGroup", canvas);
        ui.upgradeGroup = Make("upgradeGroup", canvas);
        ui.dialog = Make("dialog", canvas, active: false);
        ui.dialog_2 = Make("dialog_2", canvas, active: false);
        ui.proSpeedCentral = Bar("proSpeedCentral", canvas);
        ui.proHandlingCentral = Bar("proHandlingCentral", canvas);
        ui.proBrakingCentral = Bar("proBrakingCentral", canvas);
        ui.proSpeed = Bar("proSpeed", canvas);
        ui.proHandling = Bar("proHandling", canvas);
        ui.proBraking = Bar("proBraking", canvas);
        ui.txtSpeed = Label("txtSpeed", canvas);
        ui.txtHandling = Label("txtHandling", canvas);
        ui.txtBraking = Label("txtBraking", canvas);
        // viewPoint shares z 10 with the four cars, which stand 20 apart on x: car0 at (0, 0, 10),
        // car3 at (60, 0, 10).
        ui.viewPoint = Make("viewPoint", position: new Vector3(0, 0, 10)).transform;
        ui.mCamera = Make("camera");
        ui.carArray = new GameObject[4];
        ui.carForm = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            ui.carArray[i] = Make("car" + i, position: new Vector3(20 * i, 0, 10));
            ui.carForm[i] = Body(ui.carArray[i]);
        }
    }

    static void LevelSelect()
    {
        GameObject canvas = Make("canvas");
        canvas.AddComponent<UIManager>().txtMoney = Label("txtMoney", canvas);
        for (int level = 1; level <= 10; level++)
        {
            GameObject button = Make("level" + level);
            // Each button gets its level number, its own padlock child and a money figure of 3000
            // plus 500 for each level above 1. Level 4 gives 3000 + 1500 = 4500, and level 10
            // gives 7500.
            Add<Level>(button, ("level", level), ("money", 3000f + 500 * (level - 1)), ("lockObj", Make("padlock", button)));
        }
        // mission is a root label whose first text is a new Mission's defaultString; the
        // updateMissionInfor script on it gets the label itself as theMission.
        Text mission = Label("mission", null, new Mission().defaultString);
        mission.gameObject.AddComponent<updateMissionInfor>().theMission = mission;
    }

    static void Loading()
    {
        GameObject loading = Make("loading", tag: "loading");
        Add<LoadingProcess>(loading, ("process", Bar("bar", loading, 0)));
    }

    static void Mission()
    {
        GameObject canvas = Make("canvas", tag: "canvas");
        UIManager ui = canvas.AddComponent<UIManager>();
        canvas.AddComponent<AdsMode>();
        ui.M_Time = Label("M_Time", canvas);
        ui.dialogCompleted = Make("dialogCompleted", canvas, active: false);
        // The labels of the three dialogs are their children, so while a dialog is inactive its
        // labels stay out of Show and GameObject.Find.
        ui.txtLostCargo = Label("txtLostCargo", ui.dialogCompleted);
        ui.txtReceiv = Label("txtReceiv", ui.dialogCompleted);
        ui.txtDeduct = Label("txtDeduct", ui.dialogCompleted);
        ui.txtTotal = Label("txtTotal", ui.dialogCompleted);
        ui.dialogFailed = Make("dialogFailed", canvas, active: false);
        ui.txtNotify = Label("txtNotify", ui.dialogFailed);
        ui.dialogInforGame = Make("dialogInforGame", canvas, active: false);
        ui.txtNotifyIngame = Label("txtNotifyIngame", ui.dialogInforGame);

        GameManager manager = Make("gameManager").AddComponent<GameManager>();
        manager.mUIManager = ui;
        manager.checkpoint = Make("checkpoint", tag: "end").transform;
        // end_position[i] holds end(i + 1). The ten ends lie 100 apart on z, from end1 at (0, 0,
        // 100) to end10 at (0, 0, 1000).
        manager.end_position = Enumerable.Range(1, 10).Select(i => Make("end" + i, position: new Vector3(0, 0, 100 * i)).transform).ToArray();
        manager.cargo = new GameObject[10];
        for (int level = 1; level <= 10; level++)
        {
            // cargo[level - 1] holds each level's group, inactive at (0, 2, 0). Its pieces, tagged
            // cargo, are children with no offset, so they share the group's position. Their count
            // comes from cargoPieces, so cargo9 has none.
            GameObject cargo = manager.cargo[level - 1] = Make("cargo" + level, active: false, position: new Vector3(0, 2, 0));
            // Only level 10 gets a fire child, inactive, and all of its pieces' cargoCollision
            // scripts share it; pieces of other levels get null.
            GameObject fire = level == 10 ? Make("fire", cargo, active: false) : null;
            for (int piece = 1; piece <= cargoPieces[level - 1]; piece++)
            {
                Make("cargo" + level + "_" + piece, cargo, "cargo").AddComponent<cargoCollision>().fire = fire;
            }
        }
        manager.carArr = new GameObject[4];
        manager.carFormArr = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // Each truck takes the player tag of a new Tags object, starts inactive and carries
            // the driving and collision scripts; carFormArr[i] is its Renderer child.
            GameObject truck = manager.carArr[i] = Make("truck" + i, tag: new Tags().player, active: false);
            truck.AddComponent<CarUserControl>();
            truck.AddComponent<truckCollision>();
            manager.carFormArr[i] = Body(truck);
        }
        Make("terrain", tag: "terrain");
        Make("wall", position: new Vector3(10, 0, 0));
        GearBox();
    }

    static void HowToPlay()
    {
        GameObject controller = Make("gameController");
        // The truck prefab sits under a hidden holder, so that only the copy that Start spawns runs.
        GameObject prefab = Make("truck", Make("prefabs", active: false), new Tags().player);
        prefab.AddComponent<CarUserControl>();
        // As a child, focus keeps its offset of 1 up and 2 ahead, so it stays at the front of each
        // copy that is spawned or moved.
        Make("focus", prefab, position: new Vector3(0, 1, 2));
        GameObject camera = Make("camera");
        Add<FollowCamera>(camera, ("offset", new Vector3(0, 3, -8)));
        Add<GameController>(controller, ("m_CarList", new[] { prefab }),
            ("m_StartPosition", Make("startPosition", position: new Vector3(0, 0, 5)).transform),
            ("m_FollowCamera", camera.GetComponent<FollowCamera>()));
        Make("canvas").AddComponent<UIManager>();
        GearBox();
        GameObject tutorial = Make("tutorial");
        GameObject dialog = Make("dialog", tutorial);
        Add<PlayTutorial>(tutorial, ("btnNext", Make("btnNext", dialog)), ("btnFinish", Make("btnFinish", dialog, active: false)),
            ("dialog", dialog), ("txtTutorial", Label("txtTutorial", dialog)), ("txtTimeContrain", Label("txtTimeContrain", tutorial)),
            ("throttle", Make("throttleTip", tutorial, active: false)), ("brake", Make("brakeTip", tutorial, active: false)),
            ("gear", Make("gearTip", tutorial, active: false)), ("steering", Make("steeringTip", tutorial, active: false)));
    }

    static void GearBox()
    {
        GameObject gear = Make("gear");
        // Show prints the sprite's name, so these two names tell the gear state apart; the box
        // starts on forward, sprites[0].
        Sprite[] sprites = { new Sprite { name = "forward" }, new Sprite { name = "reverse" } };
        Image box = gear.AddComponent<Image>();
        box.sprite = sprites[0];
        Add<Gear>(gear, ("gearSprite", sprites), ("m_GearBox", box));
    }

    /// <summary>
    /// The position is set before the parent, and the parent setter keeps the local position, so a
    /// child's position argument becomes its offset from the parent. For example, (0, 1, 2) under a
    /// parent at (0, 0, 5) stands at (0, 1, 7). SetActive comes last, and its call to Awaken does
    /// nothing while a builder runs.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true, Vector3 position = default)
    {
        GameObject o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        return o;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Bar(string name, GameObject parent, float fill = 1)
    {
        Image bar = Make(name, parent).AddComponent<Image>();
        bar.fillAmount = fill;
        return bar;
    }

    static GameObject Body(GameObject car)
    {
        GameObject body = Make("body", car);
        body.AddComponent<Renderer>();
        return body;
    }

    /// <summary>
    /// Adds a script and sets its fields, private [SerializeField] ones through reflection, as
    /// Unity's serializer does.
    /// </summary>
    static T Add<T>(GameObject o, params (string field, object value)[] fields) where T : Component, new()
    {
        T script = o.AddComponent<T>();
        foreach ((string field, object value) in fields)
        {
            // A name that is not found gives a null FieldInfo and the call throws; a value of the
            // wrong type makes SetValue throw.
            typeof(T).GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, value);
        }
        return script;
    }
}
