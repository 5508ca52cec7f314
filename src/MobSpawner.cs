/*
 * Keeps at most one enemy from this spawner alive. Every spawnrate seconds it instantiates the
 * prefab at the SpawnLocation child if the previous one is gone and enemiesfromthisspawner is
 * above zero, so counts above one change nothing.
 */
using UnityEngine;

public class MobSpawner : MonoBehaviour {

	public GameObject enemy;
	private float lastspawn;
	public float spawnrate;// in seconds
	public int enemiesfromthisspawner;

	private GameObject enemy1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(lastspawn + spawnrate < Time.time)
		{
			SpawnMob();
			lastspawn = Time.time;
		}
	}
	
	void SpawnMob()
	{
		if(enemiesfromthisspawner>0 && enemy1 == null)
        {
			enemy1 = (GameObject)Instantiate(enemy, transform.FindChild("SpawnLocation").position, Quaternion.identity);
		}
	}
	
	void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "exclamationmark2.png");
    }
}
