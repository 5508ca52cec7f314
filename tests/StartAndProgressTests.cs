/*
 * Xunit tests that drive whole game scenes through the Play helper. Each test starts a scene and
 * feeds it input runs. It then checks the returned log text for "audio:" and "scene:" entries, or
 * inspects objects, components and engine state. Together they cover the menus, level spells,
 * checkpoints, death and reload, level completion and the credits.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 1 to 5: start menu, level start and progress, death and restart, completion, credits.
public class StartAndProgressTests {

	static bool Learnt (string spell) {
		// First throws when no combo has that name, so a misspelt spell fails the test instead of
		// reading as not learnt.
		return Play.Get<RecitalCombat>("RecitalStart").Repertoire.First(c => c.name == spell).learnt;
	}

	[Fact]
	public void StartMenuButtonsSwitchMenusStartTheGameAndQuit () {
		Play.Start("StartMenu");
		string hover = Play.Run("over=HelpButton");
		Assert.Contains("audio: HelpButton ButtonOver", hover);
		Assert.Equal("HelpButtonOver", Play.Find("HelpButton").renderer.material.mainTexture.name);
		string press = Play.Run("over=HelpButton Mouse0");
		Assert.Contains("audio: HelpButton ButtonDown", press);
		// After pressing Help, MainMenu can no longer be found, so switching menus removes the old
		// menu object.
		Assert.Null(Play.Find("MainMenu"));
		Play.Run("over=", "over=BackButton Mouse0", "over=");
		Assert.Null(Play.Find("HelpMenu"));
		Play.Run("over=Exit");
		Assert.Equal("ExitOver", Play.Find("Exit").renderer.material.mainTexture.name);
		Play.Run("over=");
		Assert.Equal("ExitUp", Play.Find("Exit").renderer.material.mainTexture.name);
		Assert.Contains("scene: Level_1", Play.Run("over=StartGame Mouse0"));
		Play.Start("StartMenu");
		// Quitting is checked both in the log and through the Engine.Quit flag.
		Assert.Contains("quit", Play.Run("over=Exit Mouse0", "over=Exit"));
		Assert.True(Engine.Quit);
	}

	[Fact]
	public void LevelStartPlacesOctaveAboveCheckpointWithTheLevelsSpellsAndCheckpointsSave () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Near(new Vector3(0, 2, 0), "Octave");
		Assert.True(Learnt("Simple Spell"));
		// Level_1 must teach only Simple Spell; later levels teach more, as the Level_3 and
		// Level_4 checks show.
		Assert.False(Learnt("Lullaby") || Learnt("Petrify") || Learnt("Shield") || Learnt("Light") || Learnt("Absorb"));
		// Holding forward carries Octave into checkpoint 1, which ProgressManager records as
		// lastcheckpoint 1.
		Play.Run("Vertical=1 *170");
		Assert.Equal(1, Play.Get<ProgressManager>("ProgressManager").lastcheckpoint);
		Play.Start("Level_3");
		Play.Run("");
		Assert.True(Learnt("Petrify"));
		Assert.False(Learnt("Lullaby"));
		Play.Start("Level_4");
		Play.Run("");
		Assert.True(Learnt("Lullaby") && Learnt("Petrify") && Learnt("Shield"));
		Assert.False(Learnt("Light") || Learnt("Absorb"));
	}

	[Fact]
	public void DeathDisablesControlsAndReloadsAtTheLastCheckpointWithSpellsKept () {
		Play.Start("Level_1");
		Play.Run("", "Vertical=1 *170");
		Play.Get<RecitalCombat>("RecitalStart").LearnCombo("Lullaby");
		// Lullaby is learnt before saving, so the reload can prove that spells survive death; the
		// next run kills Octave at the moved position.
		Play.Get<ProgressManager>("ProgressManager").SaveOctaveToCheckpoint(1);
		Play.Find("Octave").transform.position = new Vector3(30, 1, -10);
		string death = Play.Run("");
		Assert.Contains("audio: Main Camera OctaveDeath", death);
		Assert.Contains("audio: OctaveDeathCrySound(Clone) OctaveDeathCry", death);
		Assert.Equal(0, Play.Get<OctaveStatus>("Octave").HP);
		Assert.False(Play.Get<CharacterMotor>("Octave").enabled);
		Assert.False(Play.Find("OctaveModel").GetComponent<TurnAround>().enabled);
		Assert.DoesNotContain("scene:", Play.Run("*145"));
		// The reload comes after more than 145 and at most 155 runs, so it is neither immediate
		// nor lost.
		Assert.Contains("scene: Level_1", Play.Run("*10"));
		Assert.Equal(20, Play.Find("Octave").transform.position.z, 1);
		Assert.True(Learnt("Lullaby"));
		Play.Run("");
		// Exactly one ProgressManager must survive the reload, not a copy per load.
		Assert.Single(GameObject.FindGameObjectsWithTag("ProgressManager"));
	}

	[Fact]
	public void DarkOctavesThatDiedStayGoneAfterARestart () {
		Play.Start("Level_4");
		Play.Run("");
		Play.Find("Octave").transform.position = new Vector3(-6, 1, 30);
		// A single run at that spot removes DarkOctave1.
		Play.Run("");
		Assert.Null(Play.Find("DarkOctave1"));
		Play.Get<OctaveStatus>("Octave").Damage(1000);
		Assert.Contains("scene: Level_4", Play.Run("*160"));
		Play.Run("", "");
		// The manager remembers the dead DarkOctave1 across the reload while DarkOctave2 still
		// returns.
		Assert.Null(Play.Find("DarkOctave1"));
		Assert.NotNull(Play.Find("DarkOctave2"));
		Assert.Single(GameObject.FindGameObjectsWithTag("DarkOctaveManager"));
	}

	[Fact]
	public void CompletingALevelLoadsTheNextWithTheLearntSpells () {
		Play.Start("Level_4");
		Play.Run("");
		Play.Find("Octave").transform.position = new Vector3(0, 1, 70);
		Assert.DoesNotContain("scene:", Play.Run("*150"));
		// Completing Level_4 leads to Credits after between 151 and 155 runs.
		Assert.Contains("scene: Credits", Play.Run("*5"));
		Play.Start("Level_3");
		Play.Notesheet(80);
		Assert.Contains("scene: Level_4", Play.Run("LeftShift I"));
		Play.Run("");
		Assert.True(Learnt("Shield"));
		// Level_4 would default to Lullaby, but the spells carried over from Level_3 replace that
		// set.
		Assert.False(Learnt("Lullaby"));
		Play.Near(new Vector3(0, 2, 0), "Octave");
	}

	[Fact]
	public void CreditsScrollClearTheManagersAndReturnToTheStartMenu () {
		Play.Start("Level_4");
		Play.Run("", "LeftShift I");
		Assert.Equal("Credits", Application.loadedLevelName);
		Play.Run("");
		Assert.Null(Play.Find("ProgressManager"));
		Assert.Null(Play.Find("DarkOctaveManager"));
		Assert.True(Screen.showCursor);
		Play.Run("*245");
		// The credits stay at y 0 through the first 245 runs, then scroll roughly 100 to 110 units
		// per 2600 runs.
		Assert.Equal(0, Play.Find("Credits").transform.position.y);
		Play.Run("*2600");
		Assert.InRange(Play.Find("Credits").transform.position.y, 100, 110);
		Play.Run("*2600");
		Assert.InRange(Play.Find("Credits").transform.position.y, 207, 209);
		Assert.DoesNotContain("scene:", Play.Run("*340"));
		// The start menu loads between 341 and 360 runs after the last scroll check.
		Assert.Contains("scene: StartMenu", Play.Run("*20"));
	}

	[Fact]
	public void CarriedOverSpellsReplaceTheNextLevelsDefaults () {
		Play.Start("Level_2");
		Play.Run("", "Mouse0", "");
		Assert.Contains("scene: Level_3", Play.Run("LeftShift I"));
		Play.Run("");
		// Level_3 normally teaches Petrify, but the carried-over set replaces it.
		Assert.False(Learnt("Petrify"));
	}

	[Fact]
	public void OnlyTheFirstDeathOrCompletionCallSetsTheTime () {
		Play.Start("Level_1");
		Play.Run("");
		Play.Get<LevelLoader>("LevelLoader").OctaveDied();
		Play.Run("*100");
		Play.Get<LevelLoader>("LevelLoader").OctaveDied();
		// A repeated call 100 runs later does not restart the timer, so the reload still comes
		// within 160 runs of the first call.
		Assert.Contains("scene: Level_1", Play.Run("*60"));
		Play.Run("");
		Play.Get<LevelLoader>("LevelLoader").CompletedLevel();
		Play.Run("*100");
		Play.Get<LevelLoader>("LevelLoader").CompletedLevel();
		Assert.Contains("scene: Level_2", Play.Run("*60"));
	}

	[Fact]
	public void ProceedingRunsLevel1To4ThenCreditsAndStops () {
		Play.Start("Level_1");
		Play.Run("");
		foreach (string next in new[] { "Level_2", "Level_3", "Level_4", "Credits" }) {
			Assert.Contains("scene: " + next, Play.Run("LeftShift I"));
			Play.Run("");
		}
		// After Credits, skipping loads nothing further.
		Assert.DoesNotContain("scene:", Play.Run("LeftShift I", "*10"));
	}
}
