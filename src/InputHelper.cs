/*
 * Static queries over the touches reported for the current frame: whether any touch began, stayed
 * still or ended, and how many began.
 */
using UnityEngine;

public class InputHelper {
	/// <summary>
	/// The private constructor blocks instances, so every member is used statically.
	/// </summary>
	private InputHelper() {
		
	}
	
	public static bool AnyTouchHasBegan() {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				return true;
			}
		}
		return false;
	}
	
	public static bool AnyTouchHasStayed() {
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Stationary) {
				return true;
			}
		}
		return false;
	}
	
	public static bool AnyTouchHasEnded() {
		foreach (Touch touch in Input.touches) {
			// A canceled touch counts as ended, so callers treat both phases alike.
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
				return true;
			}
		}
		return false;
	}
	
	public static int NumberOfTouchesBegan() {
		int cnt = 0;
		foreach (Touch touch in Input.touches) {
			if (touch.phase == TouchPhase.Began) {
				cnt++;
			}
		}
		return cnt;
	}
}
