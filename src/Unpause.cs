/*
 * On click, unpauses the game and clears PauseIcon.InsidePauseIcon.
 */
using UnityEngine;

public class Unpause : MonoBehaviour {
	void OnClick() {
		CameraScript.UnpauseGame();
		PauseIcon.InsidePauseIcon = false;
	}
}
