/*
 * Builds single mechanisms by hand and drives them through Activate, Deactivate, trigger and
 * collision messages, checking their state after host frames. With puts an AudioSource on an
 * object before adding the component. MakeTorch adds a child flame with a particle system and a
 * SoundController with an idle clip. Lit reads whether the first particle system among the
 * object's children is playing. Covered are a button firing a torch, an elevator, an on and off
 * timer, a fan, torches, rotating platforms and the object sound controller.
 */
using UnityEngine;
using Xunit;

public class MechanismTests : SceneTest
{
    static T With<T>(GameObject g) where T : Component
    {
        g.AddComponent<AudioSource>();
        return g.AddComponent<T>();
    }

    static Torch MakeTorch(GameObject g, bool selfActive = false)
    {
        Level.Make("Flame", "Untagged", g).AddComponent<ParticleSystem>();
        var sound = With<SoundController>(g);
        sound.idleSound = new AudioClip();
        var torch = g.AddComponent<Torch>();
        torch.selfActive = selfActive;
        return torch;
    }

    static bool Lit(Component c) => c.GetComponentInChildren<ParticleSystem>().isPlaying;

    [Fact]
    public void AButtonSinksFiresItsTargetOnceAndSpringsBack()
    {
        var torch = MakeTorch(Level.Make("Torch"));
        var button = Level.Make("Button");
        button.transform.localPosition = new Vector3(0f, 1f, 0f);
        var sound = With<SoundController>(button);
        sound.activationSound = new AudioClip();
        button.AddComponent<ButtonTrigger>().Target = torch.gameObject;
        Host.Frames();
        var box = Level.Make("Box").AddComponent<Collider2D>();
        var other = Level.Make("Other", "Button").AddComponent<Collider2D>();

        // After a Button-tagged collider and a box stay, the button is at .98; two more box stays
        // take it to .96, and only then does the torch light with the activation clip.
        button.SendMessage("OnTriggerStay2D", other);
        button.SendMessage("OnTriggerStay2D", box);
        Assert.Equal(.98f, button.transform.localPosition.y, 4);
        Assert.False(Lit(torch));
        button.SendMessage("OnTriggerStay2D", box);
        button.SendMessage("OnTriggerStay2D", box);
        Assert.Equal(.96f, button.transform.localPosition.y, 4);
        Assert.True(Lit(torch));
        Assert.Equal(sound.activationSound, button.GetComponent<AudioSource>().clip);

        // Leaving puts the torch out at once; the button holds at .96 for one frame and is back at
        // 1 after the next.
        button.SendMessage("OnTriggerExit2D", box);
        Assert.False(Lit(torch));
        Host.Frames();
        Assert.Equal(.96f, button.transform.localPosition.y, 4);
        Host.Frames();
        Assert.Equal(1f, button.transform.localPosition.y, 4);
    }

    [Fact]
    public void AnElevatorGoesItsDistanceAndAPausedOneGoesOn()
    {
        var elevator = Level.Make("Elevator").AddComponent<Elevator>();
        elevator.speed = .5f;
        elevator.distance = 1.5f;
        elevator.direction = new Vector3(0f, 1f, 0f);
        Host.Frames();
        // Motion stops while deactivated and resumes on Activate; five frames later the elevator
        // stands at 1.5, its set distance.
        elevator.Activate();
        Assert.Equal(.5f, elevator.transform.position.y, 4);
        elevator.Deactivate();
        Host.Frames(3);
        Assert.Equal(.5f, elevator.transform.position.y, 4);
        elevator.Activate();
        Host.Frames(5);
        Assert.Equal(1.5f, elevator.transform.position.y, 4);
    }

    [Fact]
    public void ATimerSwitchesItsObjectOnAndOff()
    {
        var g = Level.Make("Torch");
        var torch = MakeTorch(g);
        var timer = g.AddComponent<ActivationTimer>();
        // With pause .5 and active 1 the torch is off at 20 frames, lit at 30 and 75, off at 80
        // and lit again at 105.
        timer.pauseTime = .5f;
        timer.activeTime = 1f;
        Host.Frames(20);
        Assert.False(Lit(torch));
        Host.Frames(10);
        Assert.True(Lit(torch));
        Host.Frames(45);
        Assert.True(Lit(torch));
        Host.Frames(5);
        Assert.False(Lit(torch));
        Host.Frames(25);
        Assert.True(Lit(torch));
    }

    [Fact]
    public void AFanBlowsOnlyWhileActiveAndSelfActiveInverts()
    {
        foreach (bool selfActive in new[] { false, true })
        {
            var g = Level.Make("Fan");
            var wind = Level.Make("Wind", "Wind", g);
            var effector = wind.AddComponent<AreaEffector2D>();
            Level.Make("Particles", "Untagged", wind).AddComponent<ParticleSystem>();
            var sound = With<SoundController>(g);
            sound.idleSound = new AudioClip();
            g.AddComponent<Animator>();
            var fan = g.AddComponent<Fan>();
            fan.selfActive = selfActive;
            // Runs a frame, then expects the effector, particles, animator and idle sound to equal
            // on, and the source muted only when off.
            void AssertBlows(bool on)
            {
                Host.Frames();
                Assert.Equal(on, effector.enabled);
                Assert.Equal(on, wind.GetComponentInChildren<ParticleSystem>().isPlaying);
                Assert.Equal(on, g.GetComponent<Animator>().enabled);
                Assert.Equal(on, sound.idleEnabled);
                Assert.Equal(!on, g.GetComponent<AudioSource>().mute);
            }
            // Without selfActive the fan starts still and Activate starts it; with selfActive each
            // state is reversed.
            AssertBlows(selfActive);
            fan.Activate();
            AssertBlows(!selfActive);
            fan.Deactivate();
            AssertBlows(selfActive);
        }
    }

    [Fact]
    public void ATorchFollowsItsSignalsAndSelfActiveInverts()
    {
        var torch = MakeTorch(Level.Make("Torch"));
        var inverted = MakeTorch(Level.Make("Torch"), true);
        Host.Frames();
        Assert.False(Lit(torch));
        Assert.True(Lit(inverted));
        // A second Activate keeps the torch lit; on the inverted torch Activate puts flame and
        // idle sound out and Deactivate relights it.
        torch.Activate();
        torch.Activate();
        inverted.Activate();
        Assert.True(Lit(torch));
        Assert.True(torch.GetComponent<SoundController>().idleEnabled);
        Assert.False(Lit(inverted));
        Assert.False(inverted.GetComponent<SoundController>().idleEnabled);
        torch.Deactivate();
        inverted.Deactivate();
        Assert.False(Lit(torch));
        Assert.True(Lit(inverted));
    }

    [Fact]
    public void APlatformTurnsWhileActiveUpToItsLimit()
    {
        RotatingPlatform Make(bool clockwise, float maxAngle)
        {
            var g = Level.Make("Platform");
            g.AddComponent<Rigidbody2D>();
            var p = g.AddComponent<RotatingPlatform>();
            p.speed = 50f;
            p.clockwise = clockwise;
            p.maxAngle = maxAngle;
            return p;
        }
        var limited = Make(true, 10f);
        var free = Make(false, 0f);
        var body = limited.GetComponent<Rigidbody2D>();
        Host.Frames();
        // Spin set while inactive is cleared by the next frame.
        body.angularVelocity = 30f;
        Host.Frames();
        Assert.Equal(0f, body.angularVelocity);
        float start = body.rotation;
        limited.Activate();
        free.Activate();
        // At speed 50 each platform turns one degree per frame: the clockwise one loses 5 degrees
        // over five frames and stops at its 10 degree limit, while the free one, maxAngle 0,
        // reaches 15 and holds once deactivated.
        Host.Frames(5);
        Assert.Equal(start - 5f, body.rotation, 3);
        Host.Frames(10);
        Assert.Equal(start - 10f, body.rotation, 3);
        Assert.Equal(15f, free.GetComponent<Rigidbody2D>().rotation, 3);
        free.Deactivate();
        Host.Frames(5);
        Assert.Equal(15f, free.GetComponent<Rigidbody2D>().rotation, 3);
    }

    [Fact]
    public void ObjectSoundsPlayIdleHitAndActivationAndHushWhenPausedOrOff()
    {
        var manager = Level.Make("LevelManager").AddComponent<LevelManager>();
        var g = Level.Make("Crate");
        var body = g.AddComponent<Rigidbody2D>();
        var sound = With<SoundController>(g);
        sound.idleSound = new AudioClip();
        sound.hitSound = new AudioClip { length = .1f };
        sound.activationSound = new AudioClip();
        var source = g.GetComponent<AudioSource>();
        var other = Level.Make("Wall");
        Host.Frames();
        Assert.Equal(sound.idleSound, source.clip);
        Assert.True(source.loop && source.isPlaying);

        // A hit at rest keeps the idle clip; at speed 2 the hit clip plays, and idle is back six
        // frames later, past the clip's .1 length.
        g.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Assert.Equal(sound.idleSound, source.clip);
        body.velocity = new Vector2(2f, 0f);
        g.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Assert.Equal(sound.hitSound, source.clip);
        Host.Frames(6);
        Assert.Equal(sound.idleSound, source.clip);
        sound.Activate();
        Assert.Equal(sound.activationSound, source.clip);

        // Pausing mutes the source and unpausing restores it; with Sound off it stays muted and a
        // hit no longer changes the clip.
        manager.paused = true;
        Host.Frames();
        Assert.True(source.mute);
        manager.paused = false;
        Host.Frames();
        Assert.False(source.mute);
        PlayerData.Instance.Sound = false;
        Host.Frames();
        Assert.True(source.mute);
        g.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        Assert.Equal(sound.activationSound, source.clip);
    }
}
