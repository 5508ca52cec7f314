/*
 * Builds every scene of the example in code and registers each builder with the engine by scene
 * name, so that Engine.Load runs the matching builder. The helpers below build objects in layers.
 * Obj places an object, Sphere and Box give it a collider, and Tex, Clip and Anims attach named
 * placeholder assets. Sound, Effect, Projectile, EnemyAttack and Enemy turn Engine.Prefab
 * templates into the objects that scripts spawn. The static field repertoire carries state between
 * builders: Menus sets it and Sheet reads it, so a level's Level() call has to finish before that
 * level adds any notesheet.
 */
using UnityEngine;

// The example's scenes: one builder for each scene name that the code loads. Each makes the
// objects that the scripts of that scene look up, under the names and tags the code uses, with
// the components and inspector values that make the scripts run; prefabs for what the scripts
// instantiate; blank placeholder assets with names. The four levels share Level() and add their
// set pieces within a short walk straight ahead (+z) of checkpoint 0.
public static class Scenes {

	/// <summary>
	/// Each level builder is a lambda that calls Level() before the level's own part. The order
	/// matters: Level() sets up the repertoire pages that Sheet looks up, and it places the Octave
	/// and checkpoints that the set pieces sit in front of.
	/// </summary>
	public static void Register () {
		Engine.RegisterScene("StartMenu", StartMenu);
		Engine.RegisterScene("Level_1", () => { Level(); Level1(); });
		Engine.RegisterScene("Level_2", () => { Level(); Level2(); });
		Engine.RegisterScene("Level_3", () => { Level(); Level3(); });
		Engine.RegisterScene("Level_4", () => { Level(); Level4(); });
		Engine.RegisterScene("Credits", Credits);
	}

	// An object at a local position, in the scene or under a parent (a prefab's parts stay in it).
	static GameObject Obj (string name, GameObject parent, float x, float y, float z) {
		// The parent is assigned before localPosition, so the offset is taken from the parent. For
		// example, RangedStart at (0, 0.5, 1.5) under an enemy sits half a unit up and 1.5 units
		// in front of that enemy.
		GameObject g = new GameObject(name);
		if (parent != null) {
			g.transform.parent = parent.transform;
		}
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// Sphere and Box add the same Collider component and set only radius or size on it. The
	/// collider is returned so callers can chain .gameObject and keep adding components to the same
	/// object.
	/// </summary>
	static Collider Sphere (GameObject g, float radius, bool trigger) {
		Collider c = g.AddComponent<Collider>();
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	static Collider Box (GameObject g, float x, float y, float z, bool trigger) {
		Collider c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return c;
	}

	// Blank placeholder assets: a name and, for clips, a length.
	static Texture2D Tex (string name) {
		return new Texture2D { name = name };
	}

	/// <summary>
	/// The default length of 1 is used by every clip except the background music, which passes 100.
	/// </summary>
	static AudioClip Clip (string name, float length = 1) {
		return new AudioClip { name = name, length = length };
	}

	static void Anims (GameObject g, WrapMode mode, float length, params string[] names) {
		// An Animation already on the object is reused, so several calls collect clips on one
		// component. For example, an enemy model gets looping Idle and WalkCast clips and a
		// one-shot Attack clip.
		Animation animation = g.animation ?? g.AddComponent<Animation>();
		foreach (string name in names) {
			animation.AddClip(new AnimationClip { length = length, wrapMode = mode }, name);
		}
	}

	// A prefab that plays its clip when spawned and then goes.
	static GameObject Sound (string clip) {
		// The prefab name is the clip name plus "Sound", so Sound("GlassBreak") yields a
		// "GlassBreakSound" prefab. It plays on awake and is removed after 2 seconds by
		// DestroyAfterTime.
		GameObject g = Engine.Prefab(clip + "Sound");
		AudioSource source = g.AddComponent<AudioSource>();
		source.clip = Clip(clip);
		source.playOnAwake = true;
		g.AddComponent<DestroyAfterTime>().time = 2;
		return g;
	}

	static GameObject Effect (string name) {
		GameObject g = Engine.Prefab(name);
		g.AddComponent<DestroyAfterTime>().time = 2;
		return g;
	}

	/// <summary>
	/// Unlike the other helpers this makes a scene object, not a prefab. Its texture has the
	/// object's own name, and its PictureFade timings are 1 s fading in, 2 s held and 1 s fading
	/// out.
	/// </summary>
	static GameObject Picture (string name, float x, float y, float z) {
		GameObject g = Obj(name, null, x, y, z);
		g.AddComponent<Renderer>().material.mainTexture = Tex(name);
		PictureFade fade = g.AddComponent<PictureFade>();
		fade.fadeintime = 1;
		fade.stayfadedintime = 2;
		fade.fadeouttime = 1;
		return g;
	}

	static GameObject Projectile (string name, float radius) {
		// A trigger sphere and a Rigidbody are both needed: EnemyRangedSpell reacts in
		// OnTriggerEnter and, when a projectile is deflected, sets rigidbody.velocity and calls
		// AddForce on it.
		GameObject g = Engine.Prefab(name);
		g.tag = "Attack";
		Sphere(g, radius, true);
		g.AddComponent<Rigidbody>();
		return g;
	}

	static GameObject EnemyAttack (string name, int damage) {
		GameObject g = Projectile(name, 0.3f);
		// On a deflection, returnspeed (1000) is the force EnemyRangedSpell pushes the spell back
		// toward its start with. Each time the spell removes itself it spawns the hitexplosion and
		// explosionSound set here.
		EnemyRangedSpell spell = g.AddComponent<EnemyRangedSpell>();
		spell.damage = damage;
		spell.returnspeed = 1000;
		spell.hitexplosion = Effect("HitExplosion");
		spell.explosionSound = Sound("Explosion");
		return g;
	}

	// An enemy: motor, path finder, AI, distance switching, and the children the AI looks up.
	static GameObject Enemy (GameObject enemy, bool ranged) {
		// EnemyRangedSpell reads the "Enemy" tag to decide whether to call Enemy1.Damage on what
		// it hits, so this tag must stay.
		enemy.tag = "Enemy";
		Sphere(enemy, 1, false);
		enemy.AddComponent<CharacterMotor>();
		enemy.AddComponent<AIPathFinder>();
		Enemy1 ai = enemy.AddComponent<Enemy1>();
		ai.isRanged = ranged;
		// Only ranged enemies get an attack radius, a fly speed and a projectile prefab; melee
		// enemies leave those fields unset.
		if (ranged) {
			ai.attackradius = 8;
			ai.attackflyspeed = 500;
			ai.rangedattack = EnemyAttack("RangedAttack", 10);
		}
		ai.ragetime = 5;
		ai.sleepicon = Engine.Prefab("SleepIcon");
		ai.petrifyicon = Engine.Prefab("PetrifyIcon");
		ai.splinters = Engine.Prefab("Splinters");
		ai.splinters.tag = "Splinters";
		ai.glassBreakSource = Sound("GlassBreak");
		ai.attacksound1 = Clip("EnemyAttack1");
		ai.attacksound2 = Clip("EnemyAttack2");
		ai.attacksound3 = Clip("EnemyAttack3");
		ai.hitclip1 = Clip("EnemyHit");
		ai.deathclip1 = Clip("EnemyDeath");
		ai.attacksoundglobalcooldown = 1;
		ai.hitsoundglobalcooldown = 0.5f;
		ai.deathsoundglobalcooldown = 0.5f;
		DistanceOptimizer optimizer = enemy.AddComponent<DistanceOptimizer>();
		optimizer.updatetime = 0.5f;
		optimizer.renderdistance = 60;
		optimizer.aidistance = 60;
		GameObject particles = Obj("StatusParticles", enemy, 0, 2, 0);
		// The status particles start with both emitter and renderer disabled.
		particles.AddComponent<ParticleEmitter>().enabled = false;
		particles.AddComponent<Renderer>().enabled = false;
		Obj("StatusPoint", enemy, 0, 2.5f, 0);
		Obj("RangedStart", enemy, 0, 0.5f, 1.5f);
		GameObject model = Obj("Model", enemy, 0, 0, 0);
		model.AddComponent<SkinnedMeshRenderer>();
		// EnemyAnimationManager looks up the "Idle" clip in Start and treats "Attack" specially in
		// SetAnimation, so the clip names given to Anims here must stay as they are.
		model.AddComponent<EnemyAnimationManager>();
		Anims(model, WrapMode.Loop, 1, "Idle", "WalkCast");
		Anims(model, WrapMode.Once, 0.5f, "Attack");
		return enemy;
	}

	static void StartMenu () {
		GameObject main = Obj("MainMenu", null, 0, 0, 0);
		// Start is a solid 4×1×1 box two units above the Exit button, both 5 units ahead of the
		// menu origin.
		Box(Obj("StartGame", main, 0, 2, 5), 4, 1, 1, false).gameObject.AddComponent<StartGame>();
		GameObject exit = Obj("Exit", main, 0, 0, 5);
		exit.AddComponent<Renderer>();
		Exit quit = exit.AddComponent<Exit>();
		quit.upTex = Tex("ExitUp");
		quit.downTex = Tex("ExitDown");
		quit.overTex = Tex("ExitOver");
		GameObject help = Obj("HelpMenu", null, 0, 0, 0);
		// HelpButton leads from the main menu to the help menu, and BackButton leads back. The
		// help menu is hidden only after its own button has been built under it.
		MenuButton("HelpButton", main, help, main);
		MenuButton("BackButton", help, main, help);
		help.SetActiveRecursively(false);
	}

	static void MenuButton (string name, GameObject menu, GameObject next, GameObject prev) {
		// Every menu button sits at the same local spot (0, -2, 5) under its menu; the two never
		// overlap on screen because only one menu is active at a time.
		GameObject g = Obj(name, menu, 0, -2, 5);
		g.AddComponent<Renderer>();
		g.AddComponent<AudioSource>();
		BtnBehavior button = g.AddComponent<BtnBehavior>();
		button.upTex = Tex(name + "Up");
		button.downTex = Tex(name + "Down");
		button.overTex = Tex(name + "Over");
		button.overSound = Clip("ButtonOver");
		button.downSound = Clip("ButtonDown");
		button.nextMenu = next;
		button.prevMenu = prev;
	}

	// What every level has.
	static void Level () {
		// The ground box is centred at y = -0.5 and is 1 unit tall, so its top is at y = 0. The
		// Octave, a radius-1 sphere placed at y = 1, therefore rests exactly on it.
		Box(Obj("Ground", null, 0, -0.5f, 0), 400, 1, 400, false);
		Octave();
		Managers();
		Menus();
		// This builds two checkpoints, numbered 0 at z = 0 and 1 at z = 20. EnemyRangedSpell
		// ignores objects named "Checkpoint", so enemy projectiles pass through them.
		for (int i = 0; i < 2; i++) {
			GameObject checkpoint = Obj("Checkpoint", null, 0, 0, 20*i);
			checkpoint.tag = "Checkpoint";
			Box(checkpoint, 4, 4, 4, true);
			checkpoint.AddComponent<Checkpoint>().checkpoint = i;
		}
		Box(Obj("KillZone", null, 30, 0, -10), 4, 4, 4, true).gameObject.AddComponent<InstantKill>();
		Box(Obj("Wall", null, -14, 2, 10), 1, 4, 10, false);
		// The values are (x, z) pairs: (-20, 2), (-8, 2), (-8, 18) and (-20, 18). They form a
		// 12×16 loop around the wall at x = -14, whose 10-unit length spans z = 5 to 15. All four
		// waypoints are in section 1.
		float[] waypoints = { -20, 2, -8, 2, -8, 18, -20, 18 };
		for (int i = 0; i < 4; i++) {
			GameObject waypoint = Obj("Waypoint" + (i+1), null, waypoints[2*i], 1, waypoints[2*i+1]);
			waypoint.tag = "Waypoint";
			waypoint.AddComponent<Waypoint>().section = 1;
		}
		// The melee and ranged enemies are listed in each other's linkedmobs.
		Enemy1 fat = Enemy(Obj("EnemyFat", null, -20, 1, 10), false).GetComponent<Enemy1>();
		Enemy1 ranged = Enemy(Obj("RangedEnemy", null, 14, 1, 14), true).GetComponent<Enemy1>();
		fat.linkedmobs.Add(ranged.gameObject);
		ranged.linkedmobs.Add(fat.gameObject);
		GameObject spawner = Obj("MobSpawner", null, -30, 0, 40);
		Obj("SpawnLocation", spawner, 0, 1, 0);
		MobSpawner mobs = spawner.AddComponent<MobSpawner>();
		// The spawner's enemy is a full Enemy build on the "EnemyTrampie" prefab. It spawns at the
		// SpawnLocation child, with a spawn rate of 10 and a cap of one enemy.
		mobs.enemy = Enemy(Engine.Prefab("EnemyTrampie"), false);
		mobs.spawnrate = 10;
		mobs.enemiesfromthisspawner = 1;
		GameObject trigger = Obj("SoundTrigger", null, -5, 1, 5);
		// EnemyRangedSpell ignores anything tagged "SoundTrigger", so projectiles pass through
		// this chime box.
		trigger.tag = "SoundTrigger";
		Box(trigger, 2, 4, 2, true);
		trigger.AddComponent<AudioSource>().clip = Clip("Chime");
		trigger.AddComponent<SoundTrigger>().timebetweenplays = 2;
		GameObject balchony = Obj("Balchony", null, 10, 3, -10);
		Box(balchony, 3, 0.5f, 3, false);
		BalchonyMove move = balchony.AddComponent<BalchonyMove>();
		move.flyspeed = 2;
		move.patroldistance = 6;
		move.forwardx = 1;
		GameObject sphere = Engine.Prefab("Sphere");
		// Spheres dropped by the spawner at height 40 remove themselves after 5 seconds.
		sphere.AddComponent<DestroyAfterTime>().time = 5;
		Obj("SphereSpawner", null, 0, 40, 40).AddComponent<SphereSpawner>().sphere = sphere;
		Obj("AIRayCaster", null, 0, 1, -5).AddComponent<AIRayCaster>();
		GameObject notes = Obj("FloatingNotes", null, 0, 1, 0);
		notes.AddComponent<FloatingNotes>().rotationspeed = 90;
		// The values are (x, z) offsets: (2, 0), (0, 2), (-2, 0) and (0, -2). They make a ring of
		// radius 2 around (0, 1, 0), the Octave's start point, and FloatingNotes turns the ring at
		// rotationspeed 90.
		float[] ring = { 2, 0, 0, 2, -2, 0, 0, -2 };
		for (int i = 0; i < 4; i++) {
			GameObject note = Obj("FloatingNote" + (i+1), notes, ring[2*i], 0, ring[2*i+1]);
			note.tag = "FloatingNote";
			note.AddComponent<Renderer>().enabled = false;
			note.AddComponent<FloatingNote>();
		}
	}

	static GameObject Octave () {
		// The name "Octave" must stay. AbsorbSeeker finds the player with
		// GameObject.Find("Octave"), and EnemyRangedSpell recognises it with
		// other.name.Equals("Octave").
		GameObject octave = Obj("Octave", null, 0, 1, 0);
		octave.tag = "Octave";
		Sphere(octave, 1, false);
		octave.AddComponent<FPSInputController>();
		octave.AddComponent<MouseControl>().axes = MouseControl.RotationAxes.MouseX;
		OctaveStatus status = octave.AddComponent<OctaveStatus>();
		status.healinginterval = 5;
		status.healingamount = 5;
		status.floatingjumpheight = 4;
		status.floatingfallspeed = 4;
		status.floatingduration = 10;
		status.hitsound = Clip("OctaveHit");
		status.deathsound = Clip("OctaveDeath");
		status.octaveDeathSound = Sound("OctaveDeathCry");
		OctaveRecitalSpawner spawner = octave.AddComponent<OctaveRecitalSpawner>();
		// The prefab names set what clones are called. EnemyRangedSpell compares against
		// "SimpleSpell(Clone)", "Petrify(Clone)" and "Lullaby(Clone)" when choosing which hits to
		// ignore.
		spawner.simplespell = Projectile("SimpleSpell", 0.3f);
		SimpleSpell simple = spawner.simplespell.AddComponent<SimpleSpell>();
		simple.damage = 40;
		simple.returnspeed = 1000;
		simple.hitexplosion = Effect("HitExplosion");
		simple.barrierClueSource = Effect("BarrierClue");
		simple.glassBreakSource = Sound("GlassBreak");
		simple.bigPuzzleHint = Effect("PuzzleHint");
		spawner.petrifyspell = Projectile("Petrify", 0.3f);
		PetrifySpell petrify = spawner.petrifyspell.AddComponent<PetrifySpell>();
		petrify.hitexplosion = Effect("PetrifyExplosion");
		petrify.petrifyduration = 5;
		spawner.lullaby = Engine.Prefab("Lullaby");
		// The lullaby's trigger sphere has a radius of 8, much wider than the 0.3 of the spell
		// projectiles.
		Sphere(spawner.lullaby, 8, true);
		LullabySpell lullaby = spawner.lullaby.AddComponent<LullabySpell>();
		lullaby.durationup = 0.5f;
		lullaby.sleepduration = 5;
		spawner.lullabyexplosion = Effect("LullabyExplosion");
		spawner.mylight = Engine.Prefab("Light");
		Light light = spawner.mylight.AddComponent<Light>();
		light.spotAngle = 60;
		light.intensity = 2;
		LightSpell lightspell = spawner.mylight.AddComponent<LightSpell>();
		lightspell.duration = 10;
		lightspell.minangle = 20;
		lightspell.minintensity = 0.5f;
		spawner.noteshieldduration = 20;
		spawner.absorbrange = 10;
		spawner.absorbseeker = Engine.Prefab("AbsorbSeeker");
		// A seeker moves toward the Octave at travelspeed and stops once it is closer than
		// rangetoterminate; it then calls NewFloatSpell and removes itself. From 10 units away, at
		// speed 10, it covers the 8.5 units in about 0.85 s.
		AbsorbSeeker seeker = spawner.absorbseeker.AddComponent<AbsorbSeeker>();
		seeker.travelspeed = 10;
		seeker.rangetoterminate = 1.5f;
		spawner.simplespellsound = Clip("SimpleSpellCast");
		spawner.lullabysound = Clip("LullabyCast");
		spawner.petrifysound = Clip("PetrifyCast");
		spawner.lightsound = Clip("LightCast");
		spawner.shieldsound = Clip("ShieldCast");
		spawner.absorbsound = Clip("AbsorbCast");
		// The casting point sits at (0, 0.5, 1), just in front of the Octave's centre, and holds
		// the cooldowns and the five note sounds.
		RecitalCombat combat = Obj("RecitalStart", octave, 0, 0.5f, 1).AddComponent<RecitalCombat>();
		combat.simplespellcooldown = 1;
		combat.petrifycooldown = 3;
		combat.lullabycooldown = 5;
		combat.lightcooldown = 10;
		combat.shieldcooldown = 10;
		combat.absorbcooldown = 10;
		combat.csound = Clip("NoteC");
		combat.dsound = Clip("NoteD");
		combat.esound = Clip("NoteE");
		combat.fsound = Clip("NoteF");
		combat.gsound = Clip("NoteG");
		GameObject model = Obj("OctaveModel", octave, 0, 0, 0);
		model.AddComponent<OctaveAnimationManager>();
		Anims(model, WrapMode.Loop, 1, "OctaveIdle", "OctaveWalk", "OctaveWalkCast", "OctaveStandCast");
		Anims(model, WrapMode.Once, 0.5f, "OctaveJump", "OctaveHurt");
		Anims(model, WrapMode.Once, 2, "OctaveDeath");
		model.AddComponent<TurnAround>();
		Obj("FinaleFeet", octave, 0, -1, 0).AddComponent<ParticleEmitter>();
		// The camera is a child 4 units behind and 0.5 above the Octave. The body takes MouseX
		// rotation and the camera takes MouseY, which splits turning from looking up and down.
		GameObject camera = Obj("Main Camera", octave, 0, 0.5f, -4);
		camera.AddComponent<AudioSource>();
		camera.AddComponent<MouseControl>().axes = MouseControl.RotationAxes.MouseY;
		return octave;
	}

	static void Managers () {
		// The ProgressManager object is tagged after its component is added, reaching the object
		// through the component's gameObject.
		Obj("ProgressManager", null, 0, 0, 0).AddComponent<ProgressManager>().gameObject.tag = "ProgressManager";
		LevelLoader loader = Obj("LevelLoader", null, 0, 0, 0).AddComponent<LevelLoader>();
		loader.restarttime = 3;
		loader.proceedtime = 3;
		Obj("EnemyVoiceManager", null, 0, 0, 0).AddComponent<EnemyVoiceManager>();
		Obj("WaypointManager", null, 0, 0, 0).AddComponent<WaypointManager>();
		GameObject music = Obj("BackgroundMusicManager", null, 0, 0, 0);
		music.AddComponent<AudioSource>();
		BackgroundMusicManager songs = music.AddComponent<BackgroundMusicManager>();
		// The music clips get a length of 100 instead of the default 1.
		songs.level1background = Clip("Level1Music", 100);
		songs.level2background = Clip("Level2Music", 100);
		songs.level3background = Clip("Level3Music", 100);
		songs.level4background = Clip("Level4Music", 100);
		songs.boredguest = Clip("BoredGuestMusic", 100);
		songs.level3bossclock = Clip("GiantClockMusic", 100);
		songs.chasesound = Clip("ChaseMusic", 100);
		songs.victory = Clip("VictoryMusic", 100);
		Tutorial tutorial = Obj("Tutorial", null, 0, 0, 0).AddComponent<Tutorial>();
		tutorial.movement = Tex("TutorialMovement");
		tutorial.note = Tex("TutorialNote");
		tutorial.recital = Tex("TutorialRecital");
		tutorial.tab = Tex("TutorialTab");
		tutorial.dissonance = Tex("TutorialDissonance");
		tutorial.fortissimo = Tex("TutorialFortissimo");
		tutorial.cd = Tex("TutorialCd");
	}

	/// <summary>
	/// Menus sets this field to the repertoire root and Sheet reads it. Each level build replaces
	/// it with that scene's own menu.
	/// </summary>
	static GameObject repertoire;

	// The GUI: crosshair, health, keys and cooldowns, the pause menu and the spell menu.
	static void Menus () {
		GameObject gui = Obj("GUIManager", null, 0, 0, 0);
		gui.AddComponent<CursorHide>().cursor = Tex("Crosshair");
		GUIDisplay display = gui.AddComponent<GUIDisplay>();
		display.lowhp1 = Tex("LowHP1");
		display.lowhp2 = Tex("LowHP2");
		display.verylowhp1 = Tex("VeryLowHP1");
		display.verylowhp2 = Tex("VeryLowHP2");
		display.criticalhp1 = Tex("CriticalHP1");
		display.criticalhp2 = Tex("CriticalHP2");
		display.key1 = Tex("KeyC");
		display.key2 = Tex("KeyD");
		display.key3 = Tex("KeyE");
		display.key4 = Tex("KeyF");
		display.CDsimple = Tex("CooldownSimpleSpell");
		display.CDpetrify = Tex("CooldownPetrify");
		display.CDlullaby = Tex("CooldownLullaby");
		display.CDlight = Tex("CooldownLight");
		display.CDshield = Tex("CooldownShield");
		display.CDabsorb = Tex("CooldownAbsorb");
		display.cooldownSize = 0.1f;
		display.cooldownTextPosX = 0.3f;
		display.cooldownTextPosY = 0.3f;
		display.slidetime = 0.5f;
		display.switchinginterval = 0.5f;
		// One click sound prefab is shared by all four in-game menu buttons.
		GameObject click = Sound("Click");
		GameObject ingame = Obj("InGameMenu", null, 0, 0, 0);
		GameObject primary = Obj("InGameMenuPrimary", ingame, 0, 0, 0);
		GameObject letter = Obj("InGameMenuLetter", ingame, 0, 0, 0);
		// The primary page holds Resume, Letter and Exit at heights 0.3, 0.45 and 0.6. The letter
		// page's Back button at 0.8 returns to primary, and the Letter button leads from primary
		// to the letter page.
		Framebehavior frame = primary.AddComponent<Framebehavior>();
		frame.frame = Tex("MenuFrame");
		frame.frameResizeX = 0.5f;
		frame.frameResizeY = 0.8f;
		InGameResumeBtnBehavior resume = primary.AddComponent<InGameResumeBtnBehavior>();
		resume.ypos = 0.3f;
		resume.btn = Tex("ResumeButton");
		resume.clickdownsound = click;
		resume.prevMenu = ingame;
		IngameButtonBehavior toletter = primary.AddComponent<IngameButtonBehavior>();
		toletter.ypos = 0.45f;
		toletter.btn = Tex("LetterButton");
		toletter.clickdownsound = click;
		toletter.nextMenu = letter;
		toletter.prevMenu = primary;
		InGameExitBtnBehavior quit = primary.AddComponent<InGameExitBtnBehavior>();
		quit.ypos = 0.6f;
		quit.btn = Tex("ExitButton");
		quit.clickdownsound = click;
		letter.AddComponent<LetterBehavior>().frame = Tex("Letter");
		IngameButtonBehavior back = letter.AddComponent<IngameButtonBehavior>();
		back.ypos = 0.8f;
		back.btn = Tex("BackButton");
		back.clickdownsound = click;
		back.nextMenu = primary;
		back.prevMenu = letter;
		// The whole in-game menu starts hidden. StopGame keeps both the root and the primary page
		// so it can bring them back.
		ingame.SetActiveRecursively(false);
		StopGame stop = gui.AddComponent<StopGame>();
		stop.InGameMenuPrimary = primary;
		stop.InGameMenu = ingame;
		repertoire = Obj("RepertoirMenu", null, 0, 0, 0);
		string[] pages = { "MenuDissonance", "MenuNocturne", "MenuFortissimo", "MenuLegato", "MenuPianissimo", "MenuFinale" };
		RepertoirBehavior previous = null;
		// Each page's Next button has the page itself as prevMenu, and the previous page's Next
		// button is pointed at the current page. This chains Dissonance, Nocturne, Fortissimo,
		// Legato, Pianissimo and Finale in order.
		foreach (string name in pages) {
			GameObject page = Obj(name, repertoire, 0, 0, 0);
			page.AddComponent<AudioSource>();
			DescAndFrame desc = page.AddComponent<DescAndFrame>();
			desc.frame = Tex("RepertoirFrame");
			desc.description = Tex(name + "Description");
			desc.questionmark = Tex("QuestionMark");
			desc.descriptionPosX = 0.3f;
			desc.descriptionPosY = 0.2f;
			desc.descriptionResizeX = 0.4f;
			desc.descriptionResizeY = 0.5f;
			RepertoirBehavior next = page.AddComponent<RepertoirBehavior>();
			next.xPos = 0.7f;
			next.yPos = 0.85f;
			next.btn = Tex("NextButton");
			next.downSound = Clip("PageTurn");
			next.prevMenu = page;
			if (previous != null) {
				previous.nextMenu = page;
			}
			previous = next;
			ExitBtnBehavior exit = page.AddComponent<ExitBtnBehavior>();
			exit.xPos = 0.15f;
			exit.yPos = 0.85f;
			exit.exitBtn = Tex("ExitButton");
			// Each page's exit button returns to the repertoire root, not to another page.
			exit.prevMenu = repertoire;
		}
		// The last page's Next button is pointed back to the first, closing the chain into a loop:
		// Finale leads to Dissonance.
		previous.nextMenu = repertoire.transform.Find(pages[0]).gameObject;
		repertoire.SetActiveRecursively(false);
		KeyListener keys = Obj("RepertoirGUI", null, 0, 0, 0).AddComponent<KeyListener>();
		// The key listener starts disabled and opens the Dissonance page first.
		keys.enabled = false;
		keys.dissonanceMenu = repertoire.transform.Find(pages[0]).gameObject;
		keys.repertoirMenu = repertoire;
		keys.guiMenuButtons = Tex("MenuButtons");
	}

	/// <summary>
	/// The chest holds a solid 2×2×2 lid collider at height 1 with a ChestOpen script, and a 1×1×1
	/// notesheet trigger under the lid. The notesheet object is returned so the caller decides
	/// whether it gets a Notesheet or a NotesheetSpawn.
	/// </summary>
	static GameObject Chest (string name, float z) {
		GameObject chest = Obj(name, null, 0, 0, z);
		Anims(chest, WrapMode.Once, 1, "Open");
		GameObject lid = Obj("ChestCollider", chest, 0, 1, 0);
		Box(lid, 2, 2, 2, false);
		lid.AddComponent<ChestOpen>().chestOpenSound = Sound("ChestOpen");
		GameObject sheet = Obj("Notesheet", lid, 0, 0, 0);
		Box(sheet, 1, 1, 1, true);
		return sheet;
	}

	static Notesheet Sheet (GameObject sheet, string spell, string page) {
		Notesheet notesheet = sheet.AddComponent<Notesheet>();
		notesheet.learnspell = spell;
		// The page name has to be one of the pages built in Menus. Any other name makes
		// transform.Find return null, and reading .gameObject from it then throws.
		notesheet.repertoireScreen = repertoire.transform.Find(page).gameObject;
		notesheet.newAbilitySound = Sound("NewAbility");
		return notesheet;
	}

	// The chest with its notesheet, the sound pillars and barrier, the end notesheet and a pane of
	// glass.
	static void Level1 () {
		GameObject sheet = Chest("Chest", 30);
		Sheet(sheet, "Lullaby", "MenuNocturne");
		// The first chest is at z = 30, and its Lullaby notesheet starts inactive.
		sheet.active = false;
		GameObject success = Sound("PillarSuccess");
		GameObject fail = Sound("PillarFail");
		for (int i = 1; i <= 3; i++) {
			// For i = 1, 2 and 3, x = 6i − 12 gives -6, 0 and 6, and z is 40, 42 and 40, which
			// sets the middle pillar back. Each pillar gets its key number and exactly one of the
			// three pillar flags.
			GameObject pillar = Obj("SoundPillarPrefab" + i, null, 6*i - 12, 1, i == 2 ? 42 : 40);
			Anims(pillar, WrapMode.Once, 1, "succes");
			Anims(pillar, WrapMode.Loop, 1, "idle");
			pillar.AddComponent<AudioSource>().clip = Clip("PillarHum", 2);
			SoundPillarBehavior behavior = pillar.AddComponent<SoundPillarBehavior>();
			behavior.key = i;
			behavior.firstPillar = i == 1;
			behavior.secondPillar = i == 2;
			behavior.thirdPillar = i == 3;
			behavior.succesSound = success;
			behavior.failSound = fail;
		}
		GameObject barrier = Obj("SoundBarrier", null, 0, 1, 50);
		Anims(barrier, WrapMode.Once, 2, "idle");
		barrier.AddComponent<SoundBarrierBehavior>().doorOpensSound = Sound("DoorOpens");
		// The door's collider child carries the "SoundBarrier" tag, while the barrier object
		// itself carries the open sound and the animation.
		Box(Obj("DoorCollider", barrier, 0, 0, 0), 6, 4, 1, false).gameObject.tag = "SoundBarrier";
		// The end chest at z = 60 gets a NotesheetSpawn on its notesheet instead of a Notesheet.
		Chest("EndChest", 60).AddComponent<NotesheetSpawn>();
		Box(Obj("Glass", null, -10, 1, 25), 2, 2, 0.5f, false).gameObject.tag = "Glass";
	}

	// The chase triggers, a notesheet, and the Bored Guest of Honor with its trigger and spawners.
	static void Level2 () {
		// Level 2's notesheet stands on its own, without a chest. It teaches Petrify and opens the
		// Fortissimo page.
		Sheet(Box(Obj("Notesheet", null, 4, 1, 10), 1, 1, 1, true).gameObject, "Petrify", "MenuFortissimo");
		ChaseManager chase = Obj("ChaseManager", null, 0, 0, 0).AddComponent<ChaseManager>();
		chase.chaseseconds = 20;
		chase.switchtime = 0.5f;
		Texture2D[] overlays = new Texture2D[18];
		for (int i = 0; i < 18; i++) {
			// Index i maps to Chase(i/2 + 1)_(i%2 + 1). For example, i = 0 gives Chase1_1, i = 1
			// gives Chase1_2 and i = 17 gives Chase9_2. The lines below hand the textures out in
			// that order to t1_1 through t9_2.
			overlays[i] = Tex("Chase" + (i/2 + 1) + "_" + (i%2 + 1));
		}
		chase.t1_1 = overlays[0]; chase.t1_2 = overlays[1]; chase.t2_1 = overlays[2]; chase.t2_2 = overlays[3];
		chase.t3_1 = overlays[4]; chase.t3_2 = overlays[5]; chase.t4_1 = overlays[6]; chase.t4_2 = overlays[7];
		chase.t5_1 = overlays[8]; chase.t5_2 = overlays[9]; chase.t6_1 = overlays[10]; chase.t6_2 = overlays[11];
		chase.t7_1 = overlays[12]; chase.t7_2 = overlays[13]; chase.t8_1 = overlays[14]; chase.t8_2 = overlays[15];
		chase.t9_1 = overlays[16]; chase.t9_2 = overlays[17];
		// The chase starts at the trigger at z = 30 and ends at the trigger at z = 45, whose
		// picture hangs just past it at z = 46.
		Box(Obj("ChaseActivateTrigger", null, 0, 1, 30), 6, 4, 1, true).gameObject.AddComponent<ChaseActivateTrigger>();
		GameObject end = Box(Obj("ChaseEndTrigger", null, 0, 1, 45), 6, 4, 1, true).gameObject;
		end.AddComponent<ChaseEndTrigger>().picture1 = Picture("ChasePicture", 0, 3, 46);
		GameObject guest = Obj("BoredGuestOfHonor", null, 0, 2, 80);
		guest.tag = "BoredGuestOfHonor";
		Sphere(guest, 2, false);
		Anims(guest, WrapMode.Loop, 1, "Idle", "StayOpen");
		Anims(guest, WrapMode.Once, 0.5f, "Open", "Close");
		BoredGuestOfHonor boss = guest.AddComponent<BoredGuestOfHonor>();
		// The boss gets one idle bone and one mouth bone as its own children; the mouth bone sits
		// one unit down and one unit toward the approaching player.
		boss.idlebones = new Transform[] { Obj("IdleBone", guest, 0, 0, 0).transform };
		boss.mouthbones = new Transform[] { Obj("MouthBone", guest, 0, -1, -1).transform };
		boss.octaveforce = 50;
		boss.enemyforce = 50;
		boss.splinterforce = 5;
		boss.noattacktime = 5;
		boss.attackduration = 3;
		boss.enemydestroydistance = 4;
		boss.splinterdestroydistance = 3;
		boss.octavedamagedistance = 5;
		boss.HP = 30;
		boss.damagepersplinter = 10;
		boss.octavedamage = 10;
		boss.octavedamagetick = 1;
		boss.boredGuestHurtSound = Sound("GuestHurt");
		boss.boredGuestDeathSound = Sound("GuestDeath");
		boss.suckSound = Sound("Suck");
		boss.picture = Picture("GuestPicture", 0, 5, 78);
		boss.cooldownbetweensounds = 2;
		Obj("BoredGuestOfHonorParticles", null, 0, 3, 79).AddComponent<ParticleEmitter>().emit = false;
		// The boss trigger at z = 65 comes 15 units before the boss at z = 80 and carries the wall
		// prefab.
		BoredGuestOfHonorTrigger trigger = Box(Obj("BoredGuestOfHonorTrigger", null, 0, 1, 65), 10, 4, 1, true).gameObject.AddComponent<BoredGuestOfHonorTrigger>();
		trigger.wall = Engine.Prefab("GuestWall");
		GameObject spawner = Obj("BoredGuestOfHonorMobSpawner", null, 8, 1, 85);
		spawner.tag = "BoredGuestOfHonorMobSpawner";
		BoredGuestOfHonorMobSpawner mobs = spawner.AddComponent<BoredGuestOfHonorMobSpawner>();
		// The boss's mob spawner starts disabled, with a spawn rate of 3 and a cap of two enemies.
		mobs.enabled = false;
		mobs.enemy = Enemy(Engine.Prefab("EnemyTrampie"), false);
		mobs.spawnrate = 3;
		mobs.enemiesfromthisspawner = 2;
	}

	// The Shield notesheet, the piano puzzle, and the Giant Clock with its trigger, spawners and
	// water.
	static void Level3 () {
		Sheet(Box(Obj("Notesheet", null, 0, 1, 10), 1, 1, 1, true).gameObject, "Shield", "MenuLegato");
		Obj("Keyman", null, 0, 0, 30).AddComponent<Keyman>();
		GameObject opens = Sound("PuzzleDoorOpens");
		// The values are (x, dz) pairs added to z = 30, in the order of "cedfg": C at (-6, 30), E
		// at (3, 36), D at (-3, 36), F at (6, 30) and G at (0, 24). Each key's name and clip use
		// the upper-case letter, while thisKey holds the lower-case one.
		float[] keys = { -6, 0, 3, 6, -3, 6, 6, 0, 0, -6 };
		string notes = "cedfg";
		for (int i = 0; i < 5; i++) {
			GameObject key = Obj("KeyboardKey" + char.ToUpper(notes[i]), null, keys[2*i], 0.5f, 30 + keys[2*i+1]);
			Box(key, 2, 1, 2, true);
			KeyboardBehavior behavior = key.AddComponent<KeyboardBehavior>();
			behavior.thisKey = notes[i].ToString();
			behavior.doorOpeningSound = opens;
			key.AddComponent<AudioSource>().clip = Clip("Piano" + char.ToUpper(notes[i]));
			key.AddComponent<KeyboardAudio>().timebetweenplays = 1;
			Obj("SparkleParticles", key, 0, 1, 0).AddComponent<ParticleEmitter>();
			Obj("SparkleParticlesSecondary", key, 0, 1, 0).AddComponent<ParticleEmitter>();
		}
		GameObject door = Obj("SoundBarrierPuzzle", null, 0, 1, 42);
		Anims(door, WrapMode.Once, 1, "Open");
		Box(door, 6, 4, 1, false);
		Box(Obj("DoorColliderPuzzle", door, 0, 0, 0), 6, 4, 1, false);
		// The clock hangs at height 12 and z = 80. Its RangedStart child is 3 units toward -z, the
		// side the player comes from.
		GameObject clock = Obj("GiantClock", null, 0, 12, 80);
		clock.tag = "GiantClock";
		Box(clock, 4, 6, 2, false);
		clock.AddComponent<AudioSource>();
		Anims(clock, WrapMode.Loop, 1, "Ticktock");
		Anims(clock, WrapMode.Once, 0.5f, "Sneeze");
		Obj("RangedStart", clock, 0, 0, -3);
		GiantClock boss = clock.AddComponent<GiantClock>();
		boss.nosebone = Obj("NoseBone", clock, 0, 1, -1).transform;
		boss.pendulumbone = Obj("PendulumBone", clock, 0, -2, 0).transform;
		boss.smallhandcooldown = 4;
		boss.bighandcooldown = 3;
		boss.smallhandflyspeed = 500;
		boss.bighandflyspeed = 500;
		boss.smallhand = EnemyAttack("GiantClockSmallHand", 10);
		// EnemyRangedSpell checks for the name "GiantClockBigHand(Clone)". Clones of this prefab
		// ignore the Octave and pass through spells, small hands and enemies.
		boss.bighand = EnemyAttack("GiantClockBigHand", 10);
		boss.bighandwarningcircle = Engine.Prefab("GiantClockWarningCircle");
		// The warning circle's trigger sphere has a radius of 1, and exploderadius is set
		// separately to 3.
		Sphere(boss.bighandwarningcircle, 1, true);
		GiantClockWarningCircle circle = boss.bighandwarningcircle.AddComponent<GiantClockWarningCircle>();
		circle.enemydamage = 20;
		circle.octavedamage = 20;
		circle.exploderadius = 3;
		boss.clockBossDeath = Effect("ClockBossDeath");
		boss.HP = 30;
		boss.MaxHP = 30;
		boss.clockhurt = Clip("ClockHurt");
		boss.picture = Picture("ClockPicture", 0, 10, 78);
		// The clock fight starts at the trigger at z = 60, and its mob spawner starts disabled.
		Box(Obj("GiantClockTrigger", null, 0, 1, 60), 10, 4, 1, true).gameObject.AddComponent<GiantClockTrigger>();
		GameObject spawner = Obj("GiantClockMobSpawner", null, 10, 1, 85);
		spawner.tag = "GiantClockMobSpawner";
		GiantClockMobSpawner mobs = spawner.AddComponent<GiantClockMobSpawner>();
		mobs.enabled = false;
		mobs.enemy = Enemy(Engine.Prefab("EnemyTrampie"), false);
		mobs.spawnrate = 3;
		mobs.enemiesfromthisspawner = 2;
		string[] jumps = { "Bossjump1a", "Bossjump1b", "Bossjump1c", "Bossjump2a", "Bossjump2b", "Bossjump2c" };
		for (int i = 0; i < 6; i++) {
			// Platforms 1a–1c sit at x = -15 and 2a–2c at x = 15. They climb one unit and move
			// five units forward at each step; for example, Bossjump1b (i = 1) lands at (-15, 2,
			// 70).
			Box(Obj(jumps[i], null, i < 3 ? -15 : 15, 1 + i%3, 65 + 5*(i%3)), 3, 0.5f, 3, false);
		}
		// The water starts at y = -3 under the boss area and moves with movespeed 1 over a
		// distance of 4.
		WaterMoveUp water = Obj("Daylight Water", null, 0, -3, 70).AddComponent<WaterMoveUp>();
		water.movespeed = 1;
		water.distance = 4;
	}

	// The Light and Absorb notesheets, the dark octaves with their pictures, the demon gate and the
	// credits trigger.
	static void Level4 () {
		Sheet(Box(Obj("Notesheet", null, 0, 1, 10), 1, 1, 1, true).gameObject, "Light", "MenuPianissimo");
		// Both Level 4 notesheets stand in a row, at z = 10 and z = 15.
		Sheet(Box(Obj("Notesheet", null, 0, 1, 15), 1, 1, 1, true).gameObject, "Absorb", "MenuFinale");
		Obj("DarkOctaveManager", null, 0, 0, 0).AddComponent<DarkOctaveManager>().gameObject.tag = "DarkOctaveManager";
		for (int i = 1; i <= 2; i++) {
			// The dark octaves sit at x = -6 and x = 6. Only the first gets a second picture,
			// DarkPicture1b, placed one unit behind DarkPicture1; picture2 of the second stays
			// unset.
			GameObject dark = Obj("DarkOctave" + i, null, i == 1 ? -6 : 6, 2, 30);
			Sphere(dark, 1, true);
			DarkOctave behavior = dark.AddComponent<DarkOctave>();
			behavior.picture1 = Picture("DarkPicture" + i, 0, 5, 35);
			if (i == 1) {
				behavior.picture2 = Picture("DarkPicture1b", 0, 5, 36);
			}
		}
		GameObject gate = Obj("DemonGate", null, 0, 1, 50);
		Anims(gate, WrapMode.Once, 2, "Open");
		gate.AddComponent<SoundBarrierLevel4>().doorOpensSound = Sound("GateOpens");
		GameObject whisper = Obj("SoundTriggerDemonGate", null, 0, 1, 45);
		// The whisper trigger is tagged "SoundTrigger", so enemy projectiles pass through it. It
		// sits at z = 45, just before the gate at z = 50.
		whisper.tag = "SoundTrigger";
		Box(whisper, 6, 4, 1, true);
		whisper.AddComponent<AudioSource>().clip = Clip("DemonWhisper");
		whisper.AddComponent<SoundTrigger>().timebetweenplays = 5;
		// The solid blocker at z = 52 sits just past the gate, and the credits trigger is at z =
		// 70.
		Box(Obj("ExploitBlockerRemovable", null, 0, 1, 52), 6, 4, 1, false);
		Box(Obj("RollCredits", null, 0, 1, 70), 6, 4, 1, true).gameObject.AddComponent<RollCredits>();
	}

	static void Credits () {
		GameObject credits = Obj("Credits", null, 0, 0, 0);
		credits.AddComponent<CreditsScroll>().scrollSpeed = 2;
		credits.AddComponent<Creditcursor>();
	}
}
