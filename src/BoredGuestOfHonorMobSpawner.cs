/*
 * Keeps up to enemiesfromthisspawner enemies alive, with at most five slots, and fills one empty
 * slot every spawnrate seconds.
 */
using UnityEngine;

public class BoredGuestOfHonorMobSpawner : MonoBehaviour {
	public GameObject enemy;
	/// <summary>
	/// Starts at 0, so the first spawn comes once Time.time passes spawnrate.
	/// </summary>
	private float lastspawn;
	public float spawnrate; // in seconds
	public int enemiesfromthisspawner;
	
	private GameObject enemy1;
	private GameObject enemy2;
	private GameObject enemy3;
	private GameObject enemy4;
	private GameObject enemy5;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(lastspawn + spawnrate < Time.time) {
			SpawnMob ();
			lastspawn = Time.time;
		}
	}
	
	/// <summary>
	/// Fills only the first empty slot, checked in order, and sets the new enemy's aggroradius to
	/// 200. A destroyed enemy compares equal to null in Unity, so its slot is refilled. For
	/// example, with a limit of 3, enemy1 alive and enemy2 destroyed, enemy2 is respawned.
	/// </summary>
	private void SpawnMob() {
		if(enemiesfromthisspawner>0) {
			if(enemy1==null) {
				enemy1 = (GameObject)Instantiate(enemy,this.transform.position,Quaternion.identity);
				enemy1.GetComponent<Enemy1>().aggroradius = 200;
			}
			else if(enemiesfromthisspawner>1) {
				if(enemy2==null) {
					enemy2 = (GameObject)Instantiate(enemy,this.transform.position,Quaternion.identity);
					enemy2.GetComponent<Enemy1>().aggroradius = 200;
				}
				else if(enemiesfromthisspawner>2) {
					if(enemy3==null) {
						enemy3 = (GameObject)Instantiate(enemy,this.transform.position,Quaternion.identity);
						enemy3.GetComponent<Enemy1>().aggroradius = 200;
					}
					else if(enemiesfromthisspawner>3) {
						if(enemy4==null) {
							enemy4 = (GameObject)Instantiate(enemy,this.transform.position,Quaternion.identity);
							enemy4.GetComponent<Enemy1>().aggroradius = 200;
						}
						else if(enemiesfromthisspawner>4) {
							if(enemy5==null) {
								enemy5 = (GameObject)Instantiate(enemy,this.transform.position,Quaternion.identity);
								enemy5.GetComponent<Enemy1>().aggroradius = 200;
							}
						}
					}
				}
			}
		}

	}
	
	void OnDrawGizmos() {
        // Draws the enemy spawn at where the spawner is.
        Gizmos.DrawIcon(this.transform.position, "exclamationmark2.png");
    }
}
