/*
 * xUnit tests that drive a fresh Scene with the same typed lines the program reads. All console
 * output is captured so assertions can look for printed sound, respawn and teleport markers. The
 * tests also inspect player, camera, animator and cursor state directly. Time passes only through
 * "wait" lines, so delays are checked by running up to just before and just after a deadline.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static: all tests stay in this one class, so they run one at a time.
public class GameTests
{
    readonly Scene scene = new();
    readonly StringWriter output = new();

    public GameTests()
    {
        // Console output goes to this test's writer, so the Scene's printouts land here.
        Console.SetOut(output);
    }

    string Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            scene.Line(line);
        }
        var printed = output.ToString();
        // Emptying the writer means each Run returns only the text its own lines printed.
        output.GetStringBuilder().Clear();
        return printed;
    }

    Vector3 Position => scene.player.transform.position;

    [Fact]
    public void StartUnpausesLocksTheCursorAndPlaysTheVoiceLines()
    {
        Assert.Contains("sound: click", Run("start"));
        Assert.False(scene.player.IsPaused);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        Assert.False(Cursor.visible);
        Assert.True(scene.screen.values.ContainsKey("play"));
        // The welcome line plays 5 seconds after start: 4.9 seconds is silent and 0.1 more brings
        // it. The "Cant" line follows 15 seconds after that.
        Assert.DoesNotContain("Welc", Run("wait 4.9"));
        Assert.Contains("Welc", Run("wait 0.1"));
        Assert.DoesNotContain("Cant", Run("wait 14.9"));
        Assert.Contains("Cant", Run("wait 0.1"));
    }

    [Fact]
    public void WalkAndRunPushTheBodyTheWayItFaces()
    {
        // At sensitivity 100, a mouse X of 45 turns the body to yaw 90, so walking pushes along x
        // rather than z.
        Run("start", "mouse 45 0", "w");
        Assert.Equal(0.04f, scene.player.PlayerRB.velocity.x, 3);
        Assert.Equal(0f, scene.player.PlayerRB.velocity.z, 3);
        Assert.Equal(1f, scene.walkWob.values["speed"]);
        // Holding Fire1 while walking raises the push from 0.04 to 0.1 and the animator speed from
        // 1 to 1.5.
        Run("w Fire1");
        Assert.Equal(0.1f, scene.player.PlayerRB.velocity.x, 3);
        Assert.Equal(1.5f, scene.walkWob.values["speed"]);
        // An empty line still runs one frame, with no keys held.
        Run("");
        Assert.Equal(false, scene.walkWob.values["walk"]);
    }

    [Fact]
    public void JumpLeavesTheGroundAndLandsOnceWithNoJumpOrStepInTheAir()
    {
        Assert.Contains("JumpA", Run("start", "Jump"));
        Run("wait 0.2");
        Assert.False(PlayerMovement.Grounded);
        // In the air, neither a jump nor a footstep makes a sound.
        Assert.DoesNotContain("sound", Run("Jump", "step"));
        var landing = Run("wait 2");
        // Splitting on "sound:" and counting the pieces shows exactly two sounds during the fall
        // and landing.
        Assert.Equal(2, landing.Split("sound:").Length - 1);
        Assert.Contains("FallA", landing);
        Assert.True(PlayerMovement.Grounded);
        Assert.Equal(0f, Position.y);
    }

    [Fact]
    public void CancelPausesAndResumesOnlyAfterStart()
    {
        // Before start, Cancel leaves the game paused with the menu hidden.
        Run("Cancel");
        Assert.True(scene.player.IsPaused);
        Assert.False(scene.player.pauseMenu.activeSelf);
        Run("start", "w", "Cancel");
        Assert.True(scene.player.pauseMenu.activeSelf);
        Assert.True(Cursor.visible);
        var held = Position;
        // While paused, holding w for a second leaves the body where it was.
        Run("w", "wait 1");
        Assert.Equal(held, Position);
        Run("Cancel");
        Assert.False(scene.player.pauseMenu.activeSelf);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // A frame with no physics step.
        Input.down.Add("Cancel");
        scene.player.gameObject.SendMessage("Update");
        // Cancel is cleared right after this one Update, so no later frame sees it.
        Input.down.Clear();
        Assert.True(scene.player.IsPaused);
    }

    [Fact]
    public void MouseTurnsTheBodyAndPitchesTheCameraWithinNinetyDegrees()
    {
        Run("mouse 45 0");
        Assert.Equal(90f, scene.player.transform.eulerAngles.y, 3);
        Run("mouse 0 100");
        // A mouse Y of 100 pitches the camera to -90, which Euler angles show as 270. The opposite
        // input stops at +90.
        Assert.Equal(270f, scene.look.transform.eulerAngles.x, 3);
        Run("mouse 0 -100");
        Assert.Equal(90f, scene.look.transform.eulerAngles.x, 3);
        // At sensitivity 50 a mouse X of 1 adds one degree. The turn scales with input times
        // sensitivity.
        Run("sens 50 mouse 1 0");
        Assert.Equal(91f, scene.player.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void FootstepPlaysAWalkOrARunSound()
    {
        Assert.Matches("sound: Step", Run("step"));
        // With Fire1 held, the footstep picks a run clip.
        Assert.Matches("sound: Run", Run("Fire1 step"));
    }

    [Fact]
    public void BossTriggerRaisesTheLevelOnEachEntry()
    {
        Assert.Contains("sound: boss", Run("touch boss", "touch boss"));
        // Each of the two touches raises the boss level by one.
        Assert.Equal(2, scene.boss.GetInteger("level"));
    }

    [Fact]
    public void RespawnMovesTheBodyAboveItsTarget()
    {
        Assert.Contains("RESPAWN", Run("start", "touch respawn"));
        Assert.Equal(-10f, Position.z);
        // The body lands about 2 above the respawn target's height of 5.
        Assert.Equal(7f, Position.y, 1);
    }

    [Fact]
    public void TeleportsMoveTheBodyByTheirOffsetTheTurnOneOnlyInItsYawRange()
    {
        Assert.Contains("TP", Run("start", "touch teleport"));
        Assert.Equal(10f, Position.x);
        Assert.DoesNotContain("TP_RT", Run("touch turn"));
        Assert.Contains("TP_RT", Run("mouse 45 0", "touch turn"));
        Assert.Equal(10f, Position.z, 3);
    }

    [Fact]
    public void CakeWinsAndRollsTheCreditsTwoSecondsLater()
    {
        // Cancel right after the cake does not pause, and the credits wait for time to pass.
        Run("touch cake", "Cancel");
        Assert.False(scene.player.IsPaused);
        Assert.False(scene.screen.values.ContainsKey("credits"));
        Assert.Contains("click", Run("wait 2"));
        Assert.True(scene.boss.values.ContainsKey("reset"));
        Assert.Equal(1, scene.boss.GetInteger("level"));
        Assert.True(scene.screen.values.ContainsKey("credits"));
        Assert.True(Cursor.visible);
        // One frame after the credits start, the game is paused and the body sits at (90, 0, 0).
        Run("");
        Assert.True(scene.player.IsPaused);
        Assert.Equal(new Vector3(90, 0, 0), Position);
    }

    [Fact]
    public void ExitQuitsAndClicks()
    {
        Assert.Contains("click", Run("exit"));
        Assert.False(Application.isPlaying);
        // The flag is static, so it is set back to keep the other tests' Scenes running.
        Application.isPlaying = true;
    }

    [Fact]
    public void TwitterOpensTheStudioPage()
    {
        Assert.Contains("open https://twitter.com/SampleStudio", Run("twitter"));
    }

    [Fact]
    public void TriggersIgnoreAColliderNotTaggedPlayer()
    {
        Run("start", "mouse 45 0");
        // This collider has no "Player" tag but sits under the body, so only the tag tells it
        // apart from the player's collider.
        var other = new GameObject("Rock").AddComponent<Collider>();
        other.transform.parent = scene.player.transform;
        foreach (var name in new[] { "boss", "respawn", "teleport", "turn", "cake" })
        {
            scene.objects[name].SendMessage("OnTriggerEnter", other);
            scene.objects[name].SendMessage("OnTriggerStay", other);
        }
        Assert.DoesNotMatch("sound|RESPAWN|TP", Run(""));
        // No trigger moved the body or made a sound, and pausing is still allowed.
        Assert.Equal(Vector3.zero, Position);
        Assert.True(scene.player.CanPause);
    }
}
