/*
 * Builds a level through Level and checks each way it can end: cargo set down and scored, the
 * drone wrecked by hazards, wires, saws or fire, and the cargo rope cut or burnt. Most losing
 * paths close with AssertFailAfterASecond, which expects an empty result window for 45 frames and
 * 0 by 55. Tests that need a second level clear the host and build a new Level in the same method.
 * The last test covers the result sounds and the single kept SoundManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelEndTests : SceneTest
{
    Level level;
    /// <summary>
    /// Recomputed on each use from the rope's children, so after a cut or burn it shows the
    /// segments as they are then.
    /// </summary>
    Transform[] segments => level.rope.transform.Cast<Transform>().ToArray();
    /// <summary>
    /// Each access makes a new Fire-tagged object.
    /// </summary>
    GameObject fire => Level.Make("Fire", "Fire");

    public LevelEndTests() => level = new Level();

    /// <summary>
    /// The holder is switched off, so each prefab is created inactive beneath it.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged")
    {
        var holder = Level.Make("Prefabs");
        holder.SetActive(false);
        return Level.Make(name, tag, holder);
    }

    static Flammable MakeFlammable(GameObject g)
    {
        var f = g.AddComponent<Flammable>();
        f.smokePrefab = Prefab("Smoke");
        f.ashPrefab = Prefab("Ash", "Ash");
        f.dousePrefab = Prefab("Douse");
        return f;
    }

    /// <summary>
    /// Sends target a Collision2D built from by, as a collision start unless another message is
    /// named.
    /// </summary>
    static void Hit(Component target, GameObject by, string message = "OnCollisionEnter2D") => target.SendMessage(message, new Collision2D(by));

    // The host's physics sets the cargo down on the platform, off the mark and tilted.
    string SetDown(float offset, float tilt, Cargo.CargoTypes type = Cargo.CargoTypes.Simple)
    {
        Host.Frames();
        level.cargo.type = type;
        // The offset runs along x from the platform's PlaceRect child; the stay message then lets
        // the platform score, and the window text is returned, null while nothing is shown.
        level.cargo.transform.position = level.endPlace.transform.FindChild("PlaceRect").position + new Vector3(offset, 0f, 0f);
        level.cargo.transform.rotation = Quaternion.Euler(0f, 0f, tilt);
        Hit(level.endPlace, level.cargo.gameObject, "OnCollisionStay2D");
        return level.Result;
    }

    string OnNewLevel(float offset, float tilt)
    {
        // A fresh level is needed because a completed level keeps its first score, as the first
        // test shows.
        Host.Clear();
        level = new Level();
        return SetDown(offset, tilt, Cargo.CargoTypes.Building);
    }

    // The window shows nothing for a second, then 0.
    void AssertFailAfterASecond()
    {
        Host.Frames(45);
        Assert.Null(level.Result);
        Host.Frames(10);
        Assert.Equal("0", level.Result);
    }

    [Fact]
    public void CargoAtRestOnThePlatformIsScoredOnceAndEndsTheLevel()
    {
        // Cargo still moving or turning scores nothing; a set down counts only once both
        // velocities are zero.
        level.cargo.GetComponent<Rigidbody2D>().velocity = new Vector2(1f, 0f);
        Assert.Null(SetDown(.5f, 0f));
        level.cargo.GetComponent<Rigidbody2D>().velocity = new Vector2(0f, 0f);
        level.cargo.GetComponent<Rigidbody2D>().angularVelocity = -30f;
        Assert.Null(SetDown(.5f, 0f));
        level.cargo.GetComponent<Rigidbody2D>().angularVelocity = 0f;
        // For Simple cargo a 30 degree tilt costs nothing and offset .5 scores 50; the later set
        // down on the exact mark still shows 50, as the level is already completed.
        Assert.Equal("50", SetDown(.5f, 30f));
        Assert.True(level.manager.completed);
        Assert.False(level.drone.enabled);
        Assert.True(level.drone.GetComponent<AudioSource>().mute);
        Assert.Equal("50", SetDown(0f, 0f));
    }

    [Fact]
    public void BuildingCargoLosesScoreWithTiltToNoneAt45Degrees()
    {
        Assert.Equal("100", OnNewLevel(0f, 0f));
        // Offset .5 scores 50 when upright; cutting that linearly to 0 at 45 degrees gives 25 at
        // 22.5, inside the asserted range.
        Assert.InRange(int.Parse(OnNewLevel(.5f, 22.5f)), 25, 26);
        Assert.Equal("0", OnNewLevel(0f, 50f));
    }

    [Fact]
    public void AHazardTriggerWrecksTheDrone()
    {
        Host.Frames();
        // Four triggers with different tags arrive in turn, and the single vibration asserted
        // below shows one wreck.
        foreach (var tag in new[] { "LevelBound", "Wind", "Button", "Hazard" })
            level.drone.SendMessage("OnTriggerEnter2D", Level.Make("Trigger", tag).AddComponent<Collider2D>());
        Assert.True(level.manager.completed);
        Assert.False(level.drone.enabled);
        Assert.True(level.explosion.activeSelf);
        Assert.Equal(level.drone.heliDestroyed, level.drone.GetComponent<SpriteRenderer>().sprite);
        Assert.False(level.drone.GetComponent<Animator>().enabled);
        Assert.Equal(1, Host.vibrations);
        Assert.True(level.drone.GetComponent<AudioSource>().isPlaying);
        AssertFailAfterASecond();
    }

    [Fact]
    public void AWireWrecksTheDroneOnlyBeforeTheLevelEndsAndASawAlways()
    {
        Host.Frames();
        var wire = Level.Make("Wire").AddComponent<ElectroWire>();
        // With Vibro off the wreck below must not vibrate; while the level is completed, neither
        // the wire nor an untagged trigger sets off the explosion.
        PlayerData.Instance.Vibro = false;
        level.manager.completed = true;
        Hit(wire, level.drone.gameObject);
        level.drone.SendMessage("OnTriggerEnter2D", Level.Make("Trigger").AddComponent<Collider2D>());
        Assert.False(level.explosion.activeSelf);
        level.manager.completed = false;
        Hit(wire, level.drone.gameObject);
        Assert.True(level.explosion.activeSelf);
        Assert.Equal(0, Host.vibrations);

        Host.Clear();
        level = new Level();
        Host.Frames();
        Hit(Level.Make("Saw").AddComponent<CircularSaw>(), level.drone.gameObject);
        Assert.True(level.explosion.activeSelf);
        AssertFailAfterASecond();
    }

    [Fact]
    public void ASawOnTheCargoLosesIt()
    {
        Host.Frames();
        Hit(Level.Make("Saw").AddComponent<CircularSaw>(), level.cargo.gameObject);
        AssertFailAfterASecond();
    }

    [Fact]
    public void TheRopeChainsItsSegmentsFromTheDroneToTheCargo()
    {
        Host.Frames(2);
        var s = segments;
        Assert.Equal(4, s.Length);
        // The drone's joint holds segment 0 at distance .5; each segment sits at y = -.2 * i,
        // weighs .1 and joins the next segment, the last one the cargo, with its line ending at
        // that body's y.
        Assert.Equal(s[0].GetComponent<Rigidbody2D>(), level.drone.GetComponent<DistanceJoint2D>().connectedBody);
        Assert.Equal(.5f, level.drone.GetComponent<DistanceJoint2D>().distance, 4);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(.1f, s[i].GetComponent<Rigidbody2D>().mass, 4);
            Assert.Equal(-.2f * i, s[i].position.y, 4);
            var next = i < 3 ? s[i + 1].GetComponent<Rigidbody2D>() : level.cargo.GetComponent<Rigidbody2D>();
            Assert.Equal(next, s[i].GetComponent<DistanceJoint2D>().connectedBody);
            Assert.Equal(next.position.y, s[i].GetComponent<LineRenderer>().GetPosition(1).y, 4);
            Assert.Equal(.5f, s[i].GetComponent<DistanceJoint2D>().distance, 4);
        }
    }

    [Fact]
    public void CuttingTheCargoRopeHidesTheLinkAndEndsTheLevel()
    {
        Host.Frames();
        Hit(Level.Make("Cutter").AddComponent<RopeCutter>(), segments[1].gameObject);
        // The cut disables the joint at once, but only the cut segment's line is hidden, and only
        // after the next frame.
        Assert.False(segments[1].GetComponent<DistanceJoint2D>().enabled);
        Host.Frames();
        Assert.False(segments[1].GetComponent<LineRenderer>().enabled);
        Assert.True(segments[0].GetComponent<LineRenderer>().enabled);
        AssertFailAfterASecond();

        Host.Clear();
        level = new Level();
        // With cargoRope off, a cut rope is no loss: 60 frames later the window is still empty.
        level.rope.cargoRope = false;
        Host.Frames();
        Hit(Level.Make("Saw").AddComponent<CircularSaw>(), segments[2].gameObject);
        Assert.False(segments[2].GetComponent<DistanceJoint2D>().enabled);
        Host.Frames(60);
        Assert.Null(level.Result);
    }

    [Fact]
    public void FireBurnsForItsHpToAshAndWaterDousesIt()
    {
        var crate = Level.Make("Crate");
        crate.AddComponent<SpriteRenderer>();
        var flammable = MakeFlammable(crate);
        flammable.hp = 50;
        Host.Frames();
        crate.SendMessage("OnParticleCollision", fire);
        Assert.True(flammable.burning);
        Host.Frames(50);
        Assert.InRange(flammable.hp, 38, 41);
        // Water stops the burn, after which hp holds over 100 frames.
        crate.SendMessage("OnParticleCollision", Level.Make("Water", "Water"));
        Assert.False(flammable.burning);
        int hp = flammable.hp;
        Host.Frames(100);
        Assert.Equal(hp, flammable.hp);
        Assert.True(crate);

        // Relit, the crate survives 75 frames and is gone by 105, leaving an Ash-tagged object; a
        // burnt crate alone sets no result.
        crate.SendMessage("OnParticleCollision", fire);
        Host.Frames(75);
        Assert.True(crate);
        Host.Frames(30);
        Assert.False(crate);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Ash"));
        Assert.Null(level.Result);
    }

    [Fact]
    public void ABurningCargoRopeBurnsWholeAndEndsTheLevel()
    {
        // With the jointPrefab made flammable, fire on segment 2 leaves all four segments burning,
        // and four vibrations are counted.
        MakeFlammable(level.jointPrefab);
        Host.Frames();
        segments[2].SendMessage("OnParticleCollision", fire);
        Assert.All(segments, s => Assert.True(s.GetComponent<Flammable>().burning));
        Assert.Equal(4, Host.vibrations);
        AssertFailAfterASecond();

        Host.Clear();
        level = new Level();
        MakeFlammable(level.drone.gameObject);
        PlayerData.Instance.Vibro = false;
        Host.Frames();
        level.drone.SendMessage("OnParticleCollision", fire);
        Assert.Equal(0, Host.vibrations);
        AssertFailAfterASecond();
    }

    [Fact]
    public void TheResultSoundsThroughTheOneKeptSoundManager()
    {
        Host.Frames();
        var source = level.soundManager.GetComponent<AudioSource>();
        // Show(75) plays the win clip and Show(0) the fail clip; with Sound off a further Show
        // leaves the fail clip in place.
        level.window.Show(75);
        Assert.Equal(level.soundManager.winSound, source.clip);
        Assert.True(source.isPlaying);
        level.window.Show(0);
        Assert.Equal(level.soundManager.failSound, source.clip);
        PlayerData.Instance.Sound = false;
        level.window.Show(75);
        Assert.Equal(level.soundManager.failSound, source.clip);

        // Loading scene 4 removes the drone but keeps the sound manager; a second SoundManager
        // made afterwards destroys itself and Instance is unchanged.
        SceneManager.LoadScene(4);
        Assert.False(level.drone);
        var copy = Level.Make("SoundManager");
        copy.AddComponent<AudioSource>();
        copy.AddComponent<SoundManager>();
        Assert.False(copy);
        Assert.Equal(level.soundManager, SoundManager.Instance);

        // Once the kept manager is destroyed, SoundManager.Instance yields a different object.
        Object.Destroy(level.soundManager.gameObject);
        Host.Frames();
        PlayerData.Instance.Sound = true;
        SoundManager.Instance.PlayFail();
        Assert.NotEqual(level.soundManager, SoundManager.Instance);
    }
}
