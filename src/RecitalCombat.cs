/*
 * Turns note button presses into spell casts. Update records each pressed note with its time and
 * plays its sound. When five notes are held, or the left mouse button is clicked, Update hands the
 * sequence to PerformCombo and clears it. PerformCombo looks for a learnt Combo with exactly that
 * note order, checks that spell's cooldown flag, stamps its cast time and asks the Octave object's
 * OctaveRecitalSpawner to spawn it by name. Cooldown flags are recomputed at the top of every
 * Update from the last-cast times.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


public class RecitalCombat : MonoBehaviour {
	
	public Texture2D wheeltexture;
	public float spinspeed = 0.4f;
	public float recitingtimelimit = 60f;
	
	private bool currentlyreciting;
	private float beginspintime;
	private Node currentselectednode;
	
	/// <summary>
	/// Notes of the recital in progress, in press order; nodesequencetimes holds the Time.time of
	/// each press at the same index.
	/// </summary>
	public List<Node> nodesequence;
	public List<float> nodesequencetimes;
	
	private int centerwheelx;
	private int centerwheely;
	public float indicatorradius = 300;
	private List<Combo> repertoire;
	
	//Combat recital cooldowns:
	private float lastsimplespell = -100;
	private float lastpetrify = -100;
	private float lastlullaby = -100;
	private float lastlight = -100;
	private float lastshield = -100;
	private float lastabsorb = -100;
	/// <summary>
	/// Cooldown lengths in seconds. Last-cast times start at -100, so at startup every spell whose
	/// cooldown is under 100 seconds is ready.
	/// </summary>
	public float simplespellcooldown;
	public float petrifycooldown;
	public float lullabycooldown;
	public float lightcooldown;
	public float shieldcooldown;
	public float absorbcooldown;
	private bool simplespelloncd;
	private bool petrifyoncd;
	private bool lullabyoncd;
	private bool lightoncd;
	private bool shieldoncd;
	private bool absorboncd;
	
	//Node sounds
	public AudioClip csound;
	public AudioClip dsound;
	public AudioClip esound;
	public AudioClip fsound;
	public AudioClip gsound;
	
	//wheeltextures:
	public Texture2D cwheel;
	public Texture2D dwheel;
	public Texture2D ewheel;
	public Texture2D fwheel;
	public Texture2D gwheel;
	
	//Getters:
	public bool Currentlyreciting{
		get{return currentlyreciting;}
	}
	
	public List<Combo> Repertoire{
		get{return repertoire;}
		set{repertoire = value;}
	}
	
	public bool Simplespelloncd{
		get{return simplespelloncd;}
	}
	
	public bool Petrifyoncd{
		get{return petrifyoncd;}
	}
	
	public bool Lullabyoncd{
		get{return lullabyoncd;}
	}
	
	public bool Lightoncd{
		get{return lightoncd;}
	}
	
	public bool Shieldoncd{
		get{return shieldoncd;}
	}
	
	public bool Absorboncd{
		get{return absorboncd;}
	}
	
	// Use this for initialization
	void Awake () {
		// Built in Awake rather than Start, so the repertoire already exists when other components
		// call LearnCombo or read Repertoire from their own Start.
		repertoire = new List<Combo>();
		FillRepertoire();
	}
	
	void Start () {
		nodesequence = new List<Node>();
		nodesequence = new List<Node>();
		// Screen centre in pixels, by integer division; a 1280 by 720 screen gives 640 and 360.
		centerwheelx = Screen.width/2;
		centerwheely = Screen.height/2;
	}
	
	// Update is called once per frame
	void Update () {
		// Refreshing the flags first means a combo submitted later in this frame is checked
		// against the current time.
		UpdateAttackCooldowns();
		// The else-if chain records at most one note per frame; only C, D, E and F have buttons.
		if(Input.GetButtonDown("NodeC")){
			currentlyreciting = true;
			currentselectednode = Node.C;
			PlaySoundForNote(currentselectednode);
			nodesequence.Add(currentselectednode);
			nodesequencetimes.Add(Time.time);
		} else if(Input.GetButtonDown("NodeD")){
			currentlyreciting = true;
			currentselectednode = Node.D;
			PlaySoundForNote(currentselectednode);
			nodesequence.Add(currentselectednode);
			nodesequencetimes.Add(Time.time);
		}else if(Input.GetButtonDown("NodeE")){
			currentlyreciting = true;
			currentselectednode = Node.E;
			PlaySoundForNote(currentselectednode);
			nodesequence.Add(currentselectednode);
			nodesequencetimes.Add(Time.time);
		}else if(Input.GetButtonDown("NodeF")){
			currentlyreciting = true;
			currentselectednode = Node.F;
			PlaySoundForNote(currentselectednode);
			nodesequence.Add(currentselectednode);
			nodesequencetimes.Add(Time.time);
		}
		
		// Both submission paths clear the notes and their times together, so the two lists stay
		// aligned by index.
		if(nodesequence.Count >= 5) {
			currentlyreciting = false;
			PerformCombo(nodesequence);
			nodesequence.Clear();
			nodesequencetimes.Clear();
		}
		// Clicking with no notes submits an empty sequence, which matches the learnt Simple Spell
		// combo.
		if(Input.GetMouseButtonDown(0)){
			currentlyreciting = false;
			PerformCombo(nodesequence);
			nodesequence.Clear();
			nodesequencetimes.Clear();
		}
	}
	
	void UpdateAttackCooldowns(){
		float currentcooldown = simplespellcooldown;
		float lastcast = lastsimplespell;
		// Strict less-than: with a 5 second cooldown cast at 10, the spell is still on cooldown at
		// exactly 15 and ready just after.
		if(lastcast + currentcooldown < Time.time){
			simplespelloncd = false;
		}else{
			simplespelloncd = true;
		}
		
		currentcooldown = petrifycooldown;
		lastcast = lastpetrify;
		if(lastcast + currentcooldown < Time.time){
			petrifyoncd = false;
		}else{
			petrifyoncd = true;
		}
		
		currentcooldown = lullabycooldown;
		lastcast = lastlullaby;
		if(lastcast + currentcooldown < Time.time){
			lullabyoncd = false;
		}else{
			lullabyoncd = true;
		}
		
		currentcooldown = lightcooldown;
		lastcast = lastlight;
		if(lastcast + currentcooldown < Time.time){
			lightoncd = false;
		}else{
			lightoncd = true;
		}
		
		currentcooldown = shieldcooldown;
		lastcast = lastshield;
		if(lastcast + currentcooldown < Time.time){
			shieldoncd = false;
		}else{
			shieldoncd = true;
		}
		
		currentcooldown = absorbcooldown;
		lastcast = lastabsorb;
		if(lastcast + currentcooldown < Time.time){
			absorboncd = false;
		}else{
			absorboncd = true;
		}
	}
	
	void PlaySoundForNote(Node node){
		AudioSource maincamera = GameObject.Find("Main Camera").GetComponent<AudioSource>();
		switch(currentselectednode){
			case Node.C: maincamera.PlayOneShot(csound);break;
			case Node.D: maincamera.PlayOneShot(dsound);break;
			case Node.E: maincamera.PlayOneShot(esound);break;
			case Node.F: maincamera.PlayOneShot(fsound);break;
			case Node.G: maincamera.PlayOneShot(gsound);break;
			default:Debug.LogError("Unknown Node in UpdateSelectedNode");break;
		}
	}
	
	void UpdateSelectedNode(){
		// Recomputed from scratch each call: starting at C, it advances one node per full
		// spinspeed elapsed, wrapping G to C. With spinspeed 0.4 and 1.0 s elapsed, two steps land
		// on E.
		currentselectednode = Node.C;
		float timespent = Time.time - beginspintime;
		while (timespent > spinspeed){
			timespent -= spinspeed;
			switch(currentselectednode){
				case Node.C: currentselectednode = Node.D;break;
				case Node.D: currentselectednode = Node.E;break;
				case Node.E: currentselectednode = Node.F;break;
				case Node.F: currentselectednode = Node.G;break;
				case Node.G: currentselectednode = Node.C;break;
				default:Debug.LogError("Unknown Node in UpdateSelectedNode");break;
			}
		}
	}
	
	void OnGUI(){
		//For the purpose of the demo there is no need to display the nodeselectionwheel
	}
	
	float GetDegrees(){
		// Each full spinspeed step adds 72 degrees, a fifth of a turn, plus a linear share of the
		// current step; after the -90 shift the result lies from -90 to below 270. With spinspeed
		// 0.4 and 1.0 s elapsed, two steps give 144, the 0.2 s remainder adds 36, and 90 is
		// returned.
		float timespent = Time.time - beginspintime;
		float degrees = 0; //Degrees will rotate the point around the center of the wheel
		while (timespent > spinspeed){
			degrees += 72;
			if(degrees >= 360){
				degrees -= 360;
			}
			timespent -= spinspeed;
		}
		
		degrees += ((timespent/spinspeed)* 72);
		if(degrees >= 360){
			degrees -= 360;
		}
		
		degrees -= 90;
		if(degrees >= 360){
			degrees -= 360;
		}	
		return degrees;
	}
	
	void PerformCombo(List<Node> nodesequence){
		// A match needs the same length, the same note order and the learnt flag.
		foreach (Combo combo in repertoire) {
			if(combo.CombosAreEqual(nodesequence) && combo.learnt){
				OctaveRecitalSpawner ors = GameObject.Find("Octave").GetComponent<OctaveRecitalSpawner>();
				if(ors == null){
					Debug.LogWarning("ORS NULL");
				}else{
					// The cast time is stamped only when the spell is off cooldown, so a blocked
					// attempt does not restart the wait. A name missing from the switch leaves
					// oncd false, so that spell still spawns.
					bool oncd = false;
					switch(combo.name){
						case "Simple Spell": oncd = simplespelloncd;if(!oncd){lastsimplespell = Time.time;}break;
						case "Petrify": oncd = petrifyoncd;if(!oncd){lastpetrify = Time.time;}break;
						case "Lullaby": oncd = lullabyoncd;if(!oncd){lastlullaby = Time.time;}break;
						case "Light": oncd = lightoncd;if(!oncd){lastlight = Time.time;}break;
						case "Shield": oncd = shieldoncd;if(!oncd){lastshield = Time.time;}break;
						case "Absorb": oncd = absorboncd;if(!oncd){lastabsorb = Time.time;}break;
						default : Debug.LogError("Unknown spell");break;
					}
					if(!oncd){
						Debug.Log("Spawning spell:"+combo.name);
						ors.SpawnSpell(combo.name);
					}
				}
			}
		}
	}
	
	public void LearnCombo(string name){
		if(name.Equals("SimpleSpell")){
			//The basic spell is known from the start, so it is not learnt here
		}else{
			// Only the first combo with that exact name is marked learnt; if none matches, an
			// error is logged.
			foreach (Combo combo in repertoire) {
				if(combo.name.Equals(name)){
					combo.LearnCombo();
					return;
				}
			}
			Debug.LogError("Couldn't find ability to learn!");
		}
	}
	
	public void UnlearnCombo(string name){
		foreach (Combo combo in repertoire) {
			if(combo.name.Equals(name)){
				combo.UnlearnCombo();
				return;
			}
		}
		Debug.LogError("Couldn't find ability to learn!");
	}
	
	/// <summary>
	/// Each combo gets its own list because Combo keeps a reference to the list it is given. Only
	/// Simple Spell starts learnt.
	/// </summary>
	public void FillRepertoire(){
		List<Node> nodes = new List<Node>();
		nodes.Add(Node.C);
		nodes.Add(Node.F);
		nodes.Add(Node.D);
		nodes.Add(Node.C);
		repertoire.Add(new Combo("Lullaby", nodes, false));
		
		List<Node> nodes2 = new List<Node>();
		nodes2.Add(Node.D);
		nodes2.Add(Node.F);
		repertoire.Add(new Combo("Petrify", nodes2, false));
		
		List<Node> nodes3 = new List<Node>();
		nodes3.Add(Node.E);
		nodes3.Add(Node.C);
		nodes3.Add(Node.D);
		repertoire.Add(new Combo("Light", nodes3, false));
		
		List<Node> nodes4 = new List<Node>();
		nodes4.Add(Node.C);
		nodes4.Add(Node.C);
		repertoire.Add(new Combo("Shield", nodes4, false));
		
		List<Node> nodes5 = new List<Node>();
		nodes5.Add(Node.F);
		nodes5.Add(Node.C);
		nodes5.Add(Node.C);
		repertoire.Add(new Combo("Absorb", nodes5, false));
		
		List<Node> nodes6 = new List<Node>();
		repertoire.Add(new Combo("Simple Spell", nodes6, true));
	}
	
	public int GetCooldownForSpell(string spellname){
		// Returns remaining seconds rounded up. Last cast 10, cooldown 5 and time 12.3 leave 2.7,
		// truncated to 2 and raised to 3. Once ready, the result is zero or negative.
		float cooldown = 0;
		switch(spellname){
			case "Simple Spell": cooldown = lastsimplespell + simplespellcooldown;break;
			case "Petrify": cooldown = lastpetrify + petrifycooldown;break;
			case "Lullaby": cooldown = lastlullaby + lullabycooldown;break;
			case "Light": cooldown = lastlight + lightcooldown;break;
			case "Shield": cooldown = lastshield + shieldcooldown;break;
			case "Absorb": cooldown = lastabsorb + absorbcooldown;break;
		}
		
		cooldown -= Time.time;
		
		int asint = (int) cooldown;
		
		if(asint < cooldown){
			asint+=1;
		}
		return asint;
	}
}


/// <summary>
/// Pairs a spell name with its note sequence and learnt flag; PerformCombo matches recitals against
/// it.
/// </summary>
public class Combo{
	public string name;
	public List<Node> combosequence;
	public bool learnt;
	
	public Combo(string name, List<Node> combosequence, bool learnt){
		this.name = name;
		this.combosequence = combosequence;
		this.learnt = learnt;
	}
	
	public bool CombosAreEqual(List<Node> combo){
		// Order matters: the Petrify pattern D F matches only D then F.
		if(combo.Count != combosequence.Count){
			return false;
		}else{
			for(int i = 0; i < combo.Count; i++){
				if(combo[i] != combosequence[i]){
					return false;
				}
			}
		}
		return true;
	}

	public void LearnCombo(){
		learnt = true;
	}
	
	public void UnlearnCombo(){
		learnt = false;
	}
}
