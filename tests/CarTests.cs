using UnityEngine;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class CarTests
{
    /// <summary>
    /// Builds a pickup shaped like CoinPickup: a Model child with an Animator beside an Item child
    /// with the given tag. The Item's collider is returned so it can be sent as the trigger.
    /// </summary>
    static Collider Pickup(string tag)
    {
        GameObject pickup = Scenes.Make("Pickup");
        Scenes.Make<Animator>("Model", pickup);
        return Scenes.Make("Item", pickup, tag).AddComponent<SphereCollider>();
    }

    [Fact]
    public void ShopUpgradesTuneCarController()
    {
        GamePlay game = Play.Start();
        // The keys are set after start but before the run, and the car is expected to read them
        // during that run. From the stub's 2000, 500 and 150 they give 1800, 450 and 82.5,
        // compared to three decimals.
        for (int j = 1; j <= 4; j++) PlayerPrefs.SetInt("1_shope_1_" + j, 1);
        Engine.Run(0.5f);
        CarController car = game.PlayerVehicle.GetComponent<CarController>();
        Assert.Equal(1800f, car.m_FullTorqueOverAllWheels, 3);
        Assert.Equal(450f, car.m_ReverseTorque, 3);
        Assert.Equal(82.5f, car.m_Topspeed, 3);
    }

    [Fact]
    public void FlippedCarFailsLevelPastEightyDegrees()
    {
        GamePlay game = Play.Level();
        // A roll of 70 degrees keeps the level running, and a roll of 100 fails it.
        game.PlayerVehicle.transform.eulerAngles = new Vector3(0, 0, 70);
        Engine.Frame();
        Assert.True(GamePlay.GameStart);
        game.PlayerVehicle.transform.eulerAngles = new Vector3(0, 0, 100);
        Engine.Frame();
        Assert.False(GamePlay.GameStart);
        Assert.Equal("LEVEL FAILED", Play.Text("LevelState/Title"));
    }

    [Fact]
    public void PickupsGiveCoinsTimeAndLife()
    {
        GamePlay game = Play.Level(coins: 150);
        Collider coin = GameObject.Find("CoinPickup/Coin").GetComponent<Collider>();
        // From 150 coins the coin pickup adds 10. By 2.1 s after the pickups, both are gone from
        // the scene.
        game.PlayerVehicle.SendMessage("OnTriggerEnter", coin);
        Assert.Equal(160, PlayerPrefs.GetInt("Coin"));
        Assert.False(coin.enabled);
        Assert.True(GameObject.Find("CoinPickup/Model").GetComponent<Animator>().GetBool("jump"));

        float time = timer.timeLeft;
        game.PlayerVehicle.SendMessage("OnTriggerEnter", Pickup("timer"));
        Assert.Equal(time + 10, timer.timeLeft);
        game.life = 50;
        game.PlayerVehicle.SendMessage("OnTriggerEnter", Pickup("health"));
        Assert.Equal("60 %", Play.Text("P_txt"));

        Engine.Run(2.1f);
        Assert.Null(GameObject.Find("CoinPickup"));
        Assert.Null(GameObject.Find("Pickup"));
    }

    [Fact]
    public void GateOpensOnEntryAndClosesOnExit()
    {
        GamePlay game = Play.Level();
        GameObject gate = Scenes.Make("Gate", null, "Gate");
        // Engine.Set writes the gate script's updateRate field. The bar should reach Open, at y
        // 0.1, within two seconds of entry, and Closed, at the origin, within two seconds of exit.
        Engine.Set(gate.AddComponent<movegate>(), "updateRate", 0.02f);
        Transform bar = Scenes.Make("Bar", gate).transform;
        Scenes.Make("Open", gate).transform.localPosition = new Vector3(0, 0.1f, 0);
        Scenes.Make("Closed", gate);

        game.PlayerVehicle.SendMessage("OnTriggerEnter", gate.AddComponent<BoxCollider>());
        Engine.Run(2f);
        Assert.Equal(new Vector3(0, 0.1f, 0), bar.localPosition);
        game.PlayerVehicle.SendMessage("OnTriggerExit", gate.GetComponent<BoxCollider>());
        Engine.Run(2f);
        Assert.Equal(Vector3.zero, bar.localPosition);
    }

    [Fact]
    public void CheckpointCountsOnceTheCarIsGoing()
    {
        GamePlay game = Play.Start();
        Engine.Run(0.5f);
        Collider checkpoint = Scenes.Make("Checkpoint", null, "lastPosition").AddComponent<BoxCollider>();
        // Half a second after start the entry is ignored. A second later it is recorded, with the
        // car's position at that moment.
        game.PlayerVehicle.SendMessage("OnTriggerEnter", checkpoint);
        Assert.Null(game.lastPostionObject);

        Engine.Run(1f);
        game.PlayerVehicle.transform.position = new Vector3(4, 0, 2);
        game.PlayerVehicle.SendMessage("OnTriggerEnter", checkpoint);
        Assert.Equal(checkpoint.gameObject, game.lastPostionObject);
        Assert.Equal(new Vector3(4, 0, 2), game.newPostion);
    }

    [Fact]
    public void RailingsKnockLooseAndGoAfterHit()
    {
        GamePlay game = Play.Level();
        GameObject railing = Scenes.Make("Railing", null, "railing");
        game.PlayerVehicle.SendMessage("OnTriggerEnter", railing.AddComponent<BoxCollider>());
        Assert.NotNull(railing.GetComponent<Rigidbody>());

        // A hit at relative speed 5 leaves life at 85. The railing lasts past 2.9 s and is
        // destroyed by 3.1 s, which the asserts read through Object's bool conversion.
        game.PlayerVehicle.SendMessage("OnCollisionEnter", new Collision { gameObject = railing, relativeVelocity = new Vector3(0, 0, 5) });
        Assert.Equal(85, game.life);
        Engine.Run(2.9f);
        Assert.True(railing);
        Engine.Run(0.2f);
        Assert.False(railing);
    }
}
