using UnityEngine;
using Xunit;

// The tests share the engine's static world, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads the Gameplay scene of the example, as the start does, and steps it.</summary>
public static class Game
{
    public const KeyCode A = KeyCode.A, D = KeyCode.D;

    /// <summary>The scene, loaded, with the start screen gone and time running.</summary>
    public static void Start()
    {
        Engine.Reset();
        GameplayScene.Register();
        Engine.LoadScene("Gameplay");
        Engine.Step(125);
    }

    public static void Seconds(float seconds, params KeyCode[] keys)
    {
        Engine.Step((int)(seconds * 60), keys);
    }

    /// <summary>Steps frames until the condition holds, at most the given seconds; false if it never does.</summary>
    public static bool Until(System.Func<bool> condition, float seconds, params KeyCode[] keys)
    {
        for (int i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            Engine.Step(keys);
        }
        return condition();
    }

    /// <summary>The tutorial done, as if its lines had been read.</summary>
    public static void SkipTutorial()
    {
        Until(() => Player.Instance.mTutorialDialogManager.IsFinished, 30);
    }

    public static T Enemy<T>(int root = 0) where T : BaseEnemy
    {
        return GameplayScene.EnemyRoots[root].GetComponentInChildren<T>();
    }
}

/// <summary>Fails a test in which a script threw, as Unity would have logged it and gone on.</summary>
public abstract class SceneTest : System.IDisposable
{
    public void Dispose()
    {
        Assert.Empty(Engine.Errors);
    }
}
