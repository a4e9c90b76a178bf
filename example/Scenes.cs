/*
 * Builds the two scenes in code. Start resets the Engine, installs Build as its scene loader and
 * loads "Menu", and each later SceneManager.LoadScene call comes back into Build with the scene's
 * name. The menu is one object with its menu and exit scripts. The level makes the player, three
 * planets, the camera, the fade, the intro text, two puzzles with an end entry, and the pause
 * menu. It then links their fields with Engine.Set, as loading a saved scene fills serialized
 * fields. Find looks objects up by name in the engine's current scene.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes Unity would load, built in code as a scene load would: "Menu" and "Level".
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The name last passed to Build. It keeps the name even when that scene is unknown and nothing
    /// is built.
    /// </summary>
    public static string Current { get; private set; }

    /// <summary>
    /// Starts afresh in the menu.
    /// </summary>
    public static void Start()
    {
        // Reset comes first, so objects and coroutines from an earlier run are gone before the
        // menu is built.
        Engine.Reset();
        Engine.SceneLoader = Build;
        // The loader must be installed before this call, because the engine hands every load to
        // it.
        SceneManager.LoadScene("Menu");
    }

    public static GameObject Find(string name)
    {
        // Gives the first object in the current scene with exactly that name, inactive ones
        // included, or null. With duplicate names the one made first wins.
        return Engine.Scene.Find(o => o.name == name);
    }

    private static void Build(string name)
    {
        Current = name;
        if (name == "Menu")
        {
            GameObject menu = Make("Menu");
            menu.AddComponent<MainMenu>().levelName = "Level";
            menu.AddComponent<GameExit>();
        }
        else if (name == "Level")
        {
            Level();
        }
        else
        {
            // An unknown name leaves the scene empty, because the engine unloaded the old objects
            // before calling Build. Current still takes the name.
            Debug.Log("Scene '" + name + "' is not in the build");
        }
    }

    /// <summary>
    /// Every object is placed on the z = 0 plane. The default tag matches GameObject's own.
    /// </summary>
    private static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged")
    {
        GameObject item = new GameObject(name);
        item.tag = tag;
        item.transform.position = new Vector3(x, y, 0);
        return item;
    }

    private static void Level()
    {
        // Starts at (0, 5), five units above Planet1 at the origin. That is the same height the
        // puzzle entries use for the player.
        GameObject player = Make("Player", 0, 5, "Player");
        player.AddComponent<Collider2D>();
        player.AddComponent<FuelManager>();
        PlayerMovement movement = player.AddComponent<PlayerMovement>();
        // Both point at the player's own transform, so turning the sprite turns the whole object.
        movement.playerCollider = player.transform;
        movement.playerSprite = player.transform;
        movement.rb = player.AddComponent<Rigidbody2D>();
        movement.rb.gravityScale = 5;
        movement.jumpForce = 10;
        movement.jumpAudio = new AudioClip { name = "jump" };
        movement.movementAudio = new AudioClip { name = "walk" };
        movement.idleAudio = new AudioClip { name = "idle" };
        movement.playerAudio = player.AddComponent<AudioSource>();

        // Planet1 sits at x 0 and Planet2 at x 40, the grounds of puzzles 1 and 2. The asteroid
        // sits at x 8.
        Transform planet1 = Planet("Planet1", 0, "Planeta", movement);
        Transform planet2 = Planet("Planet2", 40, "Planeta", movement);
        // Not tagged "Planeta": the camera does not turn with the player on it.
        Planet("Asteroid", 8, "Untagged", movement);
        // The player begins on Planet1. Touching another planet's trigger is what changes this in
        // the tests.
        movement.currentPlanet = planet1;

        // Tagged MainCamera so that Camera.main finds it. It is made at z 0, yet the tests expect
        // z -10 once frames have run.
        GameObject camera = Make("Main Camera", 0, 5, "MainCamera");
        camera.AddComponent<Camera>();
        Animator cameraAnimator = camera.AddComponent<Animator>();
        camera.AddComponent<AnimateEndCamera>().Set("animator", cameraAnimator);
        FollowPlayer follow = camera.AddComponent<FollowPlayer>();
        follow.target = player.transform;
        follow.main = movement;
        // Limits of 3 either side of x 0, the same values Entry gives puzzle 1.
        follow.Set("minPosition", -3f).Set("maxPosition", 3f).Set("minYPosition", 0f);

        GameObject fade = Make("Fade");
        Image image = fade.AddComponent<Image>();
        // White at alpha 0, so the fade starts invisible.
        image.color = new Color(1, 1, 1, 0);
        fade.AddComponent<FadeManager>().Set("fadeImage", image);

        GameObject intro = Make("IntroText");
        // Starts inactive; in the tests the intro turns it on with the trigger text_0.
        intro.SetActive(false);
        Make("Intro").AddComponent<GameEnable>().Set("textAnimator", intro.AddComponent<Animator>()).Set("textObject", intro);

        // The position in this array is the puzzle index. Entries 0 and 1 are the playable puzzles
        // at x 0 and 40. Entry 2 is the end at x 100, with no ground, pieces or goal.
        GameObject[] puzzles =
        {
            Puzzle("1", 0, planet1, movement, true, true, false),
            Puzzle("2", 40, planet2, movement, true, false),
            Entry("End", 100, null)
        };
        // The end target sits at (100, 0), where the tests expect the camera at the end of the
        // game.
        PuzzleDisplay display = Make("Puzzles").AddComponent<PuzzleDisplay>().Set("puzzles", puzzles)
            .Set("playerMovement", movement).Set("FollowPlayer", follow).Set("player", player.transform)
            .Set("endTarget", Make("EndTarget", 100, 0).transform);
        // These scripts can take the display only after it exists, so these Set calls must follow
        // its creation.
        follow.Set("puzzleDisplay", display);
        camera.AddComponent<EndOfLevelCamera>().Set("puzzleDisplay", display);
        fade.AddComponent<EndOfLevelFade>().Set("puzzleDisplay", display).Set("CameraAnimator", cameraAnimator);

        GameObject pauseMenu = Make("PauseMenu");
        // Made inactive, so messages sent to it find no receiver until P turns it on.
        pauseMenu.SetActive(false);
        pauseMenu.AddComponent<PauseGame>();
        pauseMenu.AddComponent<GameExit>();
        Make("Pause").AddComponent<PauseEnabler>().Set("pauseMenu", pauseMenu);
    }

    private static Transform Planet(string name, float x, string tag, PlayerMovement movement)
    {
        GameObject planet = Make(name, x, 0, tag);
        planet.AddComponent<Collider2D>();
        planet.AddComponent<GravitySwitcher>().mainScript = movement;
        return planet.transform;
    }

    /// <summary>
    /// A puzzle's display settings: camera limits 3 either side of x, player on top of the ground planet.
    /// </summary>
    private static GameObject Entry(string name, float x, Transform ground)
    {
        GameObject text = Make("Text" + name);
        text.SetActive(false);
        GameObject entry = Make("Puzzle" + name);
        // For x 40 this gives limits 37 and 43, a camera at (40, 5, -10) and the player at (40, 5,
        // 0).
        entry.AddComponent<PuzzleDisplaySettings>().Set("minCameraPos", x - 3).Set("maxCameraPos", x + 3)
            .Set("cameraPosition", new Vector3(x, 5, -10)).Set("playerPosition", new Vector3(x, 5, 0))
            .Set("groundPlanet", ground).Set("textAnimator", text.AddComponent<Animator>())
            .Set("textObject", text).Set("textTriggerAnimation", "text_" + name);
        return entry;
    }

    /// <summary>
    /// A puzzle with its bucket, its pieces (A, B, ... correct or not) and its goal.
    /// </summary>
    private static GameObject Puzzle(string name, float x, Transform ground, PlayerMovement movement, params bool[] correct)
    {
        GameObject puzzle = Entry(name, x, ground);
        GameObject bucket = Make("Bucket" + name);
        bucket.AddComponent<Collider2D>();
        bucket.AddComponent<FuelInput>();
        PiecesController controller = puzzle.AddComponent<PiecesController>();
        // The bucket goes in as a one-element array, together with the puzzle's ground planet.
        PuzzleReset reset = puzzle.AddComponent<PuzzleReset>()
            .Set("puzzleDisplaySettings", puzzle.GetComponent<PuzzleDisplaySettings>()).Set("piecesController", controller)
            .Set("player", movement.transform).Set("bucket", new[] { bucket }).Set("groundPlanet", ground)
            .Set("playerMovement", movement);
        PiecesManager[] pieces = new PiecesManager[correct.Length];
        for (int i = 0; i < correct.Length; i++)
        {
            // 'A' + i names the pieces Piece1A, Piece1B and Piece1C for three flags.
            GameObject piece = Make("Piece" + name + (char)('A' + i));
            piece.AddComponent<Collider2D>();
            pieces[i] = piece.AddComponent<PiecesManager>().Set("piecesController", controller).Set("CorrectPiece", correct[i])
                .Set("bucket", bucket).Set("animator", piece.AddComponent<Animator>());
        }
        // Only the true flags count: puzzle 1 (true, true, false) gives 2 and puzzle 2 (true,
        // false) gives 1.
        controller.Set("piecesManager", pieces).Set("MAX_PIECES", Array.FindAll(correct, c => c).Length).Set("puzzleReset", reset);

        GameObject goal = Make("Goal" + name);
        goal.AddComponent<Collider2D>();
        // Each goal gets its own animator object, named "Pieces" plus the puzzle name, and a clip
        // named "pieces".
        goal.AddComponent<EndLevelValidator>().Set("PiecesAnimator", Make("Pieces" + name).AddComponent<Animator>())
            .Set("piecesController", controller).Set("playerMovement", movement)
            .Set("audioSource", goal.AddComponent<AudioSource>()).Set("piecesAnimationSound", new AudioClip { name = "pieces" });
        return puzzle;
    }
}
