/*
 * On a click, checks the player in with Heyzap; does nothing in the editor.
 */
using UnityEngine;

public class HeyzapCheckin : MonoBehaviour
{
    void OnClick()
    {
        if (Application.isEditor) { return; }

        HeyzapLib.checkin();
    }
}
