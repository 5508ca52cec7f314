/*
 * Each test loads a level with Play.Start, moves Octave with Play.Stand, advances play with
 * Play.Run and then checks enemies through positions, HP, radii, animation states, enabled flags,
 * object counts and printed output. The expected values come from where the levels place things:
 * EnemyFat at (-20, 1, 10), a normal aggro radius of 8 and a give-up radius of 20. Calling
 * Play.Start again inside a test reloads the level, which gives the second half of a test a fresh
 * scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 9 to 11: enemies, path finding, spawners.
public class EnemyTests {

	/// <summary>
	/// Only exact names match, so spawned copies, named with "(Clone)", are counted apart from the
	/// enemies placed in the level.
	/// </summary>
	static int Count (string name) {
		return GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.name == name);
	}

	[Fact]
	public void EnemiesAggroChaseHitEnrageTheirLinksGiveUpAndDie () {
		Play.Start("Level_1");
		Play.Run("*50");
		Assert.Equal(new Vector3(-20, 1, 10), Play.Find("EnemyFat").transform.position);
		Assert.True(Play.Find("EnemyFat").transform.Find("Model").animation.IsPlaying("Idle"));
		// Octave at (-20, 3) is 7 units from EnemyFat along z, inside the radius of 8, so the
		// attack that follows is expected to take Octave from 100 to 90 HP.
		Play.Stand(-20, 3);
		string attack = Play.Run("*120");
		Assert.Contains("audio: Main Camera EnemyAttack", attack);
		Assert.Equal(90, Play.Get<OctaveStatus>("Octave").HP);
		Assert.Equal(1000, Play.Get<Enemy1>("RangedEnemy").aggroradius);
		Play.Stand(20, -15);
		Play.Run("*20");
		Assert.True(Play.Find("EnemyFat").transform.Find("Model").animation.IsPlaying("WalkCast"));
		Play.Run("*300");
		// The radius is back to 8 after the longer run, so the rage that raised it is expected to
		// be over by then.
		Assert.Equal(8, Play.Fat().aggroradius);
		// Octave at (60, -15) is well beyond the give-up radius of 20, so EnemyFat should stop;
		// less than 0.2 units of movement over 20 runs counts as stopped.
		Play.Stand(60, -15);
		Vector3 stopped = Play.Find("EnemyFat").transform.position;
		Play.Run("*20");
		Assert.True((Play.Find("EnemyFat").transform.position - stopped).magnitude < 0.2f);
		// 30 damage leaves 70 HP and the next 70 brings HP to 0; after one more run the destroyed
		// enemy compares equal to null, so Find gives null.
		Play.Fat().Damage(30);
		Assert.Equal(70, Play.Fat().HP);
		Play.Fat().Damage(70);
		Play.Run("");
		Assert.Contains("audio: Main Camera EnemyHit\naudio: Main Camera EnemyDeath", Play.Printed());
		Assert.Null(Play.Find("EnemyFat"));
	}

	[Fact]
	public void RangedShotsFlyAndHurtOctave () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(14, 7);
		string shot = Play.Run("*100");
		Assert.Contains("log: Triggered with Octave", shot);
		Assert.Contains("audio: ExplosionSound(Clone) Explosion", shot);
		Assert.Equal(90, Play.Get<OctaveStatus>("Octave").HP);
	}

	[Fact]
	public void FarEnemiesStopThinkingAndShowingUntilOctaveComesBack () {
		Play.Start("Level_1");
		Play.Run("");
		// At (0, -80) Octave is far from every enemy; the script and its skinned mesh renderer are
		// expected off, then back on once Octave returns to the origin.
		Play.Stand(0, -80);
		Play.Run("*30");
		Assert.False(Play.Fat().enabled);
		Assert.False(Play.Find("EnemyFat").GetComponentInChildren<SkinnedMeshRenderer>().enabled);
		Play.Stand(0, 0);
		Play.Run("*30");
		Assert.True(Play.Fat().enabled);
		Assert.True(Play.Find("EnemyFat").GetComponentInChildren<SkinnedMeshRenderer>().enabled);
	}

	[Fact]
	public void EnemiesWalkRoundTheWallAlongTheWaypointsAndStraightWhenTheLineIsClear () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(-6, 10);
		Play.Fat().aggroradius = 30;
		Play.Get<AIPathFinder>("EnemyFat").updatepathtime = 5;
		float nearest = 99, lowest = 99;
		for (int i = 0; i < 300; i++) {
			Play.Run("");
			Vector3 at = Play.Find("EnemyFat").transform.position;
			// The closest approach to Waypoint1 and the lowest z reached are tracked: passing
			// within 1.1 of the waypoint while z stays above 2.5 means the path went round the
			// wall and not through it.
			nearest = Mathf.Min(nearest, (at - Play.Find("Waypoint1").transform.position).magnitude);
			lowest = Mathf.Min(lowest, at.z);
		}
		Assert.True(nearest < 1.1f && lowest > 2.5f, nearest + " " + lowest);
		Assert.True(Play.Get<OctaveStatus>("Octave").HP < 100);
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(-20, 3);
		Play.Run("*20");
		// With a clear line from (-20, 10) to (-20, 3), x stays at -20 to two decimal places and z
		// drops below 8.
		Assert.Equal(-20, Play.Find("EnemyFat").transform.position.x, 2);
		Assert.True(Play.Find("EnemyFat").transform.position.z < 8);
	}

	[Fact]
	public void SpawnersKeepTheirSlotsFilledOneSpawnATick () {
		Play.Start("Level_3");
		Play.Run("*180");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Untagged").Count(g => g.name == "Sphere(Clone)"));
		Play.Run("*340");
		// One clone after 340 runs and still one after 500 more; once GiantClockMobSpawner is
		// enabled the count rises by one for each 150 runs and holds at 3, and a destroyed enemy
		// is replaced.
		Assert.Equal(1, Count("EnemyTrampie(Clone)"));
		Play.Run("*500");
		Assert.Equal(1, Count("EnemyTrampie(Clone)"));
		Play.Get<GiantClockMobSpawner>("GiantClockMobSpawner").enabled = true;
		Play.Run("*150");
		Assert.Equal(2, Count("EnemyTrampie(Clone)"));
		Play.Run("*150");
		Assert.Equal(3, Count("EnemyTrampie(Clone)"));
		Play.Run("*300");
		Assert.Equal(3, Count("EnemyTrampie(Clone)"));
		Object.Destroy(GameObject.FindGameObjectsWithTag("Enemy").Last());
		Play.Run("*300");
		Assert.Equal(3, Count("EnemyTrampie(Clone)"));
	}

	[Fact]
	public void APetrifiedEnemyNeitherAttacksNorChasesAndItsEffectIsNotExtended () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Fat().AddStatusEffect("Petrify", 1);
		Play.Stand(-20, 9);
		Play.Run("*25");
		// The second Petrify of 5 seconds comes while the first is active and must not extend it,
		// so by the last check the effect and its icon are gone.
		Play.Fat().AddStatusEffect("Petrify", 5);
		Play.Run("*24");
		Assert.Equal(new Vector3(-20, 1, 10), Play.Find("EnemyFat").transform.position);
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Play.Run("*10");
		Assert.False(Play.Fat().IsEnemyPetrified());
		Assert.Null(Play.Find("EnemyFat").transform.Find("PetrifyIcon(Clone)"));
	}

	[Fact]
	public void ZeroDamageNeitherShattersNorWakesAnEnemy () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Fat().AddStatusEffect("Petrify", 5);
		Play.Fat().AddStatusEffect("Lullaby", 5);
		// Zero damage leaves both effects in place; 1 damage to the petrified enemy destroys it,
		// and 5 damage wakes the ranged enemy from Lullaby.
		Play.Fat().Damage(0);
		Play.Run("");
		Assert.True(Play.Fat().IsEnemyPetrified() && Play.Fat().CheckForStatusEffect("Lullaby"));
		Play.Fat().Damage(1);
		Play.Run("");
		Assert.Null(Play.Find("EnemyFat"));
		Enemy1 ranged = Play.Get<Enemy1>("RangedEnemy");
		ranged.AddStatusEffect("Lullaby", 5);
		ranged.Damage(5);
		Assert.False(ranged.CheckForStatusEffect("Lullaby"));
	}

	[Fact]
	public void ASecondRageKeepsTheSavedRadiiWhichComeBackWhenItEnds () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Fat().AggroForSeconds(1);
		// The second call must not save the already raged radii over the normal ones, so 8 and 20
		// stay saved and return when the rage ends.
		Play.Fat().AggroForSeconds(1);
		Assert.Equal(8, Play.Fat().tempaggroradius);
		Assert.Equal(20, Play.Fat().tempgiveupchasingradius);
		Play.Stand(20, -20);
		Play.Run("*60");
		Assert.Equal(8, Play.Fat().aggroradius);
		Assert.Equal(20, Play.Fat().giveupchasingradius);
	}

	[Fact]
	public void NoReachableWaypointGivesAnEmptyPath () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(-6, 10);
		WaypointManager manager = Play.Get<WaypointManager>("WaypointManager");
		Assert.NotEmpty(manager.GetPath(new Vector3(-20, 1, 10), new Vector3(-6, 1, 10)));
		// A start 10 units below the floor is expected to see no waypoint, so the path is empty.
		Assert.Empty(manager.GetPath(new Vector3(0, -10, 0), new Vector3(-6, 1, 10)));
	}

	[Fact]
	public void SpawnersFillFiveSlotsAtMost () {
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		BoredGuestOfHonorMobSpawner spawner = Play.Get<BoredGuestOfHonorMobSpawner>("BoredGuestOfHonorMobSpawner");
		// Seven enemies at a fast rate are asked for, yet only 5 slots fill.
		spawner.enemiesfromthisspawner = 7;
		spawner.spawnrate = 0.2f;
		spawner.enabled = true;
		Play.Run("*150");
		Assert.Equal(5, Count("EnemyTrampie(Clone)"));
	}
}
