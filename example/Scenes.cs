/*
 * Builds every scene's objects from code. Build picks a set-up by scene name, and each set-up
 * creates the named objects, tags, components and blank assets that the game's scripts look up by
 * name or tag. Install gives Host the scene list and Build. Small helpers make the pieces: Go
 * makes objects, Label and UIText make text, and further helpers make textures, sprites and menu
 * buttons, while Set writes private fields by reflection. Most scenes begin with SoundManager and
 * Fade, and Arena also fills the ObjectPool's prefabs and makes four players with split-screen
 * cameras.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scene set-ups: for each scene, the objects its scripts look up, with blank placeholder art and sound.
public static class Scenes
{
	/// <summary>
	/// Build has a case for each of these names; a name missing from its switch creates nothing.
	/// </summary>
	public static readonly string[] Levels = { "TitleScreen", "MainMenu", "HowToPlay", "Credits", "SlotMachine",
		"Gartatia_Level1", "Gartatia_Level3", "Gartatia_Level4", "EndScreen", "Podium" };

	/// <summary>
	/// Only place here that sets Host's scene list and scene builder; Build becomes the delegate
	/// that sets up a scene by name.
	/// </summary>
	public static void Install()
	{
		Host.Levels = Levels;
		Host.BuildScene = Build;
	}

	public static void Build(string name)
	{
		// HowToPlay and Credits share Pages: how-to-play goes on to SlotMachine, credits go back
		// to MainMenu. All three Gartatia levels get the same Arena.
		switch (name)
		{
			case "TitleScreen": TitleScreen(); break;
			case "MainMenu": MainMenu(); break;
			case "HowToPlay": Pages(false, "SlotMachine"); break;
			case "Credits": Pages(true, "MainMenu"); break;
			case "SlotMachine": SlotMachine(); break;
			case "EndScreen": EndScreen(); break;
			case "Podium": Podium(); break;
			case "Gartatia_Level1": case "Gartatia_Level3": case "Gartatia_Level4": Arena(); break;
		}
	}

	/// <summary>
	/// Tags only when one is given; Unity throws if the tag isn't defined in the project. With no
	/// parent, the position is in world space.
	/// </summary>
	static GameObject Go(string name, GameObject parent = null, string tag = null, float x = 0, float y = 0, float z = 0)
	{
		GameObject g = new GameObject(name);
		if (tag != null)
			g.tag = tag;
		if (parent != null)
			g.transform.parent = parent.transform;
		// Written after parenting: assigning transform.parent keeps the world position, so setting
		// localPosition afterwards is what makes x, y, z relative to the parent.
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>
	/// The text defaults to empty, so labels whose text a script fills in later start blank.
	/// </summary>
	static TextMesh Label(string name, GameObject parent = null, string text = "")
	{
		TextMesh t = Go(name, parent).AddComponent<TextMesh>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// Unlike Label, a parent is always passed here: these Text objects go under a Canvas.
	/// </summary>
	static Text UIText(string name, GameObject parent)
	{
		return Go(name, parent).AddComponent<Text>();
	}

	static Texture2D Texture(string name)
	{
		// A new 64 by 64 texture carrying the given name.
		return new Texture2D(64, 64) { name = name };
	}

	static Texture2D[] Textures(string name)
	{
		// Four textures numbered from 1, one per player: Textures("Crosshair") gives Crosshair1 to
		// Crosshair4.
		return Enumerable.Range(1, 4).Select(i => Texture(name + i)).ToArray();
	}

	static List<Sprite> Sprites(string name)
	{
		// Same numbering as Textures, as sprites in a list: Sprites("Neutral") gives Neutral1 to
		// Neutral4.
		return Enumerable.Range(1, 4).Select(i => new Sprite(name + i)).ToList();
	}

	// a private [SerializeField] set as the inspector would
	static void Set(object component, string field, object value)
	{
		// Finds a non-public instance field by exact name on the component's runtime type; a
		// misspelt name makes GetField return null, and the SetValue call then throws
		// NullReferenceException.
		component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
	}

	static void SoundManager()
	{
		// Tagged SoundManager, with one clip per Sounds name, named after it and ordered by the
		// enum's values.
		Go("GO_SoundManager", null, "SoundManager").AddComponent<SoundManager>().GameSounds =
			Enum.GetNames(typeof(Sounds)).Select(s => new AudioClip(s, 1)).ToArray();
	}

	// the screen fade, and the menus' music playing and looping from the scene's start
	static void Fade(bool music = true)
	{
		// GUITexture for ScreenFade to draw on, AudioSource for MusicFade to turn down.
		GameObject fade = Go("Fade");
		fade.AddComponent<GUITexture>();
		AudioSource source = fade.AddComponent<AudioSource>();
		// EndScreen passes false: its source gets no clip and stays silent.
		if (music)
		{
			(source.clip, source.loop) = (new AudioClip("MenuMusic", 1), true);
			// Clip and loop are set before Play, so the music starts with the scene and repeats.
			source.Play();
		}
		// Added after the GUITexture and AudioSource: ScreenFade's Awake, which runs as it is
		// added, uses the GUITexture, and MusicFade's Start fetches the AudioSource.
		fade.AddComponent<ScreenFade>();
		fade.AddComponent<MusicFade>();
	}

	static void TitleScreen()
	{
		SoundManager();
		Fade();
		// The title moves on to MainMenu through TimedLevelChange with a time of 3.
		TimedLevelChange change = Go("Title").AddComponent<TimedLevelChange>();
		change.TimeUntilLevelLoad = 3;
		change.LevelToLoad = "MainMenu";
	}

	static void MainMenu()
	{
		SoundManager();
		Fade();
		// Only the main menu's controller starts enabled. The four sub-menus start disabled and
		// are reached through buttons naming their Menus value. CREDITS is a scene load, not a
		// menu.
		Menu("MainMenuController", ButtonBehavior.Menus.MainMenu, true,
			Button("PLAY", ButtonBehavior.Menus.GameModes),
			Button("HOW TO PLAY", ButtonBehavior.Menus.HowToPlay),
			Button("OPTIONS", ButtonBehavior.Menus.Option),
			Button("CREDITS", "Credits"),
			Button("QUIT", ButtonBehavior.Menus.Quit));
		Menu("GameModesController", ButtonBehavior.Menus.GameModes, false,
			Button("SLOT MACHINE", "SlotMachine"),
			Button("BACK", ButtonBehavior.Menus.MainMenu));
		Menu("HowToPlayController", ButtonBehavior.Menus.HowToPlay, false,
			Button("CONTROLS", "HowToPlay"),
			Button("BACK", ButtonBehavior.Menus.MainMenu));
		Menu("OptionsController", ButtonBehavior.Menus.Option, false,
			Button("BACK", ButtonBehavior.Menus.MainMenu));
		// YES passes a null level, which Button turns into the exit command.
		Menu("QuitController", ButtonBehavior.Menus.Quit, false,
			Button("YES", null),
			Button("NO", ButtonBehavior.Menus.MainMenu));
	}

	/// <summary>
	/// A null level gives an exit button with no CommandLevelLoad; any other string gives a load
	/// button carrying that scene name.
	/// </summary>
	static MenuCommand Button(string text, string level)
	{
		MenuCommand command = Label(text, null, text).gameObject.AddComponent<MenuCommand>();
		command.CommandToUse = level == null ? MenuCommand.CommandChoice.ExitGame : MenuCommand.CommandChoice.LoadLevel;
		if (level != null)
			command.gameObject.AddComponent<CommandLevelLoad>().LevelToLoad = level;
		return command;
	}

	/// <summary>
	/// Opens another menu: CommandTriggerMenu holds the Menus value to open.
	/// </summary>
	static MenuCommand Button(string text, ButtonBehavior.Menus menu)
	{
		MenuCommand command = Label(text, null, text).gameObject.AddComponent<MenuCommand>();
		command.CommandToUse = MenuCommand.CommandChoice.TriggerMenu;
		command.gameObject.AddComponent<CommandTriggerMenu>().MenuToTrigger = menu;
		return command;
	}

	/// <summary>
	/// Buttons arrive unparented and are laid out in world space as a column: main-menu buttons at
	/// x = -5, sub-menu buttons at x = 5, from y = 3 down 1.5 each. For example, the third button
	/// (i = 2) sits at y = 0.
	/// </summary>
	static void Menu(string name, ButtonBehavior.Menus menu, bool main, params MenuCommand[] buttons)
	{
		MenuController controller = Go(name).AddComponent<MenuController>();
		controller.enabled = main;
		controller.Buttons = buttons;
		for (int i = 0; i < buttons.Length; i++)
		{
			buttons[i].transform.position = new Vector3(main ? -5 : 5, 3 - 1.5f * i, 0);
			ButtonBehavior button = buttons[i].gameObject.AddComponent<ButtonBehavior>();
			button.parentMenu = menu;
			button.menuType = main ? ButtonBehavior.MenuHierarchy.Main : ButtonBehavior.MenuHierarchy.Sub;
			button.escapeDirection = main ? ButtonBehavior.EscapeDirections.Left : ButtonBehavior.EscapeDirections.Right;
			button.feedbackDirection = ButtonBehavior.EscapeDirections.Right;
			// The button's place in this menu's Buttons array, matching the order the buttons were
			// passed.
			button.indexReference = i;
		}
	}

	// How to play (pages, then on to the game) and credits (pages, then back to the menu)
	static void Pages(bool credits, string next)
	{
		SoundManager();
		Fade();
		// The same controller serves both page sets; Credits selects which, and SceneToLoad is
		// where the last page leads.
		HowToPlayController pages = Go("Pages").AddComponent<HowToPlayController>();
		pages.Credits = credits;
		pages.SceneToLoad = next;
		Label("Previous");
		Label("Next", null, "NEXT");
	}

	static void SlotMachine()
	{
		SoundManager();
		// The slot machine scene has no Fade and no menu music.
		Go("RoundManagerMaker").AddComponent<CreateRoundManager>();
		GameObject machine = Go("SlotMachine");
		machine.AddComponent<SlotMachineLogic>();
		machine.AddComponent<InLevelSlotMachine>();
		SlotMachineUIManager ui = machine.AddComponent<SlotMachineUIManager>();
		ui.DefaultIcon = new Sprite("DefaultIcon");
		ui.ShuffleStopFeedback = Sounds.VictoryStamp;
		ui.ShufflingSound = Sounds.Woosh;
		// Names go in the order of their enum's values from 1: Dodgeballs pairs with value 1 of
		// Balls and Bouncy with value 5.
		ui.BallIcons = Icons<SlotMachineUIManager.BallIcon, Balls>("Dodgeballs", "Bomb", "Goo", "Black Hole", "Bouncy");
		ui.LevelIcons = Icons<SlotMachineUIManager.LevelIcon, Arenas>("Arena", "Ball Court", "Hallways");
		ui.RulesIcons = Icons<SlotMachineUIManager.RulesIcon, Rules>("Free For All", "Team Deathmatch");
		ui.PlayerModsIcons = Icons<SlotMachineUIManager.PlayerModsIcon, PlayerMods>("Normal", "Giant", "Mini", "Floaty", "High Jump", "Hyper");
		GameObject parent = Go("UIParent");
		// Slots P1Slot to P4Slot, each with a TypeText label and a TypeIcon sprite renderer.
		for (int i = 1; i <= 4; i++)
		{
			GameObject slot = Go("P" + i + "Slot", parent);
			// Shadow is made a child of TypeText, not of the slot.
			Label("Shadow", Label("TypeText", slot).gameObject);
			Go("TypeIcon", slot).AddComponent<SpriteRenderer>();
		}
		Label("RoundNumber").gameObject.AddComponent<UpdateRoundNumber>();
		Label("RoundsToWin").gameObject.AddComponent<UpdateRoundsRemaining>();
		GameObject standings = Go("StandingsText");
		for (int i = 1; i <= 4; i++)
			Label("Score_Player" + i, standings);
		standings.AddComponent<UpdateScoreUI>();
	}

	static List<I> Icons<I, T>(params string[] names) where I : SlotMachineUIManager.SlotElementIcon<T>, new()
	{
		// Index i maps to enum value i + 1, so value 0 gets no icon. Enum.ToObject also accepts
		// values the enum doesn't declare, so a surplus name yields an undeclared value rather
		// than an error.
		return names.Select((n, i) => new I { Name = n, type = (T)Enum.ToObject(typeof(T), i + 1), sprite = new Sprite(n) }).ToList();
	}

	// Results of the round, then on to the next round's slot machine
	static void EndScreen()
	{
		SoundManager();
		// Fade without music: the results screen only fades the picture.
		Fade(false);
		// One TableEntry per player, the standing icons, and on the same object a TimedLevelChange
		// that goes back to SlotMachine with a time of 10.
		ResultsTable results = Go("Results").AddComponent<ResultsTable>();
		results.P1Stats = Entry(1);
		results.P2Stats = Entry(2);
		results.P3Stats = Entry(3);
		results.P4Stats = Entry(4);
		results.NeutralPlayerStandingIcons = Sprites("Neutral");
		results.WinningPlayerStandingIcons = Sprites("Winning");
		results.LosingPlayerStandingIcons = Sprites("Losing");
		TimedLevelChange change = results.gameObject.AddComponent<TimedLevelChange>();
		change.TimeUntilLevelLoad = 10;
		change.LevelToLoad = "SlotMachine";
	}

	static TableEntry Entry(int player)
	{
		// P1Stats to P4Stats, each with an ICON sprite renderer and Kills, Deaths and Selfs text
		// meshes as children.
		TableEntry entry = Go("P" + player + "Stats").AddComponent<TableEntry>();
		Go("ICON", entry.gameObject).AddComponent<SpriteRenderer>();
		entry.tmKills = Label("Kills", entry.gameObject);
		entry.tmDeaths = Label("Deaths", entry.gameObject);
		entry.tmSelfs = Label("Selfs", entry.gameObject);
		return entry;
	}

	static void Podium()
	{
		// No SoundManager or Fade here. The three animator controllers go into private fields
		// through Set, as the inspector would fill them.
		SetPodiumPositions podium = Go("Podium").AddComponent<SetPodiumPositions>();
		Set(podium, "WinnerAnimator", new RuntimeAnimatorController("Winner"));
		Set(podium, "NormalAnimator", new RuntimeAnimatorController("Normal"));
		Set(podium, "LoserAnimator", new RuntimeAnimatorController("Loser"));
		string[] places = { "1st", "2nd", "3rd", "4th" };
		for (int i = 0; i < 4; i++)
		{
			// Positions tagged PodiumPosition at x = 3i - 4.5 and y = 3 - i: 1st at (-4.5, 3),
			// then each place 3 further right and 1 lower, down to 4th at (4.5, 0).
			Go(places[i], null, "PodiumPosition", 3 * i - 4.5f, 3 - i);
			// Player1 to Player4 sit under the podium, each with a Kid child carrying an Animator.
			Go("Kid", Go("Player" + (i + 1), podium.gameObject)).AddComponent<Animator>();
		}
		Label("MarqueeText");
		Label("WinnerText").gameObject.AddComponent<UpdateWinnerText>();
		Go("BackToMainMenu").AddComponent<BackToMainMenu>();
	}

	// Gartatia_Level1, 3 and 4: a walled floor, the four players facing +z (1 behind 2, 3 behind 4), spawn points ahead of
	// player 1, the match managers and their UI
	static void Arena()
	{
		SoundManager();
		Go("BackgroundMusic").AddComponent<BackgroundMusic>();
		GameObject level = Go("Level");
		// The ground's top is at y = 0: a box 1 thick, centred at -0.5, covering 40 by 40.
		Go("Ground", level, "Ground", 0, -0.5f).AddComponent<BoxCollider>().size = new Vector3(40, 1, 40);
		// Walls stand at ±20.5, just outside the floor's ±20 edge. Centred at 4.5 and 11 high,
		// they span y = -1 to 10. North and south are 42 wide so that they cover the corners.
		Go("WallNorth", level, "Wall", 0, 4.5f, 20.5f).AddComponent<BoxCollider>().size = new Vector3(42, 11, 1);
		Go("WallSouth", level, "Wall", 0, 4.5f, -20.5f).AddComponent<BoxCollider>().size = new Vector3(42, 11, 1);
		Go("WallEast", level, "Wall", 20.5f, 4.5f).AddComponent<BoxCollider>().size = new Vector3(1, 11, 40);
		Go("WallWest", level, "Wall", -20.5f, 4.5f).AddComponent<BoxCollider>().size = new Vector3(1, 11, 40);

		// The name matters: GooBehavior and IntroCanvasLogic look this object up with
		// GameObject.Find("LevelSettings").
		GameObject settings = Go("LevelSettings");
		settings.AddComponent<GlobalVariables>();
		settings.AddComponent<BallEventManager>();
		settings.AddComponent<DeathManager>();
		settings.AddComponent<FreeForAll_ScoreManager>();
		// Four Regular balls each; LevelStats.Initialize copies this list into every player's
		// inventory.
		settings.AddComponent<LevelStats>().UniversalStartingInventory = Enumerable.Repeat(BallTypes.Regular, 4).ToList();
		PlayerStats stats = settings.AddComponent<PlayerStats>();
		// One crosshair per player; PlayerStats.Initialize copies this array to restore after a
		// no-ammo swap.
		stats.Crosshairs = Textures("Crosshair");
		stats.NoAmmoCrosshair = Texture("NoAmmoCrosshair");
		stats.CustomLabel = new GUIStyle();
		// Four per team, named Blue1 to Blue4 and Red1 to Red4.
		stats.BluePlayerMaterials = Enumerable.Range(1, 4).Select(i => new Material("Blue" + i)).ToArray();
		stats.RedPlayerMaterials = Enumerable.Range(1, 4).Select(i => new Material("Red" + i)).ToArray();
		Pool(settings.AddComponent<ObjectPool>());
		UIStandingsManager standings = settings.AddComponent<UIStandingsManager>();
		standings.Background = Texture("StandingsBackground");
		standings.NeutralPlayerStandingIcons = Textures("Neutral").ToList();
		standings.WinningPlayerStandingIcons = Textures("Winning").ToList();
		standings.LosingPlayerStandingIcons = Textures("Losing").ToList();
		standings.customLabel = new GUIStyle();

		GameObject intro = Go("IntroCanvas");
		intro.AddComponent<Canvas>();
		// IntroCanvasLogic.SetText finds these children by name, so the names must stay as
		// written.
		foreach (string text in new[] { "Arena", "Balls", "Rules", "Mods", "KillsToWin" })
			UIText(text, intro);
		intro.AddComponent<IntroCanvasLogic>();
		GameObject clock = Go("ClockCanvas");
		clock.AddComponent<Canvas>();
		UIText("TimerTop", clock);
		UIText("TimerBottom", clock);
		// SplitScreenCanvas gets a bare Canvas and no children.
		Go("SplitScreenCanvas").AddComponent<Canvas>();
		GameObject score = Go("ScoreCanvas");
		score.AddComponent<Canvas>();
		UIText("BlueScore", score);
		UIText("RedScore", score);
		GameObject scoreboard = Go("Scoreboard");
		for (int i = 1; i <= 4; i++)
			Label("ScorePlayer" + i, scoreboard);
		scoreboard.AddComponent<ScoreboardLogic>();
		// Drawn with a GUITexture and given no other component here.
		Go("DebugPowerBar").AddComponent<GUITexture>();
		PauseMenu();

		GameObject spawner = Go("RandomSpawnerObject");
		spawner.AddComponent<RandomSpawner>();
		// Spawn points at z = 2, 7 and 12, since the loop steps by 5 and stops past 12. All sit at
		// x = -3, y = 1 under the spawner.
		for (int z = 2; z <= 12; z += 5)
		{
			GameObject point = Go("SpawnPoint", spawner, null, -3, 1, z);
			point.AddComponent<BoxCollider>().isTrigger = true;
			// Read after Go has placed the point, so it holds the world position; with the spawner
			// at the origin that is (-3, 1, z).
			point.AddComponent<SpawnPointLogic>().spawnPosition = point.transform.position;
		}

		// x = -3 for players 1 and 2 and x = 3 for players 3 and 4; z = -8 for the back pair and
		// -3 for the front.
		Player(1, -3, -8);
		Player(2, -3, -3);
		Player(3, 3, -8);
		Player(4, 3, -3);
	}

	static void Player(int number, float x, float z)
	{
		// Centre at y = 1: the 2-high box below then stands on the ground's top at y = 0.
		GameObject player = Go("Player" + number, null, "Player", x, 1, z);
		player.layer = 2; // Ignore Raycast: the cameras' rays pass the players
		player.AddComponent<Rigidbody>();
		player.AddComponent<BoxCollider>().size = new Vector3(0.5f, 2, 0.5f);
		GameObject kid = Go("Kid", player);
		kid.AddComponent<Animator>();
		Go("Kid", kid).AddComponent<SkinnedMeshRenderer>();
		GameObject bone = kid;
		// Nested objects, each the child of the one before, from Base down to
		// RightMiddleIntermediate. Base hangs under the outer Kid, beside the inner Kid.
		foreach (string name in "Base/Hips/Spine/Chest/RightShoulder/RightUpperArm/RightForeArm/RightHand/RightMiddleProximal/RightMiddleIntermediate".Split('/'))
			bone = Go(name, bone);
		// Feet at y = -1, the bottom of the 2-high box; the stomp trigger at 1.1, just above its
		// top at 1. Both are thin triggers from Trigger.
		Trigger(Go("Feet", player, "Feet", 0, -1));
		Trigger(Go("StompTrigger", player, null, 0, 1.1f)).gameObject.AddComponent<StompTrigger>();
		GameObject camera = Go("Player" + number + "Camera");
		// Screen quarters: odd players on the left half, players 1 and 2 on the top half. For
		// example, player 4 gets (0.5, 0, 0.5, 0.5), the bottom right.
		camera.AddComponent<Camera>().rect = new Rect(number % 2 == 1 ? 0 : 0.5f, number <= 2 ? 0.5f : 0, 0.5f, 0.5f);
		// The camera stays unparented; PlayerStateManager reaches it through the CameraController
		// given to it here.
		PlayerStateManager state = player.AddComponent<PlayerStateManager>();
		state.PlayerNumber = number;
		state.PlayerCamera = camera.AddComponent<CameraController>();
		player.AddComponent<PlayerShooting>();
		player.AddComponent<PlayerMovement>();
		player.AddComponent<AnimationController>();
		player.AddComponent<CollisionManager>();
	}

	/// <summary>
	/// A flat 0.5 by 0.2 by 0.5 trigger, for sensing contact without blocking movement.
	/// </summary>
	static BoxCollider Trigger(GameObject g)
	{
		BoxCollider box = g.AddComponent<BoxCollider>();
		box.size = new Vector3(0.5f, 0.2f, 0.5f);
		box.isTrigger = true;
		return box;
	}

	// the ball, particle and goo prefabs, kept under an inactive object so that their copies are active
	static void Pool(ObjectPool pool)
	{
		// Deactivated before any prefab is added under it, so the behaviours added below get no
		// Awake or Start while they sit here as templates.
		GameObject prefabs = Go("Prefabs");
		prefabs.SetActive(false);
		GameObject bomb = BallPrefab(prefabs, "BombBall", "BombBehavior");
		BombBehavior bombBehavior = bomb.GetComponent<BombBehavior>();
		bombBehavior.ExplosionSpeed = 0.2f;
		bombBehavior.ExplosionForceMagnitude = 10;
		GameObject explosion = Go("ExplosionCollider", bomb);
		explosion.AddComponent<SphereCollider>().isTrigger = true;
		explosion.AddComponent<StoreCollidedObjects>();
		GameObject goo = BallPrefab(prefabs, "GooBall", "GooBehavior");
		StickyGooGenerator generator = goo.AddComponent<StickyGooGenerator>();
		// One Splat object, shared by the goo ball and its pellets.
		generator.Splat = Go("Splat", prefabs);
		// A ball-shaped prefab whose behaviour is a StickyGooGenerator. It is untagged, shares the
		// goo's Splat and has OriginalSplat off.
		GameObject pellet = BallPrefab(prefabs, "SplatPellet", "StickyGooGenerator");
		pellet.tag = "Untagged";
		pellet.GetComponent<StickyGooGenerator>().Splat = generator.Splat;
		pellet.GetComponent<StickyGooGenerator>().OriginalSplat = false;
		generator.SplatPellet = pellet;
		GameObject blackHole = BallPrefab(prefabs, "BlackHoleBall", "BlackHoleBehavior");
		Go("ParticleSystem", blackHole).AddComponent<ParticleSystem>();
		// Indexed by BallTypes value, since ObjectPool.GetBall reads BallPrefabs[(int)type]. Slot
		// 0 is null; Dodgeball, bomb, goo, black hole and bouncy take 1 to 5.
		pool.BallPrefabs = new[] { null, BallPrefab(prefabs, "Dodgeball", "BallBehavior"), bomb, goo, blackHole, BallPrefab(prefabs, "BouncyBall", "BouncyBehavior") };
		// One prefab per ParticleTypes name, ordered by the enum's values; only BallDormant and
		// BallTrail loop.
		pool.ParticlePrefabs = Enum.GetNames(typeof(ParticleTypes)).Select(name =>
		{
			GameObject system = Go(name + "Particles", prefabs);
			system.AddComponent<ParticleSystem>().loop = name == "BallDormant" || name == "BallTrail";
			system.AddComponent<ParticleSystemController>();
			return system;
		}).ToArray();
		pool.ConfettiPrefab = Go("Confetti", prefabs);
		pool.ConfettiPrefab.AddComponent<ParticleSystem>().loop = false;
		// One ammo sprite per BallTypes name, ordered by the enum's values, read by
		// GetAmmoSpriteFromBallType with the type's number.
		pool.AmmoSprites = Enum.GetNames(typeof(BallTypes)).Select(name => new Sprite(name + "Ammo")).ToArray();
	}

	static GameObject BallPrefab(GameObject prefabs, string name, string behaviour)
	{
		// Tagged Ball, which BallPrefab's callers may re-tag, as the pellet's caller does.
		GameObject ball = Go(name, prefabs, "Ball");
		ball.transform.localScale = Vector3.one * 0.3f;
		ball.AddComponent<SphereCollider>();
		ball.AddComponent<Rigidbody>();
		// The behaviour is added by its class name, so the string must match an existing
		// MonoBehaviour class.
		ball.AddComponent(behaviour);
		return ball;
	}

	static void PauseMenu()
	{
		GameObject menu = Go("PauseMenu");
		PauseMenu pause = menu.AddComponent<PauseMenu>();
		// Each public GameObject field of PauseMenu gets a child of the same name: a Text when the
		// name starts with Text, otherwise a hidden Image. The field is then pointed at that
		// child.
		foreach (System.Reflection.FieldInfo field in typeof(PauseMenu).GetFields().Where(f => f.FieldType == typeof(GameObject)))
		{
			GameObject part = Go(field.Name, menu);
			if (field.Name.StartsWith("Text"))
				part.AddComponent<Text>();
			else
				part.AddComponent<Image>().enabled = false;
			field.SetValue(pause, part);
		}
		(pause.Text6.GetComponent<Text>().text, pause.Text7.GetComponent<Text>().text) = ("Sound Volume", "Music Volume");
		// Text6 and Text7 must be among PauseMenu's Text fields for the volume labels; both start
		// hidden.
		pause.Text6.GetComponent<Text>().enabled = pause.Text7.GetComponent<Text>().enabled = false;
		pause.mute = new Sprite("Mute");
		pause.unmute = new Sprite("Unmute");
	}
}

