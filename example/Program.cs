// The host's part: builds a scene, runs its frames and plays a user's inputs, printing what shows.
using System;
using UnityEngine;
using UnityEngine.UI;

// Passing viewer as the first argument runs the model viewer; no argument, or any other first
// argument, runs the level.
if (args.Length > 0 && args[0] == "viewer") PlayViewer();
else PlayLevel();

// Reads the first Text on or under the object found at path, so a panel label and a button's child
// label are read the same way.
static string Label(string path) => GameObject.Find(path).GetComponentInChildren<Text>().text;

static void PlayLevel()
{
    // The prefs are written before Scenes.Level builds the scene, and that scene's first frame
    // only runs inside Engine.Run below.
    PlayerPrefs.SetInt("car", 1);
    PlayerPrefs.SetInt("CurrentLevel", 1);
    PlayerPrefs.SetInt("Coin", 150);
    PlayerPrefs.SetFloat("VolumeLevel", 1f);
    GamePlay game = Scenes.Level();
    void Hud() => Console.WriteLine($"[HUD] coins {Label("coin_txt")} | life {Label("P_txt")} | {Label("parking_txt")} | {Label("Distance_mesh")} | time {Label("Timer")}");

    // Engine.Run steps 0.02 s frames, Math.Round(1.5 / 0.02) = 75 of them here, so every Start and
    // the first Updates run inside this call.
    Engine.Run(1.5f);
    // The label is read and then one more second runs, three times, so the reads fall at 1.5 s,
    // 2.5 s and 3.5 s of game time.
    for (int i = 0; i < 3; i++, Engine.Run(1f)) Console.WriteLine("[Countdown] " + Label("Count"));
    Hud();
    if (game.tut[0].activeInHierarchy || game.tut[1].activeInHierarchy)
    {
        Console.WriteLine("[Tutorial] shown; the player closes it");
        game.hideTutorial();
    }

    GameObject car = game.PlayerVehicle;
    Console.WriteLine("[Play] the car picks up a coin");
    // Triggers and collisions are not detected here; the host hands each one to the car's scripts
    // through SendMessage.
    car.SendMessage("OnTriggerEnter", GameObject.Find("CoinPickup/Coin").GetComponent<Collider>());
    Engine.Run(0.5f);
    Hud();
    Console.WriteLine("[Play] the car hits a wall");
    // The wall is hit at a relative speed of 4 along z.
    car.SendMessage("OnCollisionEnter", new Collision { gameObject = GameObject.Find("Wall"), relativeVelocity = new Vector3(0, 0, 4) });
    Engine.Run(0.5f);
    Hud();

    // Each pass drives into the first parking area that is still active, and ParkingTrigger hides
    // each area it accepts, so the next pass takes the next area; if none is active, the pass only
    // advances 0.5 s, and the loop ends only once GamePlay.GameStart turns false.
    while (GamePlay.GameStart)
    {
        Transform areas = game.EnemyContainer.transform;
        for (int i = 0; i < areas.childCount; i++)
        {
            if (!areas.GetChild(i).gameObject.activeSelf) continue;
            Console.WriteLine($"[Play] the car drives into parking area {i + 1} at {areas.GetChild(i).position}");
            car.transform.position = areas.GetChild(i).position;
            // The collider is the car's Body child; ParkingTrigger walks up its parents to match
            // ParkingTrigger.PlayerCar, so a child collider counts as the car.
            areas.GetChild(i).gameObject.SendMessage("OnTriggerEnter", car.GetComponentInChildren<BoxCollider>());
            break;
        }
        Engine.Run(0.5f);
        if (GamePlay.GameStart) Hud();
    }
    // LevelState shows the Next button only for state 1, level complete.
    Console.WriteLine("[Panel] " + Label("LevelState/Title") + " | Next button " + (GameObject.Find("LevelState/Next") ? "shown" : "hidden"));
    for (int i = 0; i < 3; i++, Engine.Run(1f)) Console.WriteLine("[Panel] " + Label("score_txt"));
    Console.WriteLine($"[Saved] Car1Level {PlayerPrefs.GetInt("Car1Level")} | TotalScore {PlayerPrefs.GetInt("TotalScore")} | Coin {PlayerPrefs.GetInt("Coin")}");
}

static void PlayViewer()
{
    GUIConrtol_note viewer = Scenes.Viewer();
    // One frame runs every Start before the first page is printed.
    Engine.Frame();
    void Page()
    {
        Console.Write("[List] page " + Label("Window_AnimationSelect/pageNumber") + ":");
        Transform grid = GameObject.Find("Window_AnimationSelect/gridLayout").transform;
        // Only the active grid buttons are listed.
        for (int i = 0; i < grid.childCount; i++)
            if (grid.GetChild(i).gameObject.activeSelf) Console.Write(" " + grid.GetChild(i).GetComponentInChildren<Text>().text);
        Console.WriteLine();
    }
    Console.WriteLine("[Model] " + Label("Window_ModelInformation").Replace("\n", " | "));
    Page();
    viewer.TurnPage(true);
    Page();
    viewer.TurnPage(true);
    Page();

    GameObject wave = GameObject.Find("Window_AnimationSelect/gridLayout/4");
    viewer.PlayClipBtn(wave);
    // In this engine, Animator.state holds the name last passed to Play.
    Console.WriteLine("[Play] " + wave.GetComponentInChildren<Text>().text + " -> state " + viewer.chrModel[0].GetComponent<Animator>().state);

    Text mode = Scenes.Make<Text>("ModeButtonLabel");
    viewer.ModeChangeBtn(mode);
    Console.WriteLine($"[Mode] {mode.text.Replace("\n", " ")} | {Label("Window_InteractiveMode/InformationText")} | controller {viewer.chrModel[0].GetComponent<Animator>().runtimeAnimatorController}");
    viewer.ModeChangeBtn(mode);

    viewer.LODControlBtn();
    Engine.Run(0.5f);
    Console.WriteLine($"[Model] {viewer.modelChangeButtonlabel.text.Replace("\n", " ")} | {Label("Window_ModelInformation").Replace("\n", " | ")}");

    Text shader = Scenes.Make<Text>("ShaderButtonLabel");
    viewer.ShaderControlBtn(shader);
    Console.WriteLine($"[Shader] {shader.text.Replace("\n", " ")} | on the model: {viewer.chrModel[1].GetComponentInChildren<Renderer>().material.shader}");

    viewer.CameraZoomControlBtn();
    viewer.CameraRotationControlBtn(new Toggle { isOn = true });
    // Fifty 0.02 s frames of CamControl.Update follow; with rotation on, each frame adds
    // rotateSpeed × 0.02, which is 0.6° at the default 30, so the orbit turns 30° in all.
    Engine.Run(1f);
    Console.WriteLine("[Camera] zoomed and orbiting: at " + viewer.transform.position + ", facing " + viewer.transform.eulerAngles);
}
