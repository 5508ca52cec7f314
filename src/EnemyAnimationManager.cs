/*
 * Tracks which clip an enemy's Animation is playing and switches clips by cross-fade, starting
 * from "Idle" in Start.
 */
using UnityEngine;

[RequireComponent( typeof(Animation))]
public class EnemyAnimationManager : MonoBehaviour {
	
	private Animation animationman;
	public AnimationClip currentanimation;
	private float animationstart;
	
	// Use this for initialization
	void Start () {
		animationman=GetComponent<Animation>();
		animationstart=Time.time;
		currentanimation=animationman.GetClip("Idle");
		animationman.Play(currentanimation.name);
	}
	
	/// <summary>
	/// While a clip plays, a current Attack clip is replaced only by a different name. Any other
	/// current clip is cross-faded on every call, even to itself.
	/// </summary>
	public void SetAnimation(string name,float duration) {
		if(!animationman.isPlaying) {
			currentanimation=animationman.GetClip(name);
			animationman.CrossFade(name);
		} else {
			if(currentanimation.name.Equals("Attack")) {
				if(name!=currentanimation.name) {
					currentanimation=animationman.GetClip(name);
					animationman.CrossFade(name);
				}
			} else {
				currentanimation=animationman.GetClip(name);
				animationman.CrossFade(name);
			}
		}
	}
}
