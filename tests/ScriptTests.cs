/*
 * Exercises the game's prop, animal, sound and camera scripts by building small scenes by hand,
 * stepping simulated time with Engine.Run and Engine.Frame, then checking positions, component
 * flags, animation states and logged text. Most tests begin with Engine.NewScene so objects left
 * by earlier tests cannot be found. Tests that need the level scene go through Play.Level, which
 * resets PlayerPrefs and runs past the countdown. Engine.Set fills members by string name, so
 * those names must match the scripts' members.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

public class PropTests
{
    /// <summary>
    /// Puts a CoidInstance on a row at (1,0,2) under a Props parent, set for three coins two units
    /// apart with a 90 degree angle; the coin prefab carries a child Animator so the tests can
    /// watch each coin's animation. The single frame lets the spawner place its coins before the
    /// caller inspects them.
    /// </summary>
    static CoidInstance Coins(bool curve)
    {
        Engine.NewScene();
        GameObject coin = Scenes.Make("Coin");
        Scenes.Make<Animator>("Spin", coin);
        GameObject row = Scenes.Make("Row", Scenes.Make("Props"));
        row.transform.position = new Vector3(1, 0, 2);
        CoidInstance coins = row.AddComponent<CoidInstance>();
        coins.coinPrefab = Engine.Prefab(coin);
        coins.totalCoin = 3;
        coins.distance = 2;
        coins.anim = true;
        coins.curve = curve;
        coins.angle = 90;
        Engine.Frame();
        return coins;
    }

    [Fact]
    public void CoinRowAppearsAndAnimatesInTurn()
    {
        CoidInstance coins = Coins(false);
        // In straight mode the coins are expected in a new second child of Props, not under the
        // spawner row.
        Transform row = coins.transform.parent.GetChild(1);
        // Three coins two units apart, starting at the spawner's z of 2, give z = 2, 4 and 6.
        Assert.Equal(new[] { 2f, 4f, 6f }, Enumerable.Range(0, 3).Select(i => row.GetChild(i).position.z));
        // By 0.3 s only the first coin's Animator is on; by 0.7 s the third one is too, so the
        // coins start animating one after another.
        Engine.Run(0.3f);
        Assert.True(row.GetChild(0).GetComponentInChildren<Animator>().enabled);
        Assert.False(row.GetChild(2).GetComponentInChildren<Animator>().enabled);
        Engine.Run(0.4f);
        Assert.True(row.GetChild(2).GetComponentInChildren<Animator>().enabled);
        // The straight-row spawner is expected to switch itself off once its coins are placed.
        Assert.False(coins.gameObject.activeSelf);
    }

    [Fact]
    public void CoinCurveCirclesTheSpawner()
    {
        // In curve mode the spawner stays active and the coins become its own children.
        CoidInstance coins = Coins(true);
        Assert.True(coins.gameObject.activeSelf);
        // With distance 2 as the radius around (1,0,2), coin 0 sits at (1,0,2+2) and coin 1 at
        // (1+2,0,2), a quarter turn later.
        Assert.Equal(new Vector3(1, 0, 4), coins.transform.GetChild(0).position);
        Assert.Equal(new Vector3(3, 0, 2), coins.transform.GetChild(1).position);
        // The first coin is expected to be turned to a yaw of 270 degrees.
        Assert.Equal(270f, coins.transform.GetChild(0).eulerAngles.y, 2);
    }

    [Fact]
    public void RingOfObjects()
    {
        Engine.NewScene();
        var ring = Scenes.Make<NewBehaviourScript>("Ring");
        ring.prefab = Engine.Prefab(Scenes.Make("Dot", null, "dot"));
        ring.numObjects = 4;
        ring.angle = 90;
        Engine.Frame();
        Vector3[] dots = GameObject.FindGameObjectsWithTag("dot").Select(d => d.transform.position).ToArray();
        // Four dots at 90 degree steps lie on a unit circle around the origin, starting at +z and
        // turning toward +x; the comparison depends on FindGameObjectsWithTag returning the dots
        // in creation order.
        Assert.Equal(new[] { new Vector3(0, 0, 1), new Vector3(1, 0, 0), new Vector3(0, 0, -1), new Vector3(-1, 0, 0) }, dots);
    }

    [Fact]
    public void CountCoinLogsActiveCoins()
    {
        Engine.NewScene();
        Scenes.Make("A", null, "coin");
        Scenes.Make("B", null, "coin");
        // The inactive third coin must not be counted, so the logged count is 2, not 3.
        Scenes.Make("C", null, "coin").SetActive(false);
        Scenes.Make<CountCoin>("Counter");
        Assert.Equal("2", Play.Log(() => Engine.Frame()).Trim());
    }

    [Fact]
    public void ArrowsChangeForTheCarBodyOnly()
    {
        Engine.NewScene();
        GameObject[] arrows = { Scenes.Make("Left"), Scenes.Make("Right") };
        arrows[1].SetActive(false);
        var trigger = Scenes.Make<Renderer>("Trigger");
        Engine.Set(trigger.gameObject.AddComponent<directionalArrowChange>(), "Arrow", arrows);
        Engine.Frame();
        // The trigger's Renderer is expected to be off after the first frame.
        Assert.False(trigger.enabled);

        // An untagged collider leaves the arrows as they were; only a "Car Collider" tag swaps
        // which arrow is active.
        trigger.gameObject.SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("Body", null));
        Assert.True(arrows[0].activeSelf);
        var body = Scenes.Make<BoxCollider>("Body (1)");
        body.tag = "Car Collider";
        trigger.gameObject.SendMessage("OnTriggerEnter", body);
        Assert.True(!arrows[0].activeSelf && arrows[1].activeSelf);
    }

    [Fact]
    public void TextureScrollsAfterDelay()
    {
        Engine.NewScene();
        var road = Scenes.Make<Renderer>("Road");
        road.gameObject.AddComponent<textureOffset>();
        // The offset stays 0 for the first 0.4 s, then scrolls to about -1 by 2.5 s in total.
        Engine.Run(0.4f);
        Assert.Equal(0f, road.material.GetTextureOffset("_MainTex").x);
        Engine.Run(2.1f);
        Assert.Equal(-1f, road.material.GetTextureOffset("_MainTex").x, 1);
    }

    [Fact]
    public void BillboardFacesMainCamera()
    {
        Engine.NewScene();
        GameObject camera = Scenes.Make("Main Camera", null, "MainCamera");
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.Euler(0, 90, 0);
        var board = Scenes.Make<CameraFacingBillboard>("Board");
        // The board keeps a yaw of 0 at 0.5 s and matches the camera's yaw of 90 by 1.1 s, so it
        // starts facing the camera only after a delay.
        Engine.Run(0.5f);
        Assert.Equal(0f, board.transform.eulerAngles.y, 2);
        Engine.Run(0.6f);
        Assert.Equal(90f, board.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void AnimationControlPlaysEveryAnimator()
    {
        Engine.NewScene();
        var control = Scenes.Make<AnimationControl>("Control");
        control.animator = new[] { Scenes.Make<Animator>("A"), Scenes.Make<Animator>("B") };
        control._animator();
        // Every Animator in the array is expected to receive state "1".
        Assert.All(control.animator, a => Assert.Equal("1", a.state));
    }
}

public class AnimalTests
{
    /// <summary>An animal with its four animation states, a NavMeshAgent and AIAnimal.</summary>
    static AIAnimal Beast(string name)
    {
        // Adds the idle, walk, run and die states that AIAnimal plays, plus the NavMeshAgent it
        // steers.
        var animation = Scenes.Make<Animation>(name);
        foreach (string state in new[] { "idle", "walk", "run", "die" }) animation.AddState(state);
        animation.gameObject.AddComponent<NavMeshAgent>();
        return animation.gameObject.AddComponent<AIAnimal>();
    }

    static AIAnimal Animal(AIAnimal.AnimalType type)
    {
        Engine.NewScene();
        // Two groups tagged wayPoint, Group_1 and Group_2, each with points at (10g,0,0) and
        // (10g,0,10); with waypointsNumber 2 the animal is expected to use Group_2 at x = 20.
        for (int g = 1; g <= 2; g++)
        {
            GameObject group = Scenes.Make("Group_" + g, null, "wayPoint");
            Scenes.Make("A", group).transform.position = new Vector3(g * 10, 0, 0);
            Scenes.Make("B", group).transform.position = new Vector3(g * 10, 0, 10);
        }
        AIAnimal animal = Beast("Deer");
        animal.waypointsNumber = 2;
        animal.walkSpeed = 2;
        animal.runSpeed = 6;
        animal.type = type;
        return animal;
    }

    [Fact]
    public void PatrolsItsNumberedWaypointGroup()
    {
        AIAnimal animal = Animal(AIAnimal.AnimalType.Fleet);
        // A thousand extra points under Group_1 check that the animal ignores groups other than
        // its own number.
        for (int i = 0; i < 1000; i++) Scenes.Make("More", GameObject.Find("Group_1"));
        Engine.Run(1f);
        NavMeshAgent agent = animal.GetComponent<NavMeshAgent>();
        Vector3 first = agent.destination;
        Assert.Equal(20f, first.x);
        Assert.True(animal.GetComponent<Animation>().IsPlaying("walk"));
        Assert.Equal(2f, agent.speed);
        // After 11.5 s more the destination has changed but x is still 20, so the animal keeps
        // patrolling inside Group_2.
        Engine.Run(11.5f);
        Assert.Equal(20f, agent.destination.x);
        Assert.NotEqual(first, agent.destination);
    }

    [Theory]
    [InlineData(AIAnimal.AnimalType.Fleet, 8f)]
    [InlineData(AIAnimal.AnimalType.attack, 1.5f)]
    public void SightOfPlayerTurnsToFleeOrAttack(AIAnimal.AnimalType type, float fromPlayer)
    {
        // The animal sits at the origin and the player at (-4,0,0), so the away direction is
        // (1,0,0). A fleeing animal targets (-4+8,0,0) = (4,0,0) and an attacking one (-4+1.5,0,0)
        // = (-2.5,0,0).
        AIAnimal animal = Animal(type);
        var detect = Scenes.Make<PlayerDetect>("Sight", animal.gameObject);
        detect.aianimal = animal;
        var player = Scenes.Make<BoxCollider>("Car", null);
        player.tag = "Player";
        player.transform.position = new Vector3(-4, 0, 0);
        Engine.Frame();

        detect.gameObject.SendMessage("OnTriggerEnter", player);
        // Sight only registers between 0.4 s and 0.6 s after the player enters the trigger.
        Engine.Run(0.4f);
        Assert.False(animal.playerOnSight);
        Engine.Run(0.2f);
        Assert.True(animal.playerOnSight);
        Vector3 away = (animal.transform.position - player.transform.position).normalized;
        Assert.Equal(player.transform.position + away * fromPlayer, animal.GetComponent<NavMeshAgent>().destination);
        Assert.True(animal.GetComponent<Animation>().IsPlaying("run"));

        detect.gameObject.SendMessage("OnTriggerExit", player);
        // About a second after the player leaves, the animal drops sight and returns to walking.
        Engine.Run(1.1f);
        Assert.False(animal.playerOnSight);
        Assert.True(animal.GetComponent<Animation>().IsPlaying("walk"));

        // A short visit, a brief exit and a quick return must still leave the player in sight.
        detect.gameObject.SendMessage("OnTriggerEnter", player);
        Engine.Run(0.6f);
        detect.gameObject.SendMessage("OnTriggerExit", player);
        Engine.Run(0.3f);
        detect.gameObject.SendMessage("OnTriggerEnter", player);
        Engine.Run(1.2f);
        Assert.True(animal.playerOnSight);
    }

    [Fact]
    public void AnimalRoarsAfterTwoSeconds()
    {
        Engine.NewScene();
        var roar = Scenes.Make<AudioSource>("Lion");
        roar.gameObject.AddComponent<AnimalSound>();
        // The roar starts between 1.9 s and 2.1 s after the scene begins.
        Engine.Run(1.9f);
        Assert.False(roar.isPlaying);
        Engine.Run(0.2f);
        Assert.True(roar.isPlaying);
    }

    /// <summary>
    /// Builds a Bear under a level scene, with a hit box holding a health bar canvas, a fill image,
    /// a blood emitter, 100 health and a decrease rate of 30. A one-point Group_0 waypoint group is
    /// added before the Bear is built.
    /// </summary>
    static EnemyHealthSystem Prey(GamePlay game)
    {
        Scenes.Make("A", Scenes.Make("Group_0", null, "wayPoint"));
        GameObject animal = Beast("Bear").gameObject;
        animal.AddComponent<bl_MiniMapItem>();
        var health = Scenes.Make<EnemyHealthSystem>("HitBox", animal);
        health.gameObject.AddComponent<CapsuleCollider>();
        health.canvas = Scenes.Make<Canvas>("Bar", health.gameObject);
        health.healthBar = Scenes.Make<Image>("Fill", health.gameObject);
        health.bloodSplash = health.gameObject.AddComponent<ParticleEmitter>();
        health.maxHealth = health.currentHealth = 100;
        health.healthDicreaseRate = 30;
        Engine.Frame();
        return health;
    }

    /// <summary>
    /// Starts the attack coroutine for the given move and runs half a second so it can finish
    /// before the caller checks health.
    /// </summary>
    static void Attack(EnemyHealthSystem health, float move)
    {
        health.attackMove = move;
        health.StartCoroutine(health.attack());
        Engine.Run(0.5f);
    }

    /// <summary>
    /// Move 1 costs 60 (100 to 40), move 2 costs the decrease rate of 30 (100 to 70), and move 3
    /// leaves health at 100; the fill shows the remaining health divided by 100.
    /// </summary>
    [Theory]
    [InlineData(1f, 40f)]
    [InlineData(2f, 70f)]
    [InlineData(3f, 100f)]
    public void AttackMoveSetsDamage(float move, float left)
    {
        EnemyHealthSystem health = Prey(Play.Level());
        Attack(health, move);
        Assert.Equal(left, health.currentHealth);
        Assert.Equal(left / 100, health.healthBar.fillAmount);
    }

    [Fact]
    public void DeadAnimalCountsOnceAndGoes()
    {
        GamePlay game = Play.Level();
        EnemyHealthSystem health = Prey(game);
        AIAnimal animal = health.GetComponentInParent<AIAnimal>();
        // Two move-1 attacks take 100 to 40 and then below zero, which kills the animal.
        Attack(health, 1);
        Attack(health, 1);
        Assert.False(health.canvas.enabled || health.GetComponent<CapsuleCollider>().enabled);
        Assert.True(animal.dead && animal.GetComponent<Animation>().IsPlaying("die"));
        // A dead animal loses its NavMeshAgent and hides its minimap icon.
        Assert.Null(animal.GetComponent<NavMeshAgent>());
        Assert.False(animal.GetComponent<bl_MiniMapItem>().iconShown);

        // Hitting the dead animal still emits blood, but ParkingAreaLeft stays at 1 through both
        // waits, so the kill is counted only once.
        Attack(health, 1);
        Assert.True(health.bloodSplash.emit);
        Engine.Run(2f);
        Assert.Equal(1, GamePlay.ParkingAreaLeft);
        Engine.Run(2.5f);
        Assert.Equal(1, GamePlay.ParkingAreaLeft);
        // Unity's bool conversion of the object is false once it has been destroyed.
        Assert.False(animal);
    }
}

public class SoundAndCameraTests
{
    [Fact]
    public void HornCollisionSoundAndMute()
    {
        GamePlay game = Play.Level();
        soundControll sound = game.GetComponent<soundControll>();
        AudioSource[] sources = game.GetComponentsInChildren<AudioSource>();
        // The car's second AudioSource plays the horn while the button is held, and the third
        // plays a crash clip.
        sound.HornDown(null);
        Assert.True(sources[1].isPlaying);
        Assert.Equal("horn", sources[1].clip.name);
        sound.HornkUp(null);
        Assert.False(sources[1].isPlaying);
        sound.collisionImpact();
        Assert.True(sources[2].isPlaying);
        Assert.StartsWith("crash", sources[2].clip.name);

        sound.muteSound();
        Assert.True(AudioListener.pause);
        // With soundOnOff set to 1, a second mute call is still expected to leave the listener
        // paused.
        PlayerPrefs.SetInt("soundOnOff", 1);
        sound.muteSound();
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void CameraButtonSwitchesCameras()
    {
        Engine.NewScene();
        GameObject host = Scenes.Make("GamePlay");
        // GamePlay is disabled so it does not set up the level; only CarNumber 2 is read from it.
        host.AddComponent<GamePlay>().enabled = false;
        host.GetComponent<GamePlay>().CarNumber = 2;
        CamControll control = host.AddComponent<CamControll>();
        GameObject[] cams = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            cams[i] = Scenes.Make<Camera>("Cam" + i).gameObject;
            cams[i].AddComponent<AudioListener>();
        }
        Transform[] spots = { Scenes.Make("Spot1").transform, Scenes.Make("Spot2").transform };
        spots[1].localPosition = new Vector3(0, 3, -6);
        var orbit = Scenes.Make<SmoothCameraOrbit>("Orbit");
        Engine.Set(control, "allCam", cams);
        Engine.Set(control, "camPostion", spots);
        Engine.Set(control, "sco", orbit);
        var press = new BaseEventData { selectedObject = Scenes.Make("cam") };

        // A press from an object not named "cam" does nothing; the "cam" press turns on only
        // camera 1, with its listener, and makes the orbit ignore touch.
        control.changeCamera(new BaseEventData { selectedObject = Scenes.Make("horn") });
        control.changeCamera(press);
        Assert.Equal(new[] { false, true, false }, cams.Select(c => c.GetComponent<Camera>().enabled && c.GetComponent<AudioListener>().enabled));
        Assert.True(orbit.ignoretouch);
        // With CarNumber 2, the third camera is expected to take Spot2's local position of
        // (0,3,-6).
        control.changeCamera(press);
        Assert.Equal(new Vector3(0, 3, -6), cams[2].transform.localPosition);

        cams[2].transform.localPosition = Vector3.zero;
        // Three presses cycle through all three cameras back to cams[2], which keeps the zero
        // position given to it above.
        for (int i = 0; i < 3; i++) control.changeCamera(press);
        Assert.True(cams[2].GetComponent<Camera>().enabled);
        Assert.Equal(Vector3.zero, cams[2].transform.localPosition);
        control.changeCameraUp(press);
        Assert.False(orbit.ignoretouch);
    }

    [Fact]
    public void MenuCameraFliesToItsMount()
    {
        Engine.NewScene();
        // UINumber 2 is expected to pick the third mount, Levels, at (0,10,0) with a yaw of 90;
        // four seconds are enough for the camera to reach it.
        PlayerPrefs.SetInt("UINumber", 2);
        Transform[] mounts = { Scenes.Make("Menu").transform, Scenes.Make("Shop").transform, Scenes.Make("Levels").transform };
        mounts[1].position = new Vector3(10, 0, 0);
        mounts[2].position = new Vector3(0, 10, 0);
        mounts[2].rotation = Quaternion.Euler(0, 90, 0);
        var flying = Scenes.Make<Flying_Camera>("Camera");
        flying.alltarget = mounts;
        flying.currentMount = mounts[0];
        Engine.Run(4f);
        Assert.Equal(mounts[2].position, flying.transform.position);
        Assert.Equal(90f, flying.transform.eulerAngles.y, 2);
        flying.setMount(mounts[1]);
        Engine.Run(4f);
        Assert.Equal(mounts[1].position, flying.transform.position);
    }
}
