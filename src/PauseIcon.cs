using UnityEngine;

/// <summary>
/// The pause icon. InsidePauseIcon is true while a touch is on it; unpausing clears it.
/// </summary>
public class PauseIcon : MonoBehaviour
{
    public static bool InsidePauseIcon;
}
