using UnityEngine;

/// <summary>
/// this script makes it so you can easily call 1 function at runtime to play any animation on a component. The benefit is that you don't need to
/// worry about whether Time.timeScale is zero. This Centralizes control of animation speed.
/// </summary>
[RequireComponent(typeof(Animation)), AddComponentMenu("DarkTonic/Animation/ZeroAnimation")]
public class ZeroAnimation : MonoBehaviour {
	#region Script Variables
	/// <summary>
	/// Holds the state of the clip last started by PlayAnimation. It stays null until that method
	/// runs, so Update depends on isPlaying being set only after it.
	/// </summary>
	AnimationState currState;
    Animation anim;
	#endregion
	
	#region Custom variables
	bool isPlaying;

    float _accumTime = 0f;
    #endregion

	#region MonoBehaviour functions
    /// <summary>
    /// Awake and Start both fetch the component, so the reference is in place whether the object is
    /// created or spawned from a pool.
    /// </summary>
    void Start() { AwakeOrSpawned(); }

    void Awake() { AwakeOrSpawned(); }

    protected void AwakeOrSpawned() {
        this.anim = (Animation)gameObject.GetComponent(typeof(Animation));
    }

    void OnDespawned() {
        if (anim.isPlaying) {
            anim.Stop();
        }
    }

	void Update() {
        if (this.isPlaying) {
            this.AnimationUpdate();
        }
	}
	#endregion

	#region Animation Functions
    /// <summary>
    /// Advances by FakeDeltaTime rather than Time.deltaTime so clips keep moving while timeScale is
    /// zero. Example: length 2s, accumulated 0.5s gives normalizedTime 0.25. Nothing stops or wraps
    /// at 1.
    /// </summary>
    void AnimationUpdate() {

        _accumTime += CameraScript.FakeDeltaTime;

        currState.normalizedTime = (_accumTime / currState.length);
    }
	/// <summary>
	/// Plays the animation given in parameter
	/// </summary>
	/// <param name="animName"></param>
	public void PlayAnimation(string animName) {
        // Resets the clock before restarting, or the new clip would begin partway through.
        _accumTime = 0f;
		
		if (anim.isPlaying) {
			anim.Stop();
		}
		
		anim.Play(animName);
		currState = anim[animName];
        currState.normalizedTime = 0f;
		isPlaying = true;
	}
	
	/// <summary>
	/// Stops the current animation
	/// </summary>
	public void StopAnimation() {
		isPlaying = false;
		if (anim.isPlaying) {
			anim.Stop();
		}
	}

	
	#endregion
}
