using UnityEngine;

/// <summary>
/// The level camera's script, as far as the other scripts use it: the real time between frames, so
/// animations run while Time.timeScale is 0, whether the game is over, and unpausing.
/// </summary>
public class CameraScript : MonoBehaviour
{
    /// <summary>
    /// Real seconds since the last frame, kept up to date by Update.
    /// </summary>
    public static float FakeDeltaTime;
    public static bool GameIsOver;

    private float lastFrameTime;

    private void Awake()
    {
        lastFrameTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        FakeDeltaTime = Time.realtimeSinceStartup - lastFrameTime;
        lastFrameTime = Time.realtimeSinceStartup;
    }

    public static void UnpauseGame()
    {
        Time.timeScale = 1f;
    }
}
