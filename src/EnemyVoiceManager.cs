/*
 * Rate-limits enemy voice clips per enemy type and sound kind, so that several enemies of one type
 * don't voice the same line at once. Awake seeds a dictionary of last play times. Each enemy asks
 * CanEnemyPlaySound before playing, and a granted request records the current time, so later
 * requests for that type and sound wait out the cooldown the caller passes in.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyVoiceManager : MonoBehaviour {

	/*Manages so multiple enemies don't talk on top of each other.*/
	
	private Dictionary<string,float> lastoccurencelist;
	
	
	private void Awake() {
		lastoccurencelist=new Dictionary<string,float>();
		// With -999 as the last time, the first request for each key passes at game start for any
		// cooldown below 999 seconds.
		lastoccurencelist.Add("FatAttack", -999f);
		lastoccurencelist.Add("TrampieAttack", -999f);
		lastoccurencelist.Add("RangedAttack", -999f);
		lastoccurencelist.Add("FatHit",	-999f);
		lastoccurencelist.Add("TrampieHit", -999f);
		lastoccurencelist.Add("RangedHit", -999f);
		lastoccurencelist.Add("FatDeath", -999f);
		lastoccurencelist.Add("TrampieDeath", -999f);
		lastoccurencelist.Add("RangedDeath", -999f);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public bool CanEnemyPlaySound(string enemyname,string sound,float nextcooldown) {
		string enemytype=string.Empty;
		// Instances spawned from prefabs carry the "(Clone)" suffix, so both names map to one
		// type. An unknown name leaves enemytype empty, so the key becomes just the sound name.
		switch(enemyname) {
			case "EnemyFat": 
				enemytype="Fat"; 
				break;
			case "EnemyFat(Clone)": 
				enemytype="Fat"; 
				break;
			case "EnemyTrampie": 
				enemytype="Trampie"; 
				break;
			case "EnemyTrampie(Clone)": 
				enemytype="Trampie"; 
				break;
			case "RangedEnemy": 
				enemytype="Ranged"; 
				break;
			case "RangedEnemy(Clone)": 
				enemytype="Ranged"; 
				break;
			default: 
				Debug.LogWarning("Didn't recognize enemyname in EnemyVoiceManager"); 
				break;
				}
		string longkey=string.Empty;
		longkey=enemytype+sound;
		float lastoccurence=0;
		// A key missing from the dictionary leaves lastoccurence at 0, so it passes once Time.time
		// exceeds nextcooldown and is then added. Example: last play at 10 with cooldown 3 is
		// allowed only after Time.time passes 13.
		lastoccurencelist.TryGetValue(longkey, out lastoccurence);
		if(lastoccurence+nextcooldown<Time.time) {
			// Remove before Add replaces the stored time, since Add throws on a key that is
			// already present.
			lastoccurencelist.Remove(longkey);
			lastoccurencelist.Add(longkey, Time.time);
			return true;
		}
		return false;
	}
}
