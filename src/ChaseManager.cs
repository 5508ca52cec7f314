/*
 * Runs a timed chase. StartChase records the start time, Update deals fatal damage to Octave once
 * chaseseconds of game time have passed, and EndChase stops the chase before that. While a chase
 * runs, OnGUI draws a countdown label and a full-screen overlay that flips between the two
 * textures of one of nine pairs. The pair is chosen by the fraction of the time limit used so far.
 * StartChase and EndChase also start and stop a Stopwatch.
 */
using UnityEngine;

public class ChaseManager : MonoBehaviour
{
	/// <summary>
	/// Set by StartChase and cleared by EndChase or when time runs out; this flag gates both Update
	/// and OnGUI.
	/// </summary>
	bool chaseunderway;
	public float chaseseconds;
	float chasestart;

	//The GUITextures and variables for the graduation display
	public Texture t1_1;
	public Texture t1_2;

	public Texture t2_1;
	public Texture t2_2;

	public Texture t3_1;
	public Texture t3_2;

	public Texture t4_1;
	public Texture t4_2;

	public Texture t5_1;
	public Texture t5_2;

	public Texture t6_1;
	public Texture t6_2;

	public Texture t7_1;
	public Texture t7_2;

	public Texture t8_1;
	public Texture t8_2;

	public Texture t9_1;
	public Texture t9_2;



	public float timespeed = 10f;
	Texture currenttexture;

	float lastswitch;
	/// <summary>
	/// Seconds between flips of the overlay within the current texture pair.
	/// </summary>
	public float switchtime;
	public System.Diagnostics.Stopwatch sp;
	public GUIStyle guistyle;
	// Use this for initialization
	void Start ()
	{
		// StartChase and EndChase call into this, so both need Start to have run first.
		sp = new System.Diagnostics.Stopwatch();
	}
	
	// Update is called once per frame

	//if the loss condtion of run-out-of-time has occured, Octave takes fatal damage.
	void Update ()
	{
		if(chaseunderway==true)
		{
			// This limit and the label in OnGUI both count scaled game time.
			if(chasestart+chaseseconds<Time.time)
			{
				GameObject.Find("Octave").GetComponent<OctaveStatus>().Damage(10000);
				// Clearing the flag stops the damage repeating every frame and removes the
				// overlay.
				chaseunderway = false;
			}
		}
	}


	void OnGUI()
	{
		// Unity draws OnGUI scripts with a higher depth behind those with a lower one, so this
		// overlay sits under lower-depth GUI.
		GUI.depth = 20;
		if(chaseunderway)
		{
			// The split into minutes and seconds is recombined below into whole elapsed seconds.
			// Example: with chaseseconds 90 and 75.4 s elapsed, seconds is 15 and minutes is 1,
			// giving a total of 75 and the label "15".
			int seconds = (int)(Time.time - chasestart) % 60;
			int minutes = (int)(Time.time - chasestart) / 60;

			seconds +=  minutes*60;


			seconds = (int)chaseseconds - seconds;

			string s = seconds.ToString();


			float percent;

			// Each tenth of the limit selects the next texture pair. For example, 40 s of a 90 s
			// chase gives about 0.44, which selects t5. Everything from 0.8 upward uses t9.
			percent = (Time.time - chasestart)/chaseseconds;



			if(percent < 0.1f)
			{
				// Every band follows this pattern: flip once switchtime has passed since the last
				// flip. On entering a new band, the current texture matches neither texture of
				// that band's pair, so the first flip picks the _1 texture.
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t1_1)
					{
						currenttexture = t1_2;
					}
					else
					{
						currenttexture = t1_1;
					}
				}

			}
			else if(percent < 0.2f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t2_1)
					{
						currenttexture = t2_2;
					}
					else
					{
						currenttexture = t2_1;
					}
				}


			}
			else if(percent < 0.3f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t3_1)
					{
						currenttexture = t3_2;
					}
					else
					{
						currenttexture = t3_1;
					}
				}


			}
			else if(percent < 0.4f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t4_1)
					{
						currenttexture = t4_2;
					}
					else
					{
						currenttexture = t4_1;
					}
				}

			}
			else if(percent < 0.5f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t5_1)
					{
						currenttexture = t5_2;
					}
					else
					{
						currenttexture = t5_1;
					}
				}

			}
			else if(percent < 0.6f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t6_1)
					{
						currenttexture = t6_2;
					}
					else
					{
						currenttexture = t6_1;
					}
				}

			}
			else if(percent < 0.7f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t7_1)
					{
						currenttexture = t7_2;
					}
					else
					{
						currenttexture = t7_1;
					}
				}
			}
			else if(percent < 0.8f)
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t8_1)
					{
						currenttexture = t8_2;
					}
					else
					{
						currenttexture = t8_1;
					}
				}

			}
			else 
			{
				if(lastswitch+switchtime<Time.time)
				{
					lastswitch = Time.time;
					if(currenttexture == t9_1)
					{
						currenttexture = t9_2;
					}
					else
					{
						currenttexture = t9_1;
					}
				}
			}

			GUI.DrawTexture (new Rect (0, 0, Screen.width, Screen.height), currenttexture, ScaleMode.StretchToFill);

			// The label is 120 px wide, centred horizontally, 100 px from the top.
			GUI.Label(new Rect (Screen.width/2 - 60 , 100, 120, 100), s, guistyle);



		}
	}




	public void StartChase()
	{
		chaseunderway = true;
		chasestart = Time.time;
		sp.Start();
	}

	public void EndChase()
	{
		// Neither currenttexture nor lastswitch is reset, so a later chase starts from their
		// leftover values.
		chaseunderway = false;
		sp.Stop();
	}

}
