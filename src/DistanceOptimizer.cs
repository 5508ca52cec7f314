/*
 * Every updatetime seconds, switches an enemy's renderers, animation, animation manager and motor
 * on or off depending on whether Octave is within renderdistance. It switches the enemy's Enemy1
 * and AIPathFinder on or off depending on whether Octave is within aidistance.
 */
using UnityEngine;

public class DistanceOptimizer : MonoBehaviour {
	
	public float updatetime;
	private float lastupdate;
	public float renderdistance;
	public float aidistance;

	// Use this for initialization
	void Start () {
		lastupdate = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if(lastupdate + updatetime < Time.time) {
			
			SkinnedMeshRenderer[] renderers = this.gameObject.GetComponentsInChildren<SkinnedMeshRenderer>();
			CharacterMotor mover = this.gameObject.GetComponent<CharacterMotor>();
			Enemy1 enemy = this.gameObject.GetComponent<Enemy1>();
			AIPathFinder pathfinder = this.gameObject.GetComponent<AIPathFinder>();
			Animation animation = this.gameObject.GetComponentInChildren<Animation>();
			EnemyAnimationManager manager = this.gameObject.GetComponentInChildren<EnemyAnimationManager>();
			
			if(IsOctaveWithinRadius(renderdistance)) {
				// The animation, animation manager and motor are set inside the renderer loop, so
				// when the children have no SkinnedMeshRenderer they keep their current state.
				foreach(Renderer ren in renderers) {
					ren.enabled = true;
					
					animation.enabled = true;
					manager.enabled = true;
					
					mover.enabled = true;
				}
			}
			else {
				foreach(Renderer ren in renderers) {
					ren.enabled = false;
					
					animation.enabled = false;
					manager.enabled = false;
					
					mover.enabled = false;
				}
			}
			
			// This radius is checked separately, so depending on the two distances an enemy can be
			// drawn with its AI off, or the reverse.
			if(IsOctaveWithinRadius(aidistance)) {
				enemy.enabled = true;
				pathfinder.enabled = true;
			}
			else {
				enemy.enabled = false;
				pathfinder.enabled = false;
			}
			lastupdate = Time.time;
		}
	}
	
	public bool IsOctaveWithinRadius(float radius) {
		GameObject octave = GameObject.Find("Octave");
		
		Vector3 thispos = this.transform.position;
		Vector3 pos = octave.transform.position;
		
		// Full 3D distance with a strict test, so Octave exactly at the radius counts as outside.
		float distance = Mathf.Sqrt((pos.x - thispos.x)*(pos.x - thispos.x) + (pos.y - thispos.y)*(pos.y - thispos.y) + (pos.z - thispos.z)*(pos.z - thispos.z));
		
		
		if(distance < radius) {
			return true;
		}
		
		return false;
	}
}
