/*
 * Spawns copies of the enemy prefab at its own position every spawnrate seconds and keeps at most
 * enemiesfromthisspawner of them alive at once, with five slots as the ceiling. Each spawned enemy
 * has its Enemy1 aggroradius set to 200.
 */
using UnityEngine;

public class GiantClockMobSpawner : MonoBehaviour {

	public GameObject enemy;
	private float lastspawn;
	public float spawnrate;
	public int enemiesfromthisspawner;
	private GameObject enemy1;
	private GameObject enemy2;
	private GameObject enemy3;
	private GameObject enemy4;
	private GameObject enemy5;
	
	void Start () {
		// Starting 0.2 seconds in the past shortens the first wait to spawnrate minus 0.2 seconds.
		lastspawn=Time.time-0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		if(lastspawn+spawnrate<Time.time) {
			SpawnMob();
			lastspawn=Time.time;
		}
	}
	
	private void SpawnMob() {
		// Fills the first empty slot within the limit, and at most one enemy spawns per call. A
		// slot frees up when its enemy is destroyed, because a destroyed Unity object compares
		// equal to null. Example: with a limit of 3 and enemies 1 and 3 alive, slot 2 is refilled.
		if(enemiesfromthisspawner>0) {
			if(enemy1==null) {
				enemy1=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
				enemy1.GetComponent<Enemy1>().aggroradius=200f;
			} else {
				if(enemiesfromthisspawner>1) {
					if(enemy2==null) {
						enemy2=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
						enemy2.GetComponent<Enemy1>().aggroradius=200f;
					} else {
						if(enemiesfromthisspawner>2) {
							if(enemy3==null) {
								enemy3=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
								enemy3.GetComponent<Enemy1>().aggroradius=200f;
							} else {
								if(enemiesfromthisspawner>3) {
									if(enemy4==null) {
										enemy4=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
										enemy4.GetComponent<Enemy1>().aggroradius=200f;
									} else {
										if(enemiesfromthisspawner>4) {
											if(enemy5==null) {
												enemy5=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
												enemy5.GetComponent<Enemy1>().aggroradius=200f;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position,"exclamationmark2.png");
	}
}
