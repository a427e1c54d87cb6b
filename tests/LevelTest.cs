using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in's scene is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from an empty level: the one before is unloaded.
public abstract class LevelTest
{
    protected LevelTest()
    {
        SceneManager.LoadScene("Test");
        Engine.Step();
    }

    protected static void Steps(int frames)
    {
        for (int i = 0; i < frames; i++)
            Engine.Step();
    }

    protected static void Ground() => Level.Box("Ground", 0f, -1f, 40f, 2f, layer: Level.Ground);
}
