/*
 * Draws the in-game overlay on every GUI pass. It shows a full-screen warning that blinks between
 * two images for each of Octave's low-HP tiers, the recital's note keys sliding up from the bottom
 * centre, and an icon with a remaining count for each spell on cooldown at the bottom left.
 * Octave's OctaveStatus and RecitalStart's RecitalCombat are looked up by name on every call, so
 * both objects must exist while this is enabled. lastswitch and currenttexture carry the blink
 * state from one call to the next.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIDisplay : MonoBehaviour {
	
	public Texture lowhp1;
	public Texture lowhp2;
	public Texture verylowhp1;
	public Texture verylowhp2;
	public Texture criticalhp1;
	public Texture criticalhp2;	
	
	public Texture key1;
	public Texture key2;
	public Texture key3;
	public Texture key4;
	
	public Texture CDsimple;
	public Texture CDpetrify;
	public Texture CDlullaby;
	public Texture CDlight;
	public Texture CDshield;
	public Texture CDabsorb;
	
	public int cooldownCounter;
	public float cooldownSize;
	public float cooldownTextPosX;
	public float cooldownTextPosY;
	public GUIStyle numberFont;
	
	public Texture guiMenuButtons;
	public float slidetime;
	/// <summary>
	/// Time of the last image swap or tier entry, compared against switchinginterval to pace the
	/// blinking.
	/// </summary>
	float lastswitch;
	public float switchinginterval;
	/// <summary>
	/// The overlay now shown, or null above 30 HP. Its value also tells which tier was active on
	/// the previous call.
	/// </summary>
	Texture currenttexture;
	
	// Use this for initialization
	void Start () {
		lastswitch = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI() {
		GUI.depth = 1;
		OctaveStatus octavehpscript = GameObject.Find("Octave").GetComponent<OctaveStatus>();
		RecitalCombat recitalscript = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>();
		
		int octhp = octavehpscript.HP;
		// Tiers are tested from lowest up with inclusive bounds, so 10 HP is critical and 25 HP is
		// low.
		if(octhp <= 10){ //critical hp
			// Entering a tier from another tier, or from none, starts on the first image and
			// restarts the timer, so each tier opens with a full interval.
			if(currenttexture != criticalhp1 && currenttexture != criticalhp2){
				lastswitch = Time.time;
				currenttexture = criticalhp1;
			}else{
				// Swaps at most once per interval. With switchinginterval 0.5, a swap at t=3.0
				// allows the next one only after t=3.5.
				if(lastswitch + switchinginterval < Time.time){
					if(currenttexture.Equals(criticalhp1)){
						currenttexture = criticalhp2;
					}else{
						currenttexture = criticalhp1;
					}
					lastswitch = Time.time;
				}
			}
		}else if(octhp <= 20){ //very low hp
			if(currenttexture != verylowhp1 && currenttexture != verylowhp2){
				lastswitch = Time.time;
				currenttexture = verylowhp1;
			}else{
				if(lastswitch + switchinginterval < Time.time){
					if(currenttexture.Equals(verylowhp1)){
						currenttexture = verylowhp2;
					}else{
						currenttexture = verylowhp1;
					}
					lastswitch = Time.time;
				}
			}
		}else if(octhp <= 30){ //low hp
			if(currenttexture != lowhp1 && currenttexture != lowhp2){
				lastswitch = Time.time;
				currenttexture = lowhp1;
			}else{
				if(lastswitch + switchinginterval < Time.time){
					if(currenttexture.Equals(lowhp1)){
						currenttexture = lowhp2;
					}else{
						currenttexture = lowhp1;
					}
					lastswitch = Time.time;
				}
			}
		}else{ //normal hp
			currenttexture = null;
		}
		
		if(currenttexture != null){
			GUI.DrawTexture(new Rect (0, 0, Screen.width, Screen.height), currenttexture, ScaleMode.StretchToFill);
		}
		
		//DRAW NODES
		
		List<Node> nodesequence = recitalscript.nodesequence;
		List<float> nodetimes = recitalscript.nodesequencetimes;
		// Keys run left to right from 220 px left of centre, each 100 px wide with a 10 px gap,
		// starting just below the bottom edge.
		Vector2 startingpos = new Vector2(Screen.width/2-220, Screen.height);
		Texture nextnode = key1;
		for(int i = 0; i < nodesequence.Count; i++){
			Node curnode = nodesequence[i];
			// A node outside C to F keeps the previous key's texture, or key1 for the first.
			switch(curnode){
			case Node.C: nextnode = key1;
				break;
			case Node.D: nextnode = key2;
				break;
			case Node.E: nextnode = key3;
				break;
			case Node.F: nextnode = key4;
				break;
			}
			float tstart = nodetimes[i];
			float currenty;
			// The rise grows linearly over slidetime and then holds at 100. With slidetime 0.5 and
			// tstart 10, at Time.time 10.25 the key sits 50 px up, showing 50 of its 160 px.
			if(tstart + slidetime < Time.time){
				currenty = 100f;
			}else{
				currenty = (Time.time - tstart)/slidetime*100f;
			}
			GUI.DrawTexture(new Rect(startingpos.x, startingpos.y-currenty, 100, 160), nextnode, ScaleMode.StretchToFill);
			startingpos.x += 110;
		}
		// Icon size scales with screen height. cooldownSize 0.1 on a 1080 px screen gives 108 px
		// icons whose bottom meets the screen's bottom edge.
		int spellDrawSize = (int) (Screen.height*cooldownSize);	
		Vector2 pos = new Vector2(20, Screen.height-spellDrawSize);
		// Only spells on cooldown get an icon. Each shown icon shifts the next right by its size
		// plus 10 px, in the order Absorb, Shield, Light, Lullaby, Petrify, Simple Spell.
		if(recitalscript.Absorboncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDabsorb, ScaleMode.StretchToFill);
			// cooldownCounter is overwritten for each icon shown, so after the call it holds the
			// last icon's value.
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Absorb");
			// The number is offset by fractions of the icon size, so cooldownTextPosX 0.5 starts
			// it halfway across.
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		if(recitalscript.Shieldoncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDshield, ScaleMode.StretchToFill);
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Shield");
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		if(recitalscript.Lightoncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDlight, ScaleMode.StretchToFill);
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Light");
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		if(recitalscript.Lullabyoncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDlullaby, ScaleMode.StretchToFill);
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Lullaby");
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		if(recitalscript.Petrifyoncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDpetrify, ScaleMode.StretchToFill);
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Petrify");
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		if(recitalscript.Simplespelloncd){
			GUI.DrawTexture (new Rect (pos.x, pos.y, spellDrawSize, spellDrawSize), CDsimple, ScaleMode.StretchToFill);
			cooldownCounter = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().GetCooldownForSpell ("Simple Spell");
			GUI.Label (new Rect (pos.x+spellDrawSize*cooldownTextPosX, pos.y+spellDrawSize*cooldownTextPosY, spellDrawSize, spellDrawSize), cooldownCounter.ToString (), numberFont);
			pos.x += spellDrawSize+10;
		}
		
	}
	
}
