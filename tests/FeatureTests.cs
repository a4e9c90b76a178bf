/*
 * Plays the game through commands and frames and checks each feature from outside the scripts. The
 * features are scene loads and quits, the intro text, walking, jumping, planet gravity, the follow
 * camera, paint and pieces, puzzle reset, the end of a puzzle and of the game, and pausing. Every
 * test loads the level with "send Menu Play" and reads results through the helpers it inherits
 * from Play. Waits count 60 Hz frames, so one wait just short of a script's delay and another just
 * past it bracket the moment a change happens.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each thing the game does.
/// </summary>
public class FeatureTests : Play
{
    [Fact]
    public void MainMenu_PlayLoadsTheLevel_QuitAndGameExitQuit()
    {
        // The handler is removed in finally because Application.quitting is static and would
        // otherwise keep counting in later tests.
        int quits = 0;
        Action quit = () => quits++;
        Application.quitting += quit;
        try
        {
            // Quitting from the menu only raises the event here, so the level still loads next.
            Do("send Menu Quit", "send Menu Play");
            Assert.Equal("Level", Scenes.Current);
            Assert.NotNull(Scenes.Find("Player"));
            // The pause menu starts inactive, so its quitgame message can reach a script only
            // after P has turned it on.
            Do("key P", "send PauseMenu quitgame");
        }
        finally
        {
            Application.quitting -= quit;
        }
        // Two quits: one from the menu and one from the pause menu.
        Assert.Equal(2, quits);
    }

    [Fact]
    public void OpeningText_ShownWithText0_HiddenAfter3Point5Seconds()
    {
        // 3.4 s is 204 frames and the later 0.2 s brings the total to 216 frames, 3.6 s,
        // bracketing the hide at 3.5 s.
        Do("send Menu Play", "wait 3.4");
        Assert.True(Scenes.Find("IntroText").activeSelf);
        Assert.Equal(new[] { "text_0" }, Get<Animator>("IntroText").Triggers);
        Do("wait 0.2");
        Assert.False(Scenes.Find("IntroText").activeSelf);
    }

    [Fact]
    public void Walking_AlongThePlanetsSurface_WithTheWalkSound_StopsOnRelease()
    {
        Do("send Menu Play");
        // Engine.Press is called directly so the key stays held across the frames run next.
        Engine.Press(KeyCode.RightArrow);
        Program.Frames(10);
        Vector2 velocity = Player.rb.velocity;
        Vector2 gravity = Physics2D.gravity;
        Assert.True(velocity.x > 0 && velocity.y < 0, "clockwise from the top of the planet: " + velocity);
        // A zero dot product with gravity means the walk goes along the planet's surface, neither
        // toward it nor away from it.
        Assert.Equal(0, velocity.x * gravity.x + velocity.y * gravity.y, 3);
        Assert.Equal("walk", Player.playerAudio.clip.name);
        Assert.True(Player.playerAudio.isPlaying);
        Engine.Release(KeyCode.RightArrow);
        Program.Frames(2);
        AssertAt(0, 0, Player.rb.velocity);
        // Both arrows held, then both released in the same frame: the player stops too.
        Engine.Press(KeyCode.RightArrow);
        Program.Frames(2);
        Engine.Press(KeyCode.LeftArrow);
        Program.Frames(2);
        Engine.Release(KeyCode.RightArrow);
        Engine.Release(KeyCode.LeftArrow);
        Program.Frames(2);
        AssertAt(0, 0, Player.rb.velocity);
    }

    [Fact]
    public void Jumping_PushesAwayFromThePlanet_NoSecondJumpInTheAir()
    {
        Do("send Menu Play", "wait 0.1", "key UpArrow");
        // Rigidbody2D here applies no gravity, so the velocity keeps the jump's (0, 10). The next
        // assert shows a second press in the air added nothing.
        AssertAt(0, 10, Player.rb.velocity);
        Assert.Equal("jump", Player.playerAudio.clip.name);
        Do("key UpArrow");
        AssertAt(0, 10, Player.rb.velocity);
        // Walking and stopping brings the vertical speed back to zero: the next jump is allowed.
        Do("key LeftArrow", "key UpArrow");
        Vector2 velocity = Player.rb.velocity;
        // After the walk the direction changes with the player's place on the planet, so only the
        // length, jumpForce 10, is checked.
        Assert.Equal(10, Math.Sqrt(velocity.x * velocity.x + velocity.y * velocity.y), 3);
        // With the planet to the side, a jump has no vertical speed but is still in the air.
        Player.rb.velocity = Vector2.zero;
        Player.transform.position = new Vector3(5, 0, 0);
        Do("wait 0.05", "key UpArrow", "key UpArrow");
        // At (5, 0) up is +x. A second jump would have given (20, 0), so the in-air check cannot
        // rest on the vertical speed alone.
        AssertAt(10, 0, Player.rb.velocity);
    }

    [Fact]
    public void PlanetGravity_PointsAtTheCurrentPlanet_AndTurnsTheSprite()
    {
        Do("send Menu Play", "wait 0.05");
        // Gravity is a unit vector from the player at (0, 5) toward Planet1 at the origin.
        AssertAt(0, -1, Physics2D.gravity);
        Do("touch Planet2", "wait 0.05");
        Assert.Same(Scenes.Find("Planet2").transform, Player.currentPlanet);
        // From the player at (0, 5) to Planet2 at (40, 0) the direction is (40, -5). Its length is
        // about 40.31, so the unit vector is about (0.992, -0.124).
        double length = Math.Sqrt(40 * 40 + 5 * 5);
        AssertAt((float)(40 / length), (float)(-5 / length), Physics2D.gravity);
        // atan2(5, -40) is about 172.87 degrees, so the sprite's angle is about 82.87.
        Assert.Equal(Math.Atan2(5, -40) * 180 / Math.PI - 90, Player.playerSprite.eulerAngles.z, 3);
    }

    [Fact]
    public void FollowCamera_FollowsClamped_TurnsAfterEnableRotation_TakesThePuzzlesLimits()
    {
        Do("send Menu Play", "wait 0.05");
        Assert.Equal(-10, Position("Main Camera").z);
        Do("send Main Camera EnableRotation", "key RightArrow 3");
        Vector3 player = Position("Player");
        // At a small x the player is inside the -3 to 3 limits, so the camera sits right on it.
        AssertAt(player.x, player.y, Position("Main Camera"));
        Assert.NotEqual(0, Player.playerSprite.eulerAngles.z);
        Assert.Equal(Player.playerSprite.eulerAngles.z, Get<Transform>("Main Camera").eulerAngles.z, 3);
        Do("send Fade EnableNextPuzzle", "send Main Camera UpdateCameraLimits", "wait 0.02");
        // The player is still near x 0, but puzzle 2's limits clamp the camera to 37, which is 40
        // - 3.
        Assert.Equal(37, Position("Main Camera").x);
    }

    [Fact]
    public void PaintPickup_SetsFuel_HidesTheBucket_MarksItCollected()
    {
        Do("send Menu Play", "touch Bucket1");
        // Picking up the bucket sets the fuel to 15.
        Assert.Equal(15, Fuel);
        Assert.False(Scenes.Find("Bucket1").activeSelf);
        Assert.True(GameplaySettings.BucketCollected);
    }

    [Fact]
    public void PaintingPieces_CountsCorrectPieces_UntilMaxPieces_NothingBeforeTheBucket()
    {
        Do("send Menu Play", "touch Piece1A");
        Assert.Equal(0, GameplaySettings.CurrentPieces);
        Assert.Empty(Get<Animator>("Piece1A").Triggers);
        Do("touch Bucket1", "touch Piece1A");
        // Painting the first piece takes the fuel from 15 to 10.
        Assert.Equal(10, Fuel);
        Assert.Equal(1, GameplaySettings.CurrentPieces);
        Assert.Equal(new[] { "DoHighlight" }, Get<Animator>("Piece1A").Triggers);
        Assert.False(Get<PiecesController>("Puzzle1").allPiecesCollected);
        Do("touch Piece1B");
        // Piece1B is the second correct piece, which reaches puzzle 1's MAX_PIECES of 2.
        Assert.True(Get<PiecesController>("Puzzle1").allPiecesCollected);
        Assert.True(Get<PiecesController>("Puzzle1").PlayerWin);
    }

    [Fact]
    public void OutOfPaint_ResetsThePuzzle_AndFadesFromWhiteOver1Point25Seconds()
    {
        Do("send Menu Play", "touch Bucket1", "touch Piece1A", "touch Piece1C", "touch Piece1C");
        // The walk to Planet2 comes before the touch of Piece1B, so the reset has to bring both
        // the place and the planet back.
        Do("touch Planet2", "key RightArrow 3", "touch Piece1B");
        AssertAt(0, 5, Position("Player"));
        Assert.Same(Scenes.Find("Planet1").transform, Player.currentPlanet);
        Assert.True(Scenes.Find("Bucket1").activeSelf);
        Assert.Equal(0, GameplaySettings.CurrentPieces);
        Assert.False(GameplaySettings.BucketCollected);
        Assert.Contains("ResetPiece", Get<Animator>("Piece1C").Triggers);
        Do("wait 0.1");
        // After 0.1 s of a 1.25 s fade from alpha 1, a steady fade is at about 0.92.
        Assert.InRange(Alpha, 0.9f, 0.95f);
        Do("wait 1.2");
        // 1.3 s have now passed, more than the 1.25 s the fade takes.
        Assert.Equal(0, Alpha);
        // Every piece is paintable again, the one that ran out of paint too.
        Do("touch Bucket1", "touch Piece1A", "touch Piece1B");
        Assert.Equal(2, GameplaySettings.CurrentPieces);
    }

    [Fact]
    public void EndOfLevel_StopsThePlayer_PositionsThePieces_PlaysTheirSound()
    {
        Do("send Menu Play", "touch Bucket1", "touch Piece1A", "touch Piece1B", "key RightArrow 3", "touch Goal1");
        Assert.False(Player.PlayerCanMove);
        AssertAt(0, 0, Player.rb.velocity);
        Assert.Equal(new[] { "PositionPieces" }, Get<Animator>("Pieces1").Triggers);
        Assert.Equal("pieces", Get<AudioSource>("Goal1").clip.name);
        Assert.True(Get<AudioSource>("Goal1").isPlaying);
    }

    [Fact]
    public void NextPuzzle_MovesEverythingToPuzzle2_AndEndOfLevelCameraReloadsIt()
    {
        Do("send Menu Play", "touch Bucket1", "touch Piece1A", "send Fade EnableNextPuzzle");
        Assert.Equal(1, GameplaySettings.PuzzleIndex);
        // The move to puzzle 2 happens between 0.95 s and 1.05 s after the message.
        Do("wait 0.95");
        AssertAt(0, 5, Position("Player"));
        Do("wait 0.1");
        AssertAt(40, 5, Position("Player"));
        AssertAt(40, 5, Position("Main Camera"));
        Assert.Same(Scenes.Find("Planet2").transform, Player.currentPlanet);
        Assert.Equal(37, Get<FollowPlayer>("Main Camera").MinPosition);
        Assert.Equal(43, Get<FollowPlayer>("Main Camera").MaxPosition);
        Assert.Equal(0, GameplaySettings.CurrentPieces);
        Assert.False(GameplaySettings.BucketCollected);
        Assert.InRange(Alpha, 0.95f, 1f);
        // With 1.05 s already passed, the text appears between 3.95 s and 4.15 s after the
        // message.
        Do("wait 2.9");
        Assert.False(Scenes.Find("Text2").activeSelf);
        Do("wait 0.2");
        Assert.True(Scenes.Find("Text2").activeSelf);
        Assert.Equal(0, Alpha);
        Assert.Equal(new[] { "text_2" }, Get<Animator>("Text2").Triggers);
        Do("wait 3.5");
        Assert.False(Scenes.Find("Text2").activeSelf);

        // The index stays 1 and the player is put back at (40, 5), so the camera's message reloads
        // the current puzzle.
        Do("key LeftArrow 5", "send Main Camera EnableNextPuzzle", "wait 1.1");
        AssertAt(40, 5, Position("Player"));
        Assert.Equal(1, GameplaySettings.PuzzleIndex);
    }

    [Fact]
    public void EndOfGame_CameraGoesToTheEndTarget_PlayerStays_EndGameAfter7Seconds()
    {
        Do("send Menu Play", "send Fade EnableNextPuzzle", "wait 1.1", "send Fade EnableEndOfGame", "wait 1.1");
        Assert.Equal(2, GameplaySettings.PuzzleIndex);
        Assert.Same(Scenes.Find("EndTarget").transform, Get<FollowPlayer>("Main Camera").target);
        Assert.Equal(0, Get<FollowPlayer>("Main Camera").MinPosition);
        // For the end target the limits widen to 0 to 200.
        Assert.Equal(200, Get<FollowPlayer>("Main Camera").MaxPosition);
        AssertAt(100, 0, Position("Main Camera"));
        AssertAt(40, 5, Position("Player"));
        // 1.1 s has passed since EnableEndOfGame, so 5.8 more makes 6.9 s and the next 0.2 s makes
        // 7.1 s, bracketing 7 s.
        Do("wait 5.8");
        Assert.Empty(Get<Animator>("Main Camera").Triggers);
        Do("wait 0.2");
        Assert.Equal(new[] { "EndGame" }, Get<Animator>("Main Camera").Triggers);
    }

    [Fact]
    public void Pause_FreezesTimeAndWaitingCoroutines_UntilDoPauseGame()
    {
        Do("send Menu Play", "wait 1", "key P");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Scenes.Find("PauseMenu").activeSelf);
        // At timeScale 0 the frames skip FixedUpdate and the bodies' moves, so held keys leave the
        // player at (0, 5), and the 5 s wait adds no game time.
        Do("key RightArrow 10", "wait 5");
        AssertAt(0, 5, Position("Player"));
        Assert.True(Scenes.Find("IntroText").activeSelf);
        Do("send PauseMenu DoPauseGame", "wait 2.4");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Scenes.Find("IntroText").activeSelf);
        // About 1 s before the pause and 2.4 s after it fall short of the intro's 3.5 s. The next
        // 0.2 s passes it, so the paused seconds did not count.
        Do("wait 0.2");
        Assert.False(Scenes.Find("IntroText").activeSelf);
    }
}
