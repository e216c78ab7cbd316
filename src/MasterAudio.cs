using UnityEngine;

/// <summary>
/// The scene's sound player. Each sound is the AudioSource on the child of the MasterAudio object
/// that is named after its SoundType.
/// </summary>
public class MasterAudio : MonoBehaviour
{
    public enum SoundType
    {
        CashCow,
        SmashSuits,
        UpgradeFound,
        TitanPowerUp,
        Hacker,
        Protect,
        RunHuman,
        TirePeelout,
        CrowdScared
    }

    private static MasterAudio current;

    private void Awake()
    {
        current = this;
    }

    public static void PlaySound(SoundType sound)
    {
        SourceOf(sound).Play();
    }

    public static void StopAllOfSound(SoundType sound)
    {
        SourceOf(sound).Stop();
    }

    private static AudioSource SourceOf(SoundType sound)
    {
        return current.transform.FindChild(sound.ToString()).audio;
    }
}
