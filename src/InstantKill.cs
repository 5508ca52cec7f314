using UnityEngine;

public class InstantKill : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
	}

	/// <summary>
	/// Applies 10000 damage to Octave or to anything carrying Enemy1. Other colliders are ignored.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.name.Equals ("Octave")){
		other.GetComponent<OctaveStatus>().Damage (10000);
		}else{
		Enemy1 enemy = other.GetComponent<Enemy1>();
			if(enemy != null){
			enemy.Damage (10000);
			}
		}
	}
	
	
}
