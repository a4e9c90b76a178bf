using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example afresh in the menu, with GameplaySettings cleared, and plays it as the engine
/// would: through the example's commands, or frames while a key is held.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        GameplaySettings.PuzzleIndex = 0;
        GameplaySettings.CurrentPieces = 0;
        GameplaySettings.BucketCollected = false;
        Scenes.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Assert.Null(Program.Run(command));
        }
    }

    protected static T Get<T>(string name) where T : Component
    {
        return Scenes.Find(name).GetComponent<T>();
    }

    protected static Vector3 Position(string name)
    {
        return Scenes.Find(name).transform.position;
    }

    protected static PlayerMovement Player
    {
        get { return Get<PlayerMovement>("Player"); }
    }

    protected static int Fuel
    {
        get { return Get<FuelManager>("Player").Fuel; }
    }

    protected static float Alpha
    {
        get { return Get<UnityEngine.UI.Image>("Fade").color.a; }
    }

    protected static void AssertAt(float x, float y, Vector3 position)
    {
        Assert.Equal(x, position.x, 3);
        Assert.Equal(y, position.y, 3);
    }

    protected static void AssertAt(float x, float y, Vector2 vector)
    {
        AssertAt(x, y, new Vector3(vector.x, vector.y, 0));
    }
}
