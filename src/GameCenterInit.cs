/*
 * Starts local-user authentication on Awake; the callback takes no action on either result.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour {

    void Awake() {
        Social.localUser.Authenticate(HandleAuthenticated);
    }

    void HandleAuthenticated(bool success) {
        if (!success) {
            return;
        }
    }
}
