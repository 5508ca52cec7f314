/*
 * Drives whole levels through the Play helper and checks pause menus, tutorial pop-ups, music,
 * sound triggers, moving scenery and fading pictures. Each test starts a level with Play.Start,
 * then alternates Play.Run calls with checks on Time.timeScale, found objects and component
 * fields, so the order of Run calls is the order of play. The assertions match the "screen:",
 * "audio:", "scene:" and "log:" lines that Run returns. A timeScale of 0 is read as paused and 1
 * as running.
 */
using UnityEngine;
using Xunit;

// Jobs 16 to 18: pause and menus, tutorial pop-ups, sound and scenery.
public class MenuTests {

	/// <summary>
	/// Click targets on the pause menu, which must fall inside the rectangles it draws:
	/// ResumeButton spans x 600 to 800 and y 315 to 390, so 700,350 lands on it.
	/// </summary>
	const string Resume = "at=700,350 Mouse0", Letter = "at=700,500 Mouse0", Back = "at=700,870 Mouse0", Leave = "at=700,660 Mouse0";
	const string Next = "at=1080,930 Mouse0", Close = Play.Close;

	[Fact]
	public void EscapePausesWithTheInGameMenuWhoseButtonsResumeShowTheLetterAndLeave () {
		Play.Start("Level_1");
		Play.Run("");
		string pause = Play.Run("Escape", "screen");
		Assert.Equal(0, Time.timeScale);
		Assert.True(Screen.showCursor);
		Assert.False(Play.Get<MouseControl>("Main Camera").enabled);
		Assert.Contains("screen: texture MenuFrame (350, 105, 700, 840)", pause);
		Assert.Contains("screen: button ResumeButton (600, 315, 200, 75)", pause);
		// A second Escape while paused closes the menu and restores timeScale to 1, the same
		// result as the Resume click checked next.
		Play.Run("", "Escape", "");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Find("InGameMenuPrimary"));
		// Resume must also re-enable Octave's MouseControl, which pausing turned off for the
		// camera.
		Play.Run("Escape", "", Resume, "");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Get<MouseControl>("Octave").enabled);
		Assert.Null(Play.Find("InGameMenuPrimary"));
		Play.Run("Escape", "", Letter, "");
		Assert.Contains("screen: texture Letter", Play.Run("screen"));
		// Leaving the letter with Back returns to the primary menu, and the game stays paused
		// through the ten further steps.
		Play.Run(Back, "", "*10");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Play.Find("InGameMenuPrimary"));
		Assert.Contains("scene: StartMenu", Play.Run(Leave));
		// After StartGame, fifty steps of forward walking must move Octave 5 to 7 units, which
		// fails if the new game kept the paused timeScale.
		Play.Run("", "over=StartGame Mouse0", "over=", "");
		float z = Play.Find("Octave").transform.position.z;
		Play.Run("Vertical=1 *50");
		Assert.InRange(Play.Find("Octave").transform.position.z - z, 5, 7);
	}

	[Fact]
	public void TabOpensTheSpellMenuOnceANotesheetIsPickedAndItsPagesShowLearntSpells () {
		Play.Start("Level_1");
		Play.Run("");
		// Before any notesheet is picked, Tab does nothing and timeScale stays 1.
		Play.Run("Tab", "");
		Assert.Equal(1, Time.timeScale);
		// Standing at z 24 and clicking opens the chest. Standing at z 29 then reaches the
		// notesheet, after which MenuNocturne exists.
		Play.Stand(0, 24);
		Play.Run("*50", "Mouse0", "*30", "Mouse0", "");
		Play.Stand(0, 29);
		Play.Run("", "Mouse0", "");
		Assert.Equal(1, Time.timeScale);
		Assert.NotNull(Play.Find("MenuNocturne"));
		// Closing the spell menu leads straight into the movement tutorial, which keeps the game
		// paused until the next click.
		string closed = Play.Run(Close, "screen", "screen");
		Assert.Null(Play.Find("MenuNocturne"));
		Assert.Contains("screen: texture TutorialMovement", closed);
		Assert.Equal(0, Time.timeScale);
		Play.Run("Mouse0", "");
		Assert.Equal(1, Time.timeScale);
		string menu = Play.Run("Tab", "screen");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("screen: texture MenuDissonanceDescription", menu);
		Assert.Contains("screen: texture MenuButtons (0, 0, 140, 96)", menu);
		// Next pages from Dissonance to Nocturne and then to a QuestionMark page, while
		// MenuFortissimo never appears.
		Play.Run("", Next, "");
		Assert.Contains("screen: texture MenuNocturneDescription", Play.Run("screen"));
		Play.Run(Next, "");
		Assert.Contains("screen: texture QuestionMark", Play.Run("screen"));
		Play.Run("Tab", "");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Find("MenuFortissimo"));
	}

	[Fact]
	public void TutorialPicturesPauseUntilAClickAndFollowEachOtherOnLevel2 () {
		Play.Start("Level_2");
		Assert.Contains("screen: texture TutorialDissonance (400, 350, 600, 262)", Play.Run("screen"));
		Assert.Equal(0, Time.timeScale);
		Play.Run("*20", "Mouse0", "");
		Assert.Equal(1, Time.timeScale);
		// Standing at (4, 10) reaches the next tutorial. Its pictures follow one another, each
		// click keeping timeScale 0, until the last click resumes.
		Play.Stand(4, 10);
		Play.Run("");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("screen: texture TutorialFortissimo", Play.Run(Close, "screen"));
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("screen: texture TutorialCd", Play.Run("", "Mouse0 screen"));
		Assert.Equal(0, Time.timeScale);
		Play.Run("", "Mouse0", "");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MusicSoundTriggersAndSceneryRunOnTheirOwn () {
		Play.Start("Level_3");
		Assert.Contains("audio: BackgroundMusicManager Level3Music", Play.Run(""));
		Play.Start("Level_1");
		Assert.Contains("audio: BackgroundMusicManager Level1Music", Play.Run(""));
		Assert.True(Play.Get<AudioSource>("BackgroundMusicManager").isPlaying);
		// Stepping off and straight back does not replay the chime, but coming back after 100
		// steps does.
		Play.Stand(-5, 5);
		Assert.Contains("audio: SoundTrigger Chime", Play.Run(""));
		Play.Stand(0, 0);
		Play.Run("");
		Play.Stand(-5, 5);
		Assert.DoesNotContain("Chime", Play.Run(""));
		Play.Stand(0, 0);
		Play.Run("*100");
		Play.Stand(-5, 5);
		Assert.Contains("audio: SoundTrigger Chime", Play.Run(""));
		// Balchony moves back and forth: over 300 steps its largest x lies between 16 and 16.1,
		// and it ends below 15.
		float farthest = 0;
		for (int i = 0; i < 300; i++) {
			Play.Run("");
			farthest = System.Math.Max(farthest, Play.Find("Balchony").transform.position.x);
		}
		Assert.InRange(farthest, 16, 16.1f);
		Assert.True(Play.Find("Balchony").transform.position.x < 15);
		GameObject sphere = Play.Find("Sphere(Clone)");
		Play.Run("*260");
		// A destroyed Unity object compares equal to null only through Unity's overloaded ==, so
		// Assert.Null would not see it.
		Assert.True(sphere == null);
		Vector3 camera = Play.Find("Main Camera").transform.position, note = Play.Find("FloatingNote1").transform.position;
		Vector3 facing = Play.Find("FloatingNote1").transform.forward;
		// A dot product above 0.9 between the note's forward vector and its unit direction to the
		// camera means it faces the camera within about 26 degrees.
		Assert.True(Vector3.Dot(facing, (camera - note) / (camera - note).magnitude) > 0.9f);
	}

	[Fact]
	public void PicturesFadeInStayAndFadeOutThenGoAndTheWaterRisesItsDistance () {
		Play.Start("Level_3");
		Play.Run("");
		// With no delay, the alpha reaches about 0.5 after 25 steps and 1 after 100, falls back to
		// about 0.5 after 75 more, and the object is gone 30 steps later.
		Play.Get<PictureFade>("ClockPicture").BeginFadingInSeconds(0);
		Play.Run("*25");
		Assert.InRange(Play.Find("ClockPicture").renderer.material.color.a, 0.45f, 0.55f);
		Play.Run("*75");
		Assert.True(Play.Find("ClockPicture").renderer.material.color.a >= 1);
		Play.Run("*75");
		Assert.InRange(Play.Find("ClockPicture").renderer.material.color.a, 0.45f, 0.55f);
		Play.Run("*30");
		Assert.Null(Play.Find("ClockPicture"));
		Play.Get<WaterMoveUp>("Daylight Water").ActivateWater();
		Play.Run("*300");
		// The precision argument of 1 compares y to 1 after rounding to one decimal place.
		Assert.Equal(1, Play.Find("Daylight Water").transform.position.y, 1);
	}

	[Fact]
	public void EscapeAndTabActOnlyAtFullSpeedOrPaused () {
		Play.Start("Level_1");
		Play.Run("");
		// The listener is enabled by hand, so at a timeScale of 0.5 only the speed rule keeps Tab
		// and Escape from opening their menus.
		Play.Get<KeyListener>("RepertoirGUI").enabled = true;
		Time.timeScale = 0.5f;
		Play.Run("Escape", "", "Tab", "");
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Null(Play.Find("InGameMenuPrimary"));
		Assert.Null(Play.Find("MenuDissonance"));
	}

	[Fact]
	public void AfterTheEndNotesheetAClickClosesATutorialWithoutResuming () {
		Play.Start("Level_1");
		Play.Run("");
		Tutorial tutorial = Play.Get<Tutorial>("Tutorial");
		// With PickedNote set, a click ends the tutorial but leaves the game paused.
		tutorial.PickedNote = true;
		tutorial.Tutpop(tutorial.note);
		Play.Run("Mouse0", "");
		Assert.False(tutorial.tutorialRunning);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AnUnknownSongRestartsTheCurrentOne () {
		Play.Start("Level_4");
		Play.Run("");
		// An unknown song name replays Level4Music, which must be the last line printed.
		Play.Get<BackgroundMusicManager>("BackgroundMusicManager").PlaySound("nothing");
		Assert.EndsWith("audio: BackgroundMusicManager Level4Music\n", Play.Printed());
	}

	[Fact]
	public void PianoKeysSoundAtMostOncePerInterval () {
		Play.Start("Level_3");
		Play.Run("");
		string sounds = "";
		// Four rounds of stepping onto the C key 20 steps apart give only two PianoC sounds, so
		// some returns within the interval are silent.
		for (int i = 0; i < 4; i++) {
			Play.Stand(0, 30);
			Play.Run("*10");
			Play.Stand(-6, 30);
			sounds += Play.Run("*10");
		}
		Assert.Equal(2, Play.Count(sounds, "audio: KeyboardKeyC PianoC"));
	}
}
