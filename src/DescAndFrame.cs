/*
 * Draws a menu page: a frame plus, for the combo tied to this object's name, either its
 * description texture if the player has learnt it or a question mark if not. The learnt state is
 * read from the Repertoire list of RecitalCombat on the RecitalStart object on every OnGUI call.
 */
using UnityEngine;
using System.Collections.Generic;

public class DescAndFrame : MonoBehaviour {
	public float descriptionPosX;
	public float descriptionPosY;
	public float descriptionResizeX;
	public float descriptionResizeY;

	public Texture frame;
	public Texture description;
	public Texture questionmark;

	private string combo;

	// Use this for initialization
	void Start () {
		// Any other object name leaves combo null; Equals(null) is false for every entry, so the
		// question mark is shown.
		switch(gameObject.name){
		case "MenuDissonance":
			combo = "Simple Spell";
			break;
		case "MenuFinale":
			combo = "Absorb";
			break;
		case "MenuFortissimo":
			combo = "Petrify";
			break;
		case "MenuLegato":
			combo = "Shield";
			break;
		case "MenuNocturne":
			combo = "Lullaby";
			break;
		case "MenuPianissimo":
			combo = "Light";
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		// Integer arithmetic is used. For a width of 1024 this gives x = 22528/100 = 225 and a
		// frame width of 4096/7 = 585.
		GUI.DrawTexture(new Rect((Screen.width*22/100), (Screen.height*1/30), (Screen.width*4/7), (Screen.height*95/100)), frame);

		Texture t = questionmark;

		List<Combo> RepList = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().Repertoire;
		foreach(Combo c in RepList)
		{
			if(c.name.Equals(this.combo))
			{
				Debug.Log("The combo " + combo + " is " + c.learnt);
				if(c.learnt == true)
				{
					t = description;
					break;
				}
			}
		}

		Debug.Log("Combo active is " + combo);



		// The four fields are fractions of screen size; for example, 0.3 gives 30% of the width.
		GUI.DrawTexture(new Rect(Screen.width*descriptionPosX, Screen.height*descriptionPosY, Screen.width*descriptionResizeX, Screen.height*descriptionResizeY), t);
	}
}
