/*
 * Plays through Octave's set pieces: the giant clock and the bored guest bosses, the timed chase,
 * and the pillar, piano and dark-octave puzzles. The Keys helper walks a piano song key by key,
 * and Enemies counts the tagged enemies. Tests trigger each piece by standing at a spot with
 * Play.Stand and then run steps. Some shorten the wait by setting fields such as HP, cooldowns or
 * attack range, by disabling spawners, or by instantiating prefabs taken from the game's own
 * components.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 12 to 15: the two bosses, the chase, the puzzles.
public class SetPieceTests {

	// Steps from the middle of the piano onto each key at x, z in turn.
	static string Keys (params float[] keys) {
		// Reads its arguments as x, z pairs. Keys(-6, 30, 3, 36) stands on (-6, 30) and then (3,
		// 36), going back to (0, 30) for one step before each, so every key is entered afresh.
		// Only the output of the steps spent on keys is collected.
		string song = "";
		for (int i = 0; i < keys.Length; i += 2) {
			Play.Stand(0, 30);
			Play.Run("");
			Play.Stand(keys[i], keys[i+1]);
			song += Play.Run("");
		}
		return song;
	}

	static int Enemies () {
		// Counts live enemies by their "Enemy" tag.
		return GameObject.FindGameObjectsWithTag("Enemy").Length;
	}

	[Fact]
	public void GiantClockThrowsHandsIsHurtByDeflectedOnesAndDiesCompletingTheLevel () {
		Play.Start("Level_3");
		Play.Notesheet(80);
		Play.Run("NodeC", "", "NodeC", "Mouse0");
		// The shield and a large HP let Octave survive 800 steps of the fight alongside the clock.
		Play.Get<OctaveStatus>("Octave").HP = 1000;
		Play.Stand(0, 60);
		Assert.Contains("audio: BackgroundMusicManager GiantClockMusic", Play.Run(""));
		Assert.Equal(0, Enemies());
		Assert.Null(Play.Find("Bossjump2c"));
		Assert.True(Play.Get<GiantClockMobSpawner>("GiantClockMobSpawner").enabled);
		// The reinforcements are held back, to watch the clock alone.
		Play.Get<GiantClockMobSpawner>("GiantClockMobSpawner").enabled = false;
		// In the first 400 steps, deflected hands take the clock to 20 HP, Octave takes damage and
		// the water rises. In the next 400 the clock dies, its spawner goes with it, victory music
		// plays and the picture appears. Level_4 loads within 100 more steps.
		string fight = Play.Run("*400");
		Assert.Contains("audio: GiantClock ClockHurt", fight);
		Assert.Equal(20, Play.Get<GiantClock>("GiantClock").HP);
		Assert.Contains("warning: YOOOOOOOOOOOO!", fight);
		Assert.True(Play.Get<OctaveStatus>("Octave").HP < 1000);
		Assert.True(Play.Find("Daylight Water").transform.position.y > 0.9f);
		fight = Play.Run("*400");
		Assert.Contains("audio: BackgroundMusicManager VictoryMusic", fight);
		Assert.Null(Play.Find("GiantClock"));
		Assert.Null(Play.Find("GiantClockMobSpawner"));
		Assert.True(Play.Find("ClockPicture").renderer.material.color.a > 0);
		Assert.Contains("scene: Level_4", Play.Run("*100"));
	}

	[Fact]
	public void BoredGuestPullsInHurtsSwallowsSplintersAndDiesCompletingTheLevel () {
		Play.Start("Level_2");
		// The click closes Level 2's opening tutorial. Standing at z 65 then starts the fight and
		// puts the wall in place.
		Play.Run("", "Mouse0", "");
		Play.Stand(0, 65);
		string start = Play.Run("");
		Assert.Contains("audio: BackgroundMusicManager BoredGuestMusic", start);
		Assert.NotNull(Play.Find("GuestWall(Clone)"));
		Assert.True(Play.Get<BoredGuestOfHonorMobSpawner>("BoredGuestOfHonorMobSpawner").enabled);
		Play.Stand(0, 70);
		// For 240 steps the mouth stays shut and Octave is unhurt. The suck begins within the next
		// 20 steps, and 100 steps later Octave is hurt and pulled past z 72.
		Play.Run("*240");
		Assert.False(Play.Find("BoredGuestOfHonorParticles").particleEmitter.emit);
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Assert.Contains("audio: SuckSound(Clone) Suck", Play.Run("*20"));
		Assert.True(Play.Find("BoredGuestOfHonorParticles").particleEmitter.emit);
		Assert.True(Play.Find("BoredGuestOfHonor").animation.IsPlaying("StayOpen"));
		Play.Run("*100");
		Assert.True(Play.Get<OctaveStatus>("Octave").HP < 100);
		Assert.True(Play.Find("Octave").transform.position.z > 72);
		Play.Stand(0, 30);
		string swallowed = "";
		// Each round petrifies every enemy, so the ones drawn to the guest shatter into splinters.
		// The loop stops once the guest is gone or after 60 rounds of 25 steps, and by then
		// exactly two GuestHurtSound lines must have played.
		for (int i = 0; i < 60 && Play.Find("BoredGuestOfHonor") != null; i++) {
			foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
				enemy.GetComponent<Enemy1>().AddStatusEffect("Petrify", 100);
			}
			swallowed += Play.Run("*25");
		}
		Assert.Equal(2, Play.Count(swallowed, "audio: GuestHurtSound"));
		Assert.Contains("audio: BackgroundMusicManager VictoryMusic", swallowed);
		Assert.Null(Play.Find("BoredGuestOfHonorMobSpawner"));
		Assert.Contains("scene: Level_3", Play.Run("*200"));
		// Two splinters reach the mouth in the same frame at the last HP step.
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		// At 10 HP one splinter is the last step. Two splinters placed at the same point must
		// still play the victory music exactly once.
		Play.Get<BoredGuestOfHonor>("BoredGuestOfHonor").HP = 10;
		Play.Stand(0, 65);
		Play.Run("");
		Play.Stand(0, 30);
		GameObject splinters = Play.Get<BoredGuestOfHonorMobSpawner>("BoredGuestOfHonorMobSpawner").enemy.GetComponent<Enemy1>().splinters;
		Object.Instantiate(splinters, new Vector3(0, 2, 79), Quaternion.identity);
		Object.Instantiate(splinters, new Vector3(0, 2, 79), Quaternion.identity);
		Assert.Equal(1, Play.Count(Play.Run("*300"), "audio: BackgroundMusicManager VictoryMusic"));
	}

	[Fact]
	public void ChaseCountsDownUntilTheEndTriggerOrKillsOctave () {
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		Play.Stand(0, 30);
		// Standing at z 30 starts the chase music and a countdown label of 20. The overlay moves
		// from Chase1_1 to a Chase5_ texture as time passes.
		string chase = Play.Run("screen");
		Assert.Contains("audio: BackgroundMusicManager ChaseMusic", chase);
		Assert.Contains("screen: label 20 (640, 100, 120, 100)", chase);
		Assert.Contains("screen: texture Chase1_1 (0, 0, 1400, 1050)", Play.Run("*30 screen"));
		Assert.Contains("screen: texture Chase5_", Play.Run("*450", "screen"));
		// Reaching z 45 ends the chase: the overlay goes, ChasePicture fades in, and 600 more
		// steps do no damage.
		Play.Stand(0, 45);
		Play.Run("*100");
		Assert.DoesNotContain("screen: texture Chase", Play.Run("screen"));
		Assert.True(Play.Find("ChasePicture").renderer.material.color.a > 0);
		Play.Run("*600");
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		Play.Stand(0, 30);
		// Waiting out the chase leaves HP at 100 after 990 steps, and the death sound plays within
		// the next 20.
		Play.Run("*990");
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Assert.Contains("audio: Main Camera OctaveDeath", Play.Run("*20"));
	}

	[Fact]
	public void PianoOpensItsDoorOnTheSongAndResetsOnAWrongKey () {
		Play.Start("Level_3");
		Play.Run("");
		Keyman keyman = Play.Get<Keyman>("Keyman");
		Play.Stand(-6, 30);
		Assert.Contains("audio: KeyboardKeyC PianoC", Play.Run(""));
		Assert.True(keyman.kC && Play.Find("KeyboardKeyC").transform.Find("SparkleParticles").particleEmitter.emit);
		Play.Stand(0, 30);
		Play.Run("");
		// Stepping on a wrong key after C clears kC and stops C's sparkles.
		Play.Stand(-3, 36);
		Play.Run("");
		Assert.False(keyman.kC);
		Assert.False(Play.Find("KeyboardKeyC").transform.Find("SparkleParticles").particleEmitter.emit);
		string song = Keys(-6, 30, 3, 36, -3, 36, 6, 30, 0, 24);
		Assert.Contains("audio: PuzzleDoorOpensSound(Clone) PuzzleDoorOpens", song);
		Assert.True(Play.Find("SoundBarrierPuzzle").animation.IsPlaying("Open"));
		Assert.Null(Play.Find("DoorColliderPuzzle"));
	}

	[Fact]
	public void SoundPillarsThenThreeFourOneOpenTheBarrierOnce () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(0, 38);
		// Pressing 3 from (0, 38) gives one PillarSuccess and two PillarFail sounds. The longer
		// run after it leaves DoorCollider in place.
		string fail = Play.Run("3", "");
		Assert.Contains("audio: PillarSuccessSound(Clone) PillarSuccess", fail);
		Assert.Equal(2, Play.Count(fail, "audio: PillarFailSound"));
		Play.Run("1", "", "2", "", "3", "", "4", "", "3", "", "4", "", "1", "");
		Assert.NotNull(Play.Find("DoorCollider"));
		Assert.Contains("audio: SoundPillarPrefab1 PillarHum", Play.Run("*50"));
		// After 50 steps the pillars hum, and 3, 4, 1 opens the door once. The barrier's
		// SoundBarrierBehavior is then removed, so it no longer reacts.
		string open = Play.Run("3", "", "4", "", "1", "", "");
		Assert.Equal(1, Play.Count(open, "audio: DoorOpensSound"));
		Assert.True(Play.Find("SoundBarrier").animation.IsPlaying("idle"));
		Assert.Null(Play.Find("DoorCollider"));
		Assert.Null(Play.Get<SoundBarrierBehavior>("SoundBarrier"));
	}

	[Fact]
	public void DarkOctavesFadeTheirPicturesAndTheGateOpensWhenBothAreGone () {
		Play.Start("Level_4");
		Play.Run("");
		Play.Stand(-6, 30);
		// Seventy-five steps at (-6, 30) remove DarkOctave1, fade DarkPicture1 in and
		// DarkPicture1b out, and leave the gate shut. Clearing the second one at (6, 30) opens the
		// gate and removes its trigger and the blocker.
		Play.Run("*75");
		Assert.Null(Play.Find("DarkOctave1"));
		Assert.True(Play.Find("DarkPicture1").renderer.material.color.a > 0.4f);
		Assert.True(Play.Find("DarkPicture1b").renderer.material.color.a <= 0);
		Assert.NotNull(Play.Find("SoundTriggerDemonGate"));
		Play.Stand(6, 30);
		string gate = Play.Run("", "", "");
		Assert.Contains("audio: GateOpensSound(Clone) GateOpens", gate);
		Assert.True(Play.Find("DemonGate").animation.IsPlaying("Open"));
		Assert.Null(Play.Find("SoundTriggerDemonGate"));
		Assert.Null(Play.Find("ExploitBlockerRemovable"));
	}

	[Fact]
	public void TheChestsNotesheetTeachesItsSpellOpensTheRepertoireAndPauses () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(0, 24);
		Play.Run("*50", "Mouse0", "*30");
		// The click closes the chest's paused view. Stepping onto the notesheet at z 29 teaches
		// Lullaby, shows MenuNocturne with its key listener, and pauses with the cursor shown.
		Play.Run("Mouse0", "");
		Assert.Equal(1, Time.timeScale);
		Play.Stand(0, 29);
		string learn = Play.Run("screen");
		Assert.Contains("audio: NewAbilitySound(Clone) NewAbility", learn);
		Assert.True(Play.Get<RecitalCombat>("RecitalStart").Repertoire.First(c => c.name == "Lullaby").learnt);
		Assert.True(Play.Find("MenuNocturne").active);
		Assert.True(Play.Get<KeyListener>("RepertoirGUI").enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Play.Run("");
		Assert.Null(Play.Find("Notesheet"));
		Assert.Contains("screen: texture TutorialRecital", Play.Run("screen"));
	}

	[Fact]
	public void TheClockThrowsTheSmallHandWhenBothAreReady () {
		Play.Start("Level_3");
		Play.Run("");
		GiantClock clock = Play.Get<GiantClock>("GiantClock");
		// With equal cooldowns and a range of 200, both hands are ready together. The small hand
		// must come first, and the big hand only on the next step.
		clock.bighandcooldown = clock.smallhandcooldown;
		clock.attackrange = 200;
		for (int i = 0; i < 300 && Play.Find("GiantClockSmallHand(Clone)") == null; i++) {
			Play.Run("");
		}
		Assert.Null(Play.Find("GiantClockBigHand(Clone)"));
		Play.Run("");
		Assert.NotNull(Play.Find("GiantClockBigHand(Clone)"));
	}

	[Fact]
	public void AWarningCircleHurtsOnlyInsideItsRadius () {
		Play.Start("Level_3");
		Play.Run("*10");
		GiantClock clock = Play.Get<GiantClock>("GiantClock");
		// Hands land at 3 and then at 2.5 units from Octave, and HP drops from 100 to 80, so only
		// one of the two landings hurts.
		foreach (float x in new[] { 3, 2.5f }) {
			Vector3 at = Play.Find("Octave").transform.position + new Vector3(x, 0, 0);
			Object.Instantiate(clock.bighandwarningcircle, at, Quaternion.identity);
			Object.Instantiate(clock.bighand, at, Quaternion.identity);
			Play.Run("", "");
		}
		Assert.Equal(80, Play.Get<OctaveStatus>("Octave").HP);
	}

	[Fact]
	public void TheGuestsMouthOpensFor3SecondsEvery8 () {
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		Play.Stand(0, 65);
		Play.Run("");
		Play.Stand(0, 20);
		ParticleEmitter particles = Play.Find("BoredGuestOfHonorParticles").particleEmitter;
		// With Octave at z 20, the mouth opens between 245 and 255 steps, stays open at 395, shuts
		// by 405, stays shut at 645 and opens again by 655.
		Play.Run("*245");
		Assert.False(particles.emit);
		Play.Run("*10");
		Assert.True(particles.emit);
		Play.Run("*140");
		Assert.True(particles.emit);
		Play.Run("*10");
		Assert.False(particles.emit);
		Play.Run("*240");
		Assert.False(particles.emit);
		Play.Run("*10");
		Assert.True(particles.emit);
	}

	[Fact]
	public void AWrongBarrierKeyRestartsTheSequenceAndIsNotCountedAgain () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(0, 38);
		// After 3, the wrong keys 1 and 2 restart the sequence. In the later run, the third key
		// breaks 3, 4 and the door still opens on the following clean 3, 4, 1.
		Play.Run("3", "", "1", "", "2", "");
		Assert.Contains("DoorOpens", Play.Run("3", "", "4", "", "3", "", "3", "", "4", "", "1", "", ""));
		Assert.Null(Play.Find("DoorCollider"));
	}

	[Fact]
	public void RepeatingTheFirstPianoKeyKeepsTheSongGoing () {
		Play.Start("Level_3");
		Play.Run("");
		// The first key pressed twice does not break the song, which still opens the puzzle door.
		string song = Keys(-6, 30, -6, 30, 3, 36, -3, 36, 6, 30, 0, 24);
		Assert.Contains("audio: PuzzleDoorOpensSound(Clone) PuzzleDoorOpens", song);
	}
}
