/*
 * Maps gameplay states to clip names on the legacy Animation component and cross-fades to them.
 * playAnimation stores the state in currAnim, which Zombie reads to restore after a hit, then
 * starts the matching clip unless it is already playing. Attack picks one of two clips at random,
 * and Hit alternates between two.
 */
using UnityEngine;

// File doesn't follow standard naming convention, to make it easier to search in project explorer
public class ZombieAnimationHandler : MonoBehaviour
{

	enum AvailableAnimations
	{
		idle,
		shamble,
		walk,
		fallToFace,
		beginToCrawl,
		crawl,
		standUp,
		fallBack,
		hit1,
		hit2,
		attack1,
		attack2,
		run,
		refpose,
        zombieRun
	}

	public enum AnimState
	{
		Walk,
		Running,
		Attack,
		Hit,
		Die,
		Idle,
		Shamble,
		FallToFace,
		Crawl,
		Stand,
	}

	/// <summary>
	/// Updated on every playAnimation call, even when the clip is already playing and is not
	/// restarted.
	/// </summary>
	public AnimState currAnim;
	private string prevState = "idle";

	/**
	 * Pass the state to play; it is stored as the current state
	 * and its clip is cross-faded in unless it is already playing
	 */
	public void playAnimation( AnimState anim ) {
				currAnim = anim;
				switch (anim) {
				case AnimState.Idle:
						if (!animation.IsPlaying ("idle")) {
							animation.CrossFade ("idle", 0.3f);
						}
						break;
				case AnimState.Running:
						if (!animation.IsPlaying ("run")) {
							animation.CrossFade ("run", 0.3f);
						}
						break;
				case AnimState.Shamble:
						if (!animation.IsPlaying ("shamble")) {
							animation.CrossFade ("shamble", 0.3f);
						}
						break;
				case AnimState.Walk:
						if (!animation.IsPlaying ("walk")) {
							animation.CrossFade ("walk", 0.3f);
						}
						break;
				case AnimState.Attack:
						// Range(0,100) gives 0 to 99, so 51 to 99 pick attack1 and 0 to 50 pick
						// attack2.
						string attackType = "attack" + ((Random.Range (0,100) > 50)? 1 :2);
						if (!animation.IsPlaying (attackType)) {
							// Attacks, hits and falls use a 0.1 s fade, shorter than the 0.3 s
							// used for idle, run, shamble, walk and standing up.
							animation.CrossFade (attackType, 0.1f);
						}
						break;
				case AnimState.Hit:
						// hit2 is used only while hit1 is playing; if both are playing, nothing
						// changes.
						if (!animation.IsPlaying ("hit1")) {
							animation.CrossFade ("hit1", 0.1f);
						} else if (!animation.IsPlaying ("hit2")) {
							animation.CrossFade ("hit2", 0.1f);
						}
						break;
				case AnimState.Die:
						if (!animation.IsPlaying ("fallBack")) {
							animation.CrossFade ("fallBack", 0.1f);
						}
						break;
				case AnimState.FallToFace:
						if (!animation.IsPlaying ("fallToFace")) {
							animation.CrossFade ("fallToFace", 0.1f);
						}
						break;
				case AnimState.Crawl:
						if (!animation.IsPlaying ("crawl")) {
							animation.CrossFade ("crawl", 0.1f);
						}
						break;
				case AnimState.Stand:
						if (!animation.IsPlaying ("standUp")) {
							animation.CrossFade ("standUp", 0.3f);
						}
						break;
		}
	}

	void recoverHit() {
		// prevState is only set to "idle" in this class, so this plays the idle clip.
		animation.Play (prevState);
		Debug.Log ("After Hit Animation is" + animation.clip.name);
	}

}
