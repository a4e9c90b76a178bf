/*
 * Checks painting, goal, reset, fade and camera rules by driving the example through command
 * strings and held keys, and then reading fuel, piece counts, animator triggers, positions and
 * fade alpha. Each test begins from the menu with the settings cleared by Play.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules those features rest on.
/// </summary>
public class RuleTests : Play
{
    [Fact]
    public void Painting_WrongPieceSpendsOnly_PaintedPieceCountsOnce_FuelDownToZeroStillPaints()
    {
        // Piece1C leaves fuel at 10, the count at 0 and no trigger, so it spends and paints
        // nothing here.
        Do("send Menu Play", "touch Bucket1", "touch Piece1C");
        Assert.Equal(10, Fuel);
        Assert.Equal(0, GameplaySettings.CurrentPieces);
        Assert.Empty(Get<Animator>("Piece1C").Triggers);
        // Two touches of Piece1A take fuel from 10 to 5 and the count to 1, so the repeat touch
        // neither spends nor counts again.
        Do("touch Piece1A", "touch Piece1A");
        Assert.Equal(5, Fuel);
        Assert.Equal(1, GameplaySettings.CurrentPieces);
        // Piece1B takes the last 5 fuel down to 0 and still counts.
        Do("touch Piece1B");
        Assert.Equal(0, Fuel);
        Assert.Equal(2, GameplaySettings.CurrentPieces);
    }

    [Fact]
    public void Goal_NothingBeforeAllPieces_NoReplayOnASecondEntry()
    {
        // With one of two pieces painted, Goal1 neither stops the player nor fires a trigger.
        Do("send Menu Play", "touch Bucket1", "touch Piece1A", "touch Goal1");
        Assert.True(Player.PlayerCanMove);
        Assert.Empty(Get<Animator>("Pieces1").Triggers);
        // Two entries after both pieces fire PositionPieces once.
        Do("touch Piece1B", "touch Goal1", "touch Goal1");
        Assert.Equal(new[] { "PositionPieces" }, Get<Animator>("Pieces1").Triggers);
    }

    [Fact]
    public void OutOfPaint_ResetsOnlyThePuzzleWhosePieceRaisedIt()
    {
        Do("send Menu Play", "touch Bucket1", "touch Piece1A", "touch Piece1B", "touch Goal1");
        // The wait of 1.1 s lets the fade's event pass before Bucket2 is touched.
        Do("send Fade EnableNextPuzzle", "wait 1.1", "touch Bucket2");
        Do("touch Piece2B", "touch Piece2B", "touch Piece2B", "key LeftArrow 3", "touch Piece2A");
        // The player ends at (40, 5), Bucket2 stays active and Bucket1 stays off, so only puzzle 2
        // was reset.
        AssertAt(40, 5, Position("Player"));
        Assert.True(Scenes.Find("Bucket2").activeSelf);
        Assert.False(Scenes.Find("Bucket1").activeSelf);
    }

    [Fact]
    public void Fade_InAndOutOverTheDuration_ThenStops()
    {
        Do("send Menu Play");
        FadeManager.Instance.Fade(true, 0.5f);
        Program.Frames(15);
        // After 15 frames alpha is 0.5, half of the 0.5 s fade; 16 more frames end it at exactly
        // 1.
        Assert.Equal(0.5f, Alpha, 2);
        Program.Frames(16);
        Assert.Equal(1, Alpha);
        // A hand-set alpha survives a frame, so the finished fade no longer writes the colour.
        Get<UnityEngine.UI.Image>("Fade").color = new Color(1, 1, 1, 0.3f);
        Program.Frames(1);
        Assert.Equal(0.3f, Alpha);
        FadeManager.Instance.Fade(false, 0.5f);
        Program.Frames(15);
        Assert.Equal(0.5f, Alpha, 2);
        Program.Frames(16);
        Assert.Equal(0, Alpha);
    }

    [Fact]
    public void FollowCamera_ClampedAtBothLimitsAndTheFloor_NoTurningOffAPlaneta()
    {
        Do("send Menu Play");
        bool sawMin = false, sawMax = false, sawFloor = false;
        Engine.Press(KeyCode.RightArrow);
        for (int i = 0; i < 70; i++)
        {
            Program.Frames(1);
            Vector3 player = Position("Player");
            Vector3 camera = Position("Main Camera");
            // The camera tracks x clamped to [-3, 3] and y kept at 0 or above.
            AssertAt(Mathf.Clamp(player.x, -3, 3), Mathf.Max(player.y, 0), camera);
            sawMin |= player.x < -3;
            sawMax |= player.x > 3;
            sawFloor |= player.y < 0;
        }
        Engine.Release(KeyCode.RightArrow);
        // All three flags must be set, or the clamps were never exercised.
        Assert.True(sawMin && sawMax && sawFloor);

        Do("send Main Camera EnableRotation", "touch Asteroid", "key LeftArrow 5");
        Assert.NotEqual(0, Player.playerSprite.eulerAngles.z);
        // The player sprite turns, yet the camera's z angle stays 0.
        Assert.Equal(0, Get<Transform>("Main Camera").eulerAngles.z);
    }
}
