/*
 * Drives the drone through the host's axis inputs and reads each frame's thrust back from the
 * velocity it adds. Checks the thrust for several stick positions. Checks that on Android the
 * touch axes replace the stick. Checks that a paused or completed level keeps the last accepted
 * thrust.
 */
using UnityEngine;
using Xunit;

public class FlightTests : SceneTest
{
    readonly Level level;
    public FlightTests() => level = new Level();
    Rigidbody2D body => level.drone.GetComponent<Rigidbody2D>();

    // The force of one frame, read off the velocity it adds (mass 1).
    Vector2 Force(float h, float v)
    {
        Host.axes["Horizontal"] = h;
        Host.axes["Vertical"] = v;
        Vector2 before = body.velocity;
        Host.Frames();
        // Pitch is checked against the speed before the frame: at rest it is .8, and a speed of 2
        // gives .9.
        Assert.Equal(.8f + before.magnitude * .05f, level.drone.GetComponent<AudioSource>().pitch, 4);
        return (body.velocity - before) * (1f / Host.frameTime);
    }

    [Fact]
    public void TheAxesLiftAndPushTheDroneAndThePitchFollowsSpeed()
    {
        Assert.Equal(5f, Force(0f, 1f).y, 3);
        Assert.Equal(1.5f, Force(0f, .05f).y, 3);
        Assert.Equal(-1f, Force(0f, -1f).y, 3);
        Vector2 side = Force(1f, .5f);
        Assert.Equal(2.5f, side.x, 3);
        Assert.Equal(2.5f, side.y, 3);
        Assert.True(level.drone.transform.position.y > 0f);
    }

    [Fact]
    public void AndroidReadsTheTouchAxesAndAnEndedOrPausedLevelIgnoresInput()
    {
        Application.platform = RuntimePlatform.Android;
        Host.touchAxes["Vertical"] = 1f;
        Assert.Equal(5f, Force(0f, -1f).y, 3);

        level.manager.paused = true;
        Host.touchAxes["Vertical"] = -1f;
        Assert.Equal(5f, Force(0f, 0f).y, 3);
        level.manager.paused = false;
        level.manager.completed = true;
        Assert.Equal(5f, Force(0f, 0f).y, 3);
    }
}
