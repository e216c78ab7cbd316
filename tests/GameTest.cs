using System.Linq;
using UnityEngine;
using Xunit;

// The scripts keep static state and PlayerPrefs, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the stand-in device and the scripts' static state back to a new install before each test.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Debug.Lines.Clear();
        Application.isEditor = false;
        Application.loadedLevel = Scenes.MainMenuScene;
        Time.time = 0f;
        Time.realtimeSinceStartup = 0f;
        Time.timeScale = 1f;
        Screen.width = 960;
        Screen.height = 640;
        Input.touches = new Touch[0];
        CameraScript.GameIsOver = false;
        AchievementHelper.ClearAchievements();
    }

    protected static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static Vector3 Pos(string name)
    {
        return GameObject.Find(name).transform.position;
    }

    protected static int Logged(string start)
    {
        return Debug.Lines.Count(line => line.StartsWith(start));
    }

    protected static string Music()
    {
        AudioSource source = Get<AudioSource>("Main Camera");
        return source.isPlaying ? source.clip.name : "none";
    }

    /// <summary>
    /// Runs frames until the game asks for another scene, or the frames run out.
    /// </summary>
    protected static void RunUntilLevelAsked(int frames, System.Action eachFrame = null)
    {
        for (int i = 0; i < frames && Application.loadedLevel == Scenes.MainMenuScene; i++)
        {
            Engine.Frame();
            if (eachFrame != null) { eachFrame(); }
        }
    }
}
