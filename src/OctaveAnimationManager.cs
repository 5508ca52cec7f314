/*
 * Picks which Octave animation clip plays and cross-fades between clips by priority. Start must
 * run before SetAnimation, because it fetches the Animation component and starts the OctaveIdle
 * clip that currentanimation tracks.
 */
using UnityEngine;
[RequireComponent(typeof(Animation))]
public class OctaveAnimationManager : MonoBehaviour {
	private Animation animationman;
	private AnimationClip currentanimation;
	private float animationstart;

	// Use this for initialization
	void Start () {
		animationman = GetComponent<Animation> ();
		animationstart = Time.time;
		currentanimation = animationman.GetClip ("OctaveIdle");
		animationman.Play (currentanimation.name);
	}

	/// <summary>
	/// Once OctaveDeath is current, every request is ignored.
	/// </summary>
	public void SetAnimation (string name, float duration){
		if (currentanimation.name.Equals ("OctaveDeath")) {
				}
		else
		{
			// When nothing is playing, any clip can start except a repeated OctaveJump.
			if (animationman.isPlaying == false){
				bool equals = (currentanimation.name.Equals ("OctaveJump") && name.Equals ("OctaveJump"));
				if (equals == false){
					currentanimation = animationman.GetClip (name);
					animationman.CrossFade (name);
				}
			}
			else{
				if (name.Equals ("OctaveDeath")){
					if (name!= currentanimation.name){
						currentanimation = animationman.GetClip (name);
						animationman.CrossFade (name);
					}
				}
				else if (name.Equals("OctaveJump") || name.Equals ("OctaveHurt")){
					if (name!= currentanimation.name){
						currentanimation = animationman.GetClip (name);
						animationman.CrossFade (name);
					}
				}
				else{
					// While death, jump or hurt is playing, ordinary clips cannot interrupt it. An
					// ordinary clip requested again is restarted with Play instead of cross-faded.
					if (!currentanimation.name.Equals ("OctaveDeath") &&
					    !currentanimation.name.Equals ("OctaveJump") &&
					    !currentanimation.name.Equals ("OctaveHurt"))
				
					{
						if (!currentanimation.name.Equals (name)){
							currentanimation = animationman.GetClip (name);
							animationman.CrossFade (name);
						}
						else{
							currentanimation = animationman.GetClip (name);
							animationman.Play (name);
						}
					}
				}

			}
		}
	}
}
