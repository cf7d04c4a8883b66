/*
 * Checks the level through the Level helpers: each test acts with keys, frames and trigger
 * messages, then asserts on velocities, transforms, animator triggers and the timer and board
 * text. Expected numbers are derived from step, one frame being 1/64 of a second.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;
using static Level;

// One class, as the scene and the keyboard are shared.
public class LevelTests
{
    const string header = "Noobs that are still better than you\n\t";

    /// <summary>
    /// xUnit makes a new instance per test, so each test starts from a fresh server and load, with
    /// one frame played to run Awake and Start.
    /// </summary>
    public LevelTests()
    {
        server = new LeaderboardServer().address;
        Load();
        Play(1);
    }

    [Fact]
    public void EachCharacterRunsAndHopsOnItsOwnKeysAndOnlyOnTheGround()
    {
        Hold("d", 4);
        Hold("leftArrow", 2);
        Hold("w");
        Hold("upArrow");
        peepee.transform.position = poopoo.transform.position = new Vector3(0, 3);
        Hold("w");
        Hold("upArrow");
        // After 4 frames of d, peepee's x velocity is 10 * step * 4 = 0.625, and poopoo's after 2
        // frames of leftArrow is -8 * step * 2 = -0.25; y stays 5 from the ground hops, as the
        // presses at y 3 add nothing.
        Assert.Equal(new Vector2(10 * step * 4, 5), Velocity(peepee));
        Assert.Equal(new Vector2(-8 * step * 2, 5), Velocity(poopoo));
    }

    [Fact]
    public void TheFollowerEasesTowardPeepee()
    {
        Vector2 before = follower.transform.position;
        Play(1);
        // One frame eases the follower 3 * step, about 0.047, of the way to peepee.
        Assert.Equal(Vector2.Lerp(before, peepee.transform.position, 3 * step), (Vector2)follower.transform.position);
    }

    [Fact]
    public void BothAtTheGoalWithEveryCoinCollectedStopTheTimer()
    {
        // Either character may take a coin; the name entry appears only once both characters have
        // gone.
        Touch(peepee, coin);
        Touch(peepee, goal, "OnTriggerStay2D");
        Assert.True(peepee.activeSelf);
        Touch(poopoo, lastCoin);
        Assert.Empty(GameObject.FindGameObjectsWithTag("coin"));
        Touch(peepee, goal, "OnTriggerStay2D");
        Play(1);
        Assert.False(peepee.activeSelf);
        Assert.False(nameEntry.activeSelf);
        Touch(poopoo, goal, "OnTriggerStay2D");
        Play(1);
        Assert.False(poopoo.activeSelf);
        Assert.True(nameEntry.activeSelf);
        Assert.Equal("00:00:03", time.text);
    }

    [Fact]
    public void AHazardSetsDeadOnTheCharactersOrItsParentsAnimatorAndRestartReloads()
    {
        Touch(peepee, hazard);
        Touch(poopoo, hazard);
        Assert.Equal("dead", peepee.GetComponent<Animator>().trigger);
        Assert.Equal("dead", body.GetComponent<Animator>().trigger);
        var stale = new[] { peepee.GetComponent<Rigidbody2D>(), poopoo.GetComponent<Rigidbody2D>() };
        peepee.GetComponent<Collector>().Restart();
        Assert.Null(peepee.GetComponent<Animator>().trigger);
        Hold("w");
        Hold("upArrow");
        Assert.All(stale, rigidbody => Assert.Equal(new Vector2(), rigidbody.velocity));
    }

    [Fact]
    public void TheTrapdoorCollapsesTowardItsLeftEdgeAndGrowsBack()
    {
        var doorScript = trapdoor.GetComponent<HledaSeDory>();
        doorScript.SwitchOpen();
        Play(1);
        // One open frame shrinks the width of 4 by 4 * step and moves the centre left by half
        // that, so the left edge stays at 8 - 4 / 2 = 6.
        Assert.Equal(8 - 2 * step, trapdoor.transform.position.x, 4);
        Assert.Equal(4 - 4 * step, trapdoor.transform.localScale.x, 4);
        doorScript.SwitchOpen();
        Play(1);
        Assert.Equal(8 - 2 * step * (1 - step), trapdoor.transform.position.x, 4);
    }

    [Fact]
    public void TheLeverHoldsTheDoorOpenPastSixtyDegrees()
    {
        lever.GetComponent<HingeJoint2D>().jointAngle = 75;
        Play(1);
        // Likewise on y: the bottom edge stays at 2 - 4 / 2 = 0.
        Assert.Equal(2 - 2 * step, door.transform.position.y, 4);
        Assert.Equal(4 - 4 * step, door.transform.localScale.y, 4);
        lever.GetComponent<HingeJoint2D>().jointAngle = 30;
        Play(1);
        Assert.Equal(2 - 2 * step * (1 - step), door.transform.position.y, 4);
    }

    [Fact]
    public void ConfirmNamePostsTheTimeUnderTheNameAndStartsAgain()
    {
        // With the constructor's frame this makes 64 frames, one second, shown as minutes, seconds
        // and hundredths.
        Play(63);
        Assert.Equal("00:01:00", time.text);
        wizard.End();
        Assert.Equal(header, board.text);
        var input = nameEntry.GetComponent<TMPro.TMP_InputField>();
        input.text = "a b/c";
        wizard.ConfirmName(input);
        Play(1);
        Assert.Equal("00:00:01", time.text);
        leaderboards.GetLeaderboard();
        Play(1);
        Assert.Equal(header + "a b/c - 00:01:00\n\t", board.text);
    }

    [Fact]
    public void TheBoardListsThePostedTimesFastestFirstAndKeepsTheHeaderWhenUnreachable()
    {
        // Times are in milliseconds: 90000 shows as 01:30:00 and 1500 as 00:01:50, listed fastest
        // first.
        leaderboards.PostTime(90000, "slow");
        leaderboards.PostTime(1500, "fast");
        leaderboards.GetLeaderboard();
        Assert.Equal(header, board.text);
        Play(1);
        Assert.Equal(header + "fast - 00:01:50\n\tslow - 01:30:00\n\t", board.text);
        var errors = new StringWriter();
        Console.SetError(errors);
        // Port 1 is expected to refuse, so the board keeps its header and the failure goes to
        // standard error.
        leaderboards.server = "http://localhost:1";
        leaderboards.GetLeaderboard();
        Play(1);
        Assert.Equal(header, board.text);
        Assert.NotEmpty(errors.ToString());
    }
}
