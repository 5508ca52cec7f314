/*
 * Checks Octave's own play: walking, jumping, turning and the camera, notes recited into combos,
 * spell casting and cooldowns, each spell's effect on enemies and scenery, shield notes, the float
 * spell and healing. Most tests go through Play.Start and Play.Run with input steps such as NodeC
 * or Mouse0 and read the returned text. Others call RecitalCombat, OctaveStatus, CharacterMotor or
 * Combo members directly and check their fields. A few set a field by hand, such as an HP or a
 * cooldown, to reach an edge case quickly.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 6 to 8: moving and looking, reciting, spells.
public class OctaveTests {

	[Fact]
	public void OctaveWalksJumpsLooksAndTurnsAsTheInputSays () {
		Play.Start("Level_1");
		Play.Run("*50");
		Play.Run("Vertical=1 *50");
		// Fifty steps of forward input move Octave 5.88 units along z from the start at (0, 1, 0).
		Play.Near(new Vector3(0, 1, 5.88f), "Octave");
		Assert.True(Play.Find("OctaveModel").animation.IsPlaying("OctaveWalk"));
		Play.Run("Horizontal=-1 Vertical=1");
		// Forward input combined with left input turns the model to 315 degrees, the diagonal
		// between the two, compared to 2 decimal places.
		Assert.Equal(315, Play.Find("OctaveModel").transform.localEulerAngles.y, 2);
		Play.Run("Jump *10");
		Assert.True(Play.Get<CharacterMotor>("Octave").jumping.jumping);
		Assert.True(Play.Find("Octave").transform.position.y > 1.5f);
		Assert.True(Play.Find("OctaveModel").animation.IsPlaying("OctaveJump"));
		Play.Run("*50");
		Assert.Equal(1, Play.Find("Octave").transform.position.y, 2);
		Play.Run("MouseX=2 *3");
		// Three steps of MouseX=2 turn the body 90 degrees, so the same fifty forward steps now
		// carry Octave 5.88 units along x instead of z.
		Assert.Equal(90, Play.Find("Octave").transform.rotation.eulerAngles.y, 2);
		Vector3 before = Play.Find("Octave").transform.position;
		Play.Run("Vertical=1 *50");
		Play.Near(before + new Vector3(5.88f, 0, 0), "Octave");
		Play.Run("MouseY=1 *10");
		// Unity's localEulerAngles.x reads a pitch of minus 60 as 300. After R, one step of
		// MouseY=-1 gives 45.
		Assert.Equal(300, Play.Find("Main Camera").transform.localEulerAngles.x, 2);
		Play.Run("R", "MouseY=-1");
		Assert.Equal(45, Play.Find("Main Camera").transform.localEulerAngles.x, 2);
		Assert.Contains("screen: label Crosshair (684, 509, 32, 32)", Play.Run("screen"));
	}

	[Fact]
	public void NotesCastTheLearntSpellOffCooldownAndTheScreenShowsKeysCooldownsAndHealth () {
		Play.Start("Level_1");
		Play.Run("");
		// The keys drawn for C, F, D, C sit at different x positions, so the second C shows again
		// at 810 rather than replacing the first.
		string notes = Play.Run("NodeC", "NodeF", "NodeD", "NodeC screen");
		Assert.Contains("audio: Main Camera NoteF", notes);
		Assert.Contains("screen: texture KeyC (480, 1038, 100, 160)", notes);
		Assert.Contains("screen: texture KeyD (700, 1046, 100, 160)", notes);
		Assert.Contains("screen: texture KeyC (810, 1050, 100, 160)", notes);
		// The four notes match no combo learnt yet, so the click casts nothing.
		Assert.DoesNotContain("Spawning spell", Play.Run("Mouse0"));
		Play.Get<RecitalCombat>("RecitalStart").LearnCombo("Lullaby");
		// Once Lullaby is learnt, the same notes cast it. The next click with no notes casts
		// Simple Spell, and a third click comes too early for both.
		Assert.Contains("log: Spawning spell:Lullaby", Play.Run("NodeC", "NodeF", "NodeD", "NodeC", "Mouse0"));
		Assert.Contains("log: Spawning spell:Simple Spell", Play.Run("", "Mouse0"));
		string again = Play.Run("", "Mouse0 screen");
		Assert.DoesNotContain("Spawning spell", again);
		// Right after the casts, the countdown labels show 5 for Lullaby and 1 for Simple Spell.
		Assert.Contains("screen: texture CooldownLullaby (20, 945, 105, 105)\nscreen: label 5 (51.5, 976.5, 105, 105)", again);
		Assert.Contains("screen: texture CooldownSimpleSpell (135, 945, 105, 105)\nscreen: label 1 (166.5, 976.5, 105, 105)", again);
		Play.Run("*300");
		// A sequence matching no combo casts nothing, and the nodesequence is still emptied.
		Assert.DoesNotContain("Spawning spell", Play.Run("NodeC", "NodeD", "NodeE", "NodeF", "NodeC"));
		Assert.Empty(Play.Get<RecitalCombat>("RecitalStart").nodesequence);
		Play.Get<OctaveStatus>("Octave").HP = 25;
		Assert.Contains("screen: texture LowHP1 (0, 0, 1400, 1050)", Play.Run("screen"));
	}

	[Fact]
	public void SimpleSpellDamagesAnEnemyAndOpensTheChest () {
		Play.Start("Level_1");
		Play.Run("");
		// One Simple Spell at the enemy from (-20, 2) leaves the enemy returned by Play.Fat at 60
		// HP, and the spell object is gone after the hit.
		Play.Stand(-20, 2);
		Play.Run("Mouse0", "*30");
		Assert.Equal(60, Play.Fat().HP);
		Assert.Null(GameObject.Find("SimpleSpell(Clone)"));
		Play.Stand(0, 24);
		// Opening the chest plays its sound, leaves the notesheet in the scene and pauses the
		// game.
		string open = Play.Run("*50", "Mouse0", "*30");
		Assert.Contains("audio: ChestOpenSound(Clone) ChestOpen", open);
		Assert.NotNull(Play.Find("Notesheet"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void SimpleSpellBreaksGlassShowsCluesAndBouncesOffTheGuest () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(-10, 18);
		Assert.Contains("audio: GlassBreakSound(Clone) GlassBreak", Play.Run("Mouse0", "*30"));
		Assert.Null(Play.Find("Glass"));
		Play.Stand(0, 44);
		Play.Run("*30", "Mouse0", "*20");
		Assert.NotNull(Play.Find("BarrierClue(Clone)"));
		Play.Start("Level_3");
		Play.Run("");
		Play.Stand(0, 38);
		Play.Run("Mouse0", "*20");
		Assert.NotNull(Play.Find("PuzzleHint(Clone)"));
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "*60");
		Play.Stand(0, 70);
		Play.Run("Mouse0", "*30");
		// On Level 2, the spell fired at the guest ends up moving back along negative z, and the
		// guest's HP is 30 afterwards.
		Assert.True(Play.Get<Rigidbody>("SimpleSpell(Clone)").velocity.z < 0);
		Assert.Equal(30, Play.Get<BoredGuestOfHonor>("BoredGuestOfHonor").HP);
	}

	[Fact]
	public void PetrifiedEnemiesShatterOnTheNextHit () {
		Play.Start("Level_3");
		Play.Run("");
		Play.Stand(-20, 2);
		// D then F followed by a click petrifies the enemy and adds the icon, and the next hit
		// shatters it into splinters with the glass sound.
		Play.Run("NodeD", "NodeF", "Mouse0", "*30");
		Assert.True(Play.Fat().IsEnemyPetrified());
		Assert.NotNull(Play.Find("EnemyFat").transform.Find("PetrifyIcon(Clone)"));
		string hit = Play.Run("Mouse0", "*30");
		Assert.Contains("audio: GlassBreakSound(Clone) GlassBreak", hit);
		Assert.Null(Play.Find("EnemyFat"));
		Assert.NotNull(Play.Find("Splinters(Clone)"));
	}

	[Fact]
	public void LullabyPutsEnemiesInReachToSleepUntilHit () {
		Play.Start("Level_4");
		Play.Run("");
		Play.Stand(-20, 3);
		// While Lullaby holds, the enemy stays in place for 50 steps and Octave stays at 100 HP. A
		// hit clears the effect and its particles.
		Play.Run("NodeC", "NodeF", "NodeD", "NodeC", "Mouse0", "*10");
		Assert.True(Play.Fat().CheckForStatusEffect("Lullaby"));
		Assert.True(Play.Find("EnemyFat").transform.Find("StatusParticles").particleEmitter.enabled);
		Vector3 asleep = Play.Find("EnemyFat").transform.position;
		Play.Run("*50");
		Assert.Equal(asleep, Play.Find("EnemyFat").transform.position);
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Play.Run("Mouse0", "*20");
		Assert.False(Play.Fat().CheckForStatusEffect("Lullaby"));
		Assert.False(Play.Find("EnemyFat").transform.Find("StatusParticles").particleEmitter.enabled);
	}

	[Fact]
	public void LightFollowsOctaveAndDimsUntilItGoes () {
		Play.Start("Level_4");
		Play.Notesheet(80);
		// The light's cooldown label reads 10 two steps after the cast.
		Assert.Contains("screen: texture CooldownLight (20, 945, 105, 105)\nscreen: label 10", Play.Run("*50", "NodeE", "NodeC", "NodeD", "Mouse0", "*2 screen"));
		// The light hangs 15 units above Octave. After 250 steps it has dimmed to an intensity of
		// 1.2 to 1.3 and a spot angle of about 40, and 260 steps later it is gone.
		Play.Near(Play.Find("Octave").transform.position + new Vector3(0, 15, 0), "Light(Clone)");
		Play.Run("*250");
		Light light = Play.Get<Light>("Light(Clone)");
		Assert.InRange(light.intensity, 1.2f, 1.3f);
		Assert.InRange(light.spotAngle, 39, 41);
		Play.Run("*260");
		Assert.Null(Play.Find("Light(Clone)"));
	}

	[Fact]
	public void ShieldNotesDeflectRangedShotsBackAtTheShooter () {
		Play.Start("Level_3");
		Play.Notesheet(80);
		// C, C and a click give four shield notes, all rendered. Near the ranged enemy one note is
		// spent, Octave loses no HP and the enemy drops to 90.
		Play.Run("NodeC", "", "NodeC", "Mouse0", "");
		Assert.Equal(4, Play.Get<OctaveStatus>("Octave").GetAmountOfNotes());
		Assert.Equal(4, GameObject.FindGameObjectsWithTag("FloatingNote").Count(n => n.renderer.enabled));
		Play.Stand(14, 7);
		Play.Run("*100");
		Assert.Equal(3, Play.Get<OctaveStatus>("Octave").GetAmountOfNotes());
		Assert.Equal(100, Play.Get<OctaveStatus>("Octave").HP);
		Assert.Equal(90, Play.Get<Enemy1>("RangedEnemy").HP);
		Play.Near(Play.Find("Octave").transform.position, "FloatingNotes");
	}

	[Fact]
	public void AbsorbTurnsTheNearestEnemyIntoASeekerThatGrantsTheFloatSpell () {
		Play.Start("Level_4");
		Play.Notesheet(80);
		Play.Notesheet(45);
		Play.Stand(-20, 1);
		// The absorbed enemy is replaced by a seeker. Once the seeker is gone, jump height and
		// fall speed are both 4 and FinaleFeet emits, and Y pressed from (14, 6) removes
		// RangedEnemy.
		Play.Run("NodeF", "NodeC", "", "NodeC", "Mouse0", "");
		Assert.Null(Play.Find("EnemyFat"));
		Assert.NotNull(Play.Find("AbsorbSeeker(Clone)"));
		Play.Run("*60");
		Assert.Null(Play.Find("AbsorbSeeker(Clone)"));
		CharacterMotor motor = Play.Get<CharacterMotor>("Octave");
		Assert.Equal(4, motor.jumping.baseHeight);
		Assert.Equal(4, motor.movement.maxFallSpeed);
		Assert.True(Play.Find("FinaleFeet").particleEmitter.emit);
		Play.Stand(14, 6);
		Play.Run("Y", "");
		Assert.Null(Play.Find("RangedEnemy"));
	}

	[Fact]
	public void CombosMatchOnlyTheSameNotesInTheSameOrder () {
		// Equality needs the same notes, in the same order and at the same length: C, C, C fails
		// against C, C, and F, D fails against D, F.
		Combo shield = new Combo("Shield", new System.Collections.Generic.List<Node> { Node.C, Node.C }, true);
		Assert.True(shield.CombosAreEqual(new System.Collections.Generic.List<Node> { Node.C, Node.C }));
		Assert.False(shield.CombosAreEqual(new System.Collections.Generic.List<Node> { Node.C, Node.C, Node.C }));
		Combo petrify = new Combo("Petrify", new System.Collections.Generic.List<Node> { Node.D, Node.F }, true);
		Assert.False(petrify.CombosAreEqual(new System.Collections.Generic.List<Node> { Node.F, Node.D }));
	}

	[Fact]
	public void CooldownsHoldThroughTheirLastInstantAndCountWholeSecondsUp () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Stand(-40, 0);
		Play.Run("*10", "Mouse0");
		RecitalCombat combat = Play.Get<RecitalCombat>("RecitalStart");
		float cast = Time.time, again = Time.time + 0.02f + 0.02f;
		// The cooldown is set to two 0.02 steps, and the following assertion checks that cast plus
		// cooldown gives back exactly the same float. The two later clicks then probe the boundary
		// itself rather than a rounding error.
		combat.simplespellcooldown = again - cast;
		Assert.Equal(again, cast + combat.simplespellcooldown);
		Assert.DoesNotContain("Spawning spell", Play.Run("", "Mouse0"));
		Assert.Contains("Spawning spell:Simple Spell", Play.Run("", "Mouse0"));
		Play.Get<RecitalCombat>("RecitalStart").LearnCombo("Lullaby");
		Play.Run("NodeC", "NodeF", "NodeD", "NodeC", "Mouse0", "*135");
		// The countdown rounds partial seconds up, so 3 still shows 135 steps after the cast and 0
		// shows after 150 more.
		Assert.Equal(3, combat.GetCooldownForSpell("Lullaby"));
		Play.Run("*150");
		Assert.Equal(0, combat.GetCooldownForSpell("Lullaby"));
	}

	[Fact]
	public void ShieldNotesAreSpentOneByOneEndWithTheLastAndExpire () {
		Play.Start("Level_1");
		Play.Run("");
		OctaveStatus status = Play.Get<OctaveStatus>("Octave");
		// A shield of 20 gives four notes that are spent one per ConsumeNote. After the fourth,
		// gotshieldnotes is false, and a fifth call only prints an error.
		status.NewNoteShield(20);
		for (int i = 0; i < 4; i++) {
			Assert.True(status.CanDeflectWithNote());
			status.ConsumeNote();
		}
		Assert.False(status.CanDeflectWithNote() || status.gotshieldnotes);
		status.ConsumeNote();
		Assert.Contains("error: Tried to use note shield that wasn't there", Play.Printed());
		// A shield of 1 still holds four notes after 45 steps and none after 55.
		status.NewNoteShield(1);
		Play.Run("*45");
		Assert.Equal(4, status.GetAmountOfNotes());
		Play.Run("*10");
		Assert.Equal(0, status.GetAmountOfNotes());
	}

	[Fact]
	public void TheFloatSpellRestoresTheMotorWhenItEnds () {
		Play.Start("Level_1");
		Play.Run("");
		// Halfway through, FinaleFeet's maxSize is about 0.5. When the spell ends, jump height
		// returns to 1 and fall speed to 20, and emission stops.
		Play.Get<OctaveStatus>("Octave").NewFloatSpell();
		Play.Run("*250");
		Assert.InRange(Play.Find("FinaleFeet").particleEmitter.maxSize, 0.49f, 0.51f);
		Play.Run("*260");
		CharacterMotor motor = Play.Get<CharacterMotor>("Octave");
		Assert.Equal(1, motor.jumping.baseHeight);
		Assert.Equal(20, motor.movement.maxFallSpeed);
		Assert.False(Play.Find("FinaleFeet").particleEmitter.emit);
	}

	[Fact]
	public void HealingNeverRevivesAndStopsAtMaxHP () {
		Play.Start("Level_1");
		Play.Run("");
		OctaveStatus status = Play.Get<OctaveStatus>("Octave");
		// Healing from 98 stops at 100, and after Damage(100) HP stays at 0 for 140 more steps.
		status.HP = 98;
		Play.Run("*250");
		Assert.Equal(100, status.HP);
		status.Damage(100);
		Play.Run("*140");
		Assert.Equal(0, status.HP);
	}
}
