/*
 * Builds the level scene and the model-viewer scene in code. Each builder first clears the
 * engine's scene, then creates named objects with Make and adds scripts and components. It wires
 * them into the main script's fields, going through Engine.Set for non-public serialized ones.
 * Templates such as the props, cars, parking area and coin popup go through Engine.Prefab, which
 * takes them out of the scene so they serve only as originals to instantiate. No game code runs
 * here: each builder returns the script the host then drives through engine frames.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>The scenes, built in code as the editor's scene files would hold them.</summary>
public static class Scenes
{
    /// <summary>
    /// With a parent, SetParent is called with worldPositionStays false, so a later localPosition
    /// is measured from the parent.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    /// <summary>
    /// Returns only the added component; its GameObject is reached through that component.
    /// </summary>
    public static T Make<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent).AddComponent<T>();

    /// <summary>
    /// Each text becomes a child holding a Text, in the order given, so later code can reach a
    /// label by its child index.
    /// </summary>
    static GameObject Panel(string name, GameObject parent, params string[] texts)
    {
        GameObject panel = Make(name, parent);
        foreach (string text in texts) Make<Text>(text, panel);
        return panel;
    }

    static AudioClip[] Clips(params string[] names) => Array.ConvertAll(names, n => new AudioClip { name = n });

    /// <summary>The level scene around GamePlay; it starts with the first frame.</summary>
    public static GamePlay Level()
    {
        // Clearing first drops the previous scene's objects, pending work and clock, so each build
        // starts at time 0.
        Engine.NewScene();
        Application.loadedLevelName = "GamePlay";
        GameObject host = Make("GamePlay");
        GamePlay game = host.AddComponent<GamePlay>();
        host.AddComponent<TrollyManagement>();
        // hornAudioClip is set by reflection, as the editor sets a serialized field; Engine.Set
        // throws MissingFieldException if no type in the class chain declares it.
        Engine.Set(host.AddComponent<soundControll>(), "hornAudioClip", new AudioClip { name = "horn" });
        host.GetComponent<soundControll>().coinAudioClip = Clips("crash1", "crash2");
        host.AddComponent<AD>();
        host.AddComponent<AudioSource>().enabled = false;
        Make<bl_SceneLoader>("SceneLoader");

        game.MainCanvas = Make<Canvas>("Canvas");
        GameObject canvas = game.MainCanvas.gameObject;
        // The order fixes the indexes used below: 0 is LevelState, 1 HUD, 5 Tutorial and 8
        // MiniMapPanel.
        game.UI = new[]
        {
            Panel("LevelState", canvas, "Title", "score_txt"),
            Panel("HUD", canvas, "FPS", "P_txt", "parking_txt", "coin_txt", "Distance_mesh", "Timer"),
            Panel("Countdown", canvas, "Count"),
            Panel("Controls", canvas),
            Panel("Warning", canvas),
            Panel("Tutorial", canvas, "TutorialLeft", "TutorialRight"),
            Panel("MoreLife", canvas),
            Panel("MoreTime", canvas),
            Panel("MiniMapPanel", canvas)
        };
        LevelState state = game.UI[0].AddComponent<LevelState>();
        state.title = game.UI[0].transform.GetChild(0).GetComponent<Text>();
        state.nextButton = Make("Next", game.UI[0]);
        state.resumeButton = Make("Resume", game.UI[0]);
        Make<RandomAd>("HouseAd", game.UI[0]);
        // HUD child 5 is Timer, counting FPS as 0, so the timer script writes to the same Timer
        // label the host reads.
        game.UI[1].transform.GetChild(5).gameObject.AddComponent<timer>();
        game.healthSlider = Make<Slider>("HealthSlider", game.UI[1]).gameObject;
        game.tut = new[] { game.UI[5].transform.GetChild(0).gameObject, game.UI[5].transform.GetChild(1).gameObject };
        game.miniMapButton = Make("MiniMapButton", game.UI[8]);
        Make<Text>("Label", game.miniMapButton);
        game.MiniMap = Make("MiniMap", game.UI[8]);
        game.miniMap = game.MiniMap.AddComponent<bl_MiniMap>();
        game.miniMap.enabled = false;
        game.arrow = Make("Arrow");

        game._EnemyPosition = Make("_EnemyPosition");
        // There are twenty-two points because TrollyManagement.levelPath names indexes up to 21.
        // They are laid 6 to a row, 15 units apart: Position8 sits at (8 % 6 × 15, 0, 8 / 6 × 15)
        // = (30, 0, 15).
        for (int i = 0; i < 22; i++)
            Make<Renderer>("Position" + i, game._EnemyPosition).transform.localPosition = new Vector3(i % 6 * 15, 0, i / 6 * 15);
        game.EnemyContainer = Make("EnemyContainer");
        game.levelPropsPostion = Make("LevelPropsPosition");

        game.levelProps = new GameObject[2];
        // The two layouts match the indexes 0 and 1 in TrollyManagement.propsPosition. Each holds
        // a Coin tagged coin under CoinPickup at (5, 0, 5) and a Wall tagged collision; these are
        // the objects the host finds and sends to the car.
        for (int p = 0; p < 2; p++)
        {
            GameObject props = Make("LevelProps" + (p + 1));
            GameObject pickup = Make("CoinPickup", props);
            pickup.transform.localPosition = new Vector3(5, 0, 5);
            Make("Coin", pickup, "coin").AddComponent<SphereCollider>();
            Make<Animator>("Model", pickup);
            Make("Wall", props, "collision").AddComponent<BoxCollider>();
            game.levelProps[p] = Engine.Prefab(props);
        }

        game.Players = new GameObject[4];
        // There is one car per row of TrollyManagement's per-car tables. Their driving and audio
        // scripts start disabled and their Rigidbody kinematic, and the BoxCollider sits on the
        // Body child, which the host hands to ParkingTrigger.
        for (int c = 0; c < 4; c++)
        {
            GameObject car = Make("Car" + (c + 1), null, "Player");
            car.AddComponent<CarGameplay>();
            car.AddComponent<CarController>().enabled = false;
            car.AddComponent<CarAudio>().enabled = false;
            car.AddComponent<CarUserControl>().enabled = false;
            car.AddComponent<Rigidbody>().isKinematic = true;
            Make<BoxCollider>("Body", car);
            game.Players[c] = Engine.Prefab(car);
        }

        GameObject area = Make("ParkingArea");
        area.AddComponent<ParkingTrigger>();
        area.AddComponent<bl_MiniMapItem>().enabled = false;
        area.AddComponent<BoxCollider>();
        // Enemy_ holds a single prefab: the parking area, with ParkingTrigger and a BoxCollider.
        game.Enemy_ = new[] { Engine.Prefab(area) };

        GameObject popup = Make("CoinPopup");
        popup.AddComponent<AudioSource>();
        popup.AddComponent<delete>().audio = Clips("coinUp", "coinDown");
        Make<Image>("Icon", popup);
        Make<Text>("Amount", popup);
        game.coinAnimation = Engine.Prefab(popup);
        return game;
    }

    /// <summary>
    /// Reads the whole file from a Resources folder beside the running binary; File.ReadAllText
    /// throws if the file or the folder is missing.
    /// </summary>
    public static TextAsset Resource(string file) => new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", file)));

    /// <summary>The model viewer: two models, the camera with GUIConrtol_note and CamControl, and its windows.</summary>
    public static GUIConrtol_note Viewer()
    {
        Engine.NewScene();
        // Both models share one controller array, with index 0 for Viewer and 1 for Interactive,
        // as NoteAnimatorControl.ControllerChange expects.
        var controllers = new[] { new RuntimeAnimatorController { name = "Viewer" }, new RuntimeAnimatorController { name = "Interactive" } };
        var models = new GameObject[2];
        for (int m = 0; m < 2; m++)
        {
            models[m] = Make(m == 0 ? "Note_High" : "Note_Low");
            models[m].AddComponent<Animator>();
            Engine.Set(models[m].AddComponent<NoteAnimatorControl>(), "controllers", controllers);
            // The high model has 1200 vertices and 6000 triangle indexes, which GetMeshData
            // reports as 2000 triangles; the low model has 400 vertices and 600 triangles.
            Make<SkinnedMeshRenderer>("Body", models[m]).sharedMesh = new Mesh { vertices = new Vector3[m == 0 ? 1200 : 400], triangles = new int[m == 0 ? 6000 : 1800] };
            models[m].SetActive(m == 0);
        }

        GameObject canvas = Make("Canvas");
        GameObject select = Make("Window_AnimationSelect", canvas);
        GameObject grid = Make("gridLayout", select);
        for (int i = 0; i < 12; i++) Make<Text>("Label", Make("Button", grid));
        Make<Text>("Label", Make("pageNumber", select));
        GameObject interactive = Make("Window_InteractiveMode", canvas);
        Make<Text>("InformationText", interactive);
        interactive.SetActive(false);

        GameObject camera = Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        // CamControl starts aimed at Note_High, the only model active at first.
        camera.AddComponent<CamControl>().target = models[0].transform;
        GUIConrtol_note viewer = camera.AddComponent<GUIConrtol_note>();
        viewer.chrModel = models;
        viewer.lightObj = new[] { Make("BackLight") };
        viewer.AnimationSelectUI = select;
        viewer.InteractiveModeUI = interactive;
        viewer.ModelInformationUI = Panel("Window_ModelInformation", canvas, "Text");
        viewer.modelChangeButtonlabel = Make<Text>("ModelChangeLabel", canvas);
        viewer.stateList = Resource("stateList.txt");
        viewer.IMInfo = Resource("IMInfo.txt");
        return viewer;
    }
}
