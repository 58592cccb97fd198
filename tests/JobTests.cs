using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// One test a job of GAME.md: each starts the job's scene of the host's set-ups and plays it with frames of input
public class JobTests
{
	static int Ammo(int player) => GameObject.Find("Player" + player).GetComponent<PlayerShooting>().GetAmmoCount();

	/// <summary>
	/// Each call makes its own GameObject. Components that must share one are added to the returned
	/// component's gameObject, as in Job17.
	/// </summary>
	static T Add<T>(string name = "Effect") where T : Component => new GameObject(name).AddComponent<T>();

	[Fact]
	public void Job01_MainMenu()
	{
		Start("TitleScreen");
		// The title screen must hand over to MainMenu within 200 frames.
		Frames(200);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		// the selected button stands out to the right; a sub-menu comes in from the right as the main menu leaves
		Press("DownArrow", 10);
		// The selected button sits at x -2 and the rest at -5.
		Assert.Equal(-2, At("HOW TO PLAY").x, 2);
		Assert.Equal(-5, At("PLAY").x, 2);
		Press("Return", 60);
		// The sub-menu is in at x 8, and the main menu's button has gone out to -35.
		Assert.Equal(8, At("CONTROLS").x, 2);
		Assert.Equal(-35, At("HOW TO PLAY").x, 2);
		Press("B_1", 60);
		// Backing out reverses this: CONTROLS is back at 35, and HOW TO PLAY is still selected at
		// -2.
		Assert.Equal(35, At("CONTROLS").x, 2);
		Assert.Equal(-2, At("HOW TO PLAY").x, 2);
		Press("L_YAxis_2=1", 3);
		Press("DownArrow", 3);
		Assert.Equal(-2, At("CREDITS").x, 2);
		Press("A_3", 20);
		// screen and music fade out, then the level loads
		AudioSource music = GameObject.Find("Fade").GetComponent<AudioSource>();
		// Twenty frames in, the music is below 0.6 but still playing. Forty more frames finish the
		// fade and load Credits.
		Assert.True(music.isPlaying && music.volume < 0.6f);
		Frames(40);
		Assert.Equal("Credits", Application.loadedLevelName);
		Start("MainMenu");
		Frames(2);
		// up from the first button wraps to QUIT, whose sub-menu's YES ends the game
		Press("UpArrow");
		Press("Return", 30);
		Assert.Equal(8, At("YES").x, 2);
		Press("Escape", 30);
		Assert.Equal(35, At("YES").x, 2);
		Press("Return", 30);
		Press("Return");
		// Host.Quit is what stops the example program's input loop.
		Assert.True(Host.Quit);
		NoErrors();
	}

	[Fact]
	public void Job02_HowToPlayAndCredits()
	{
		// pages wait for the fade in, then slide by 30; before the first page is the main menu, after the last the game
		Start("HowToPlay");
		Frames(40);
		// On the first page Previous reads MAIN MENU; from the second page on it reads PREVIOUS.
		Assert.Equal("MAIN MENU", Text("Previous"));
		Press("RightArrow", 30);
		// One slide moves the pages by 30.
		Assert.Equal(-30, At("Pages").x, 2);
		Assert.Equal("PREVIOUS", Text("Previous"));
		Press("B_1");
		Press("LeftArrow", 60);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Start("HowToPlay");
		Frames(40);
		// Return leaves for the game even from the first page.
		Press("Return", 60);
		Assert.Equal("SlotMachine", Application.loadedLevelName);
		Start("Credits");
		Frames(40);
		for (int i = 0; i < 4; i++)
			Press("A_1");
		Frames(100);
		// Four slides of 30 give -120. That is the fifth page, the last, whose Next reads MAIN
		// MENU.
		Assert.Equal(-120, At("Pages").x, 2);
		Assert.Equal("MAIN MENU", Text("Next"));
		// Return keeps the credits scene; only Space leaves it.
		Press("Return", 60);
		Assert.Equal("Credits", Application.loadedLevelName);
		Press("Space", 60);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job03_SlotMachine()
	{
		Start("SlotMachine");
		// Reel order follows drawn below: balls, level, rules, player mods.
		string[] reels = Enumerable.Range(1, 4).Select(i => "UIParent/P" + i + "Slot/TypeText").ToArray();
		Frames(10);
		Assert.Equal("Round 1", Text("RoundNumber"));
		Assert.Equal("FIRST TO 3 WINS!", Text("RoundsToWin"));
		string[] shuffling = reels.Select(Text).ToArray();
		Frames(20);
		// Still shuffling, the reels show other texts 20 frames later.
		Assert.NotEqual(shuffling, reels.Select(Text));
		Press("A_2");
		// Pressing A while the reels turn does not leave the scene.
		Assert.Equal("SlotMachine", Application.loadedLevelName);
		// the reels stop one after another on the drawn set-up
		Frames(450);
		LevelSetupInfo info = GameObject.FindWithTag("LevelSetupManager").GetComponent<LevelSetupManager>().GetLevelSetupInfo();
		string[] drawn = { info.GetBallsName(), info.GetLevelName(), info.GetLevelRules() == Rules.FreeForAll ? "Free For All" : "Team Deathmatch", info.GetPlayerModsName() };
		Assert.Equal(drawn, reels.Select(Text));
		// The level reel's shadow text and icon sprite follow its name.
		Assert.Equal(drawn[1], Text(reels[1] + "/Shadow"));
		Assert.Equal(drawn[1], GameObject.Find("UIParent/P2Slot/TypeIcon").GetComponent<SpriteRenderer>().sprite.name);
		Assert.True(Playing(Sounds.VictoryStamp));
		Frames(30);
		Assert.Equal(drawn, reels.Select(Text));
		// A or Start once the reels have stopped
		Press("Start_3");
		// The arena scene is named after the drawn arena value.
		Assert.Equal(info.GetLevelArena().ToString(), Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job04_SetUpByKeys()
	{
		Start("SlotMachine");
		Frames(1);
		// a digit past the list is ignored; CapsLock starts over
		Press("CapsLock");
		Press("9");
		Press("4");
		Press("CapsLock");
		// Digits pick balls, arena, rules and mods in that order, counted from 1. Here 2 is Bomb,
		// 3 is Hallways, 2 is team deathmatch and 3 is Mini.
		foreach (string digit in new[] { "2", "3", "2", "3" })
			Press(digit);
		Assert.Equal("Gartatia_Level4", Application.loadedLevelName);
		Assert.Equal("Hallways", Text("IntroCanvas/Arena"));
		Assert.Equal("Bomb", Text("IntroCanvas/Balls"));
		Assert.Equal("TeamDeathMatch", Text("IntroCanvas/Rules"));
		Assert.Equal("Mini", Text("IntroCanvas/Mods"));
		NoErrors();
	}

	[Fact]
	public void Job05_MatchStart()
	{
		// In Job04's digit order, rules digit 1 is free for all and mods digit 2 is Giant.
		Arena("1112", false);
		Assert.Equal("First to 5 kills", Text("IntroCanvas/KillsToWin"));
		Assert.Equal("Giant", Text("IntroCanvas/Mods"));
		Assert.IsType<FreeForAll_ScoreManager>(Constants.FindScoreManager());
		// Giant doubles the players' scale.
		Assert.Equal(Vector3.one * 2, GameObject.Find("Player3").transform.localScale);
		// The clock canvas stays off through the intro.
		Assert.False(GameObject.Find("ClockCanvas").GetComponent<Canvas>().enabled);
		Frames(5);
		// Each player starts with 4 balls.
		Assert.Equal(4, Ammo(1));
		Assert.Empty(Host.Labels);
		// after the intro: the match UI and the round clock
		Frames(150);
		Assert.Null(GameObject.Find("IntroCanvas"));
		Assert.True(GameObject.Find("ClockCanvas").GetComponent<Canvas>().enabled);
		Assert.Contains("Crosshair1", Host.Labels);
		string clock = Text("ClockCanvas/TimerTop");
		Frames(100);
		Assert.Equal(int.Parse(clock) - 2, int.Parse(Text("ClockCanvas/TimerBottom")));
		NoErrors();
		// an arena started on its own plays free for all with the scene's settings
		Start("Gartatia_Level1");
		Frames(60);
		Assert.Equal("178", Text("ClockCanvas/TimerTop"));
		Hit(1, 2);
		Assert.Equal(1, Score(1).Score);
		NoErrors();
	}

	[Fact]
	public void Job06_MovingAndLooking()
	{
		Arena("1111");
		Frames(25, "L_YAxis_1=-1");
		Assert.True(At("Player1").z > -6.5f);
		Assert.Equal(PlayerStates.Walking, GameObject.Find("Player1").GetComponent<PlayerStateManager>().GetCurrentState());
		Assert.Equal(-1, GameObject.Find("Player1/Kid").GetComponent<Animator>().GetFloat("DirY"));
		// let go, the player slows to a stop
		Frames(30);
		Vector3 stopped = At("Player1");
		Frames(10);
		// Stopped means no change in z to 3 decimals over 10 frames.
		Assert.Equal(stopped.z, At("Player1").z, 3);
		// a jump, then A in the air stomps down
		Press("A_4", 9);
		float high = At("Player4").y;
		// Nine frames of A lift player 4 above 2.5. Pressing A again in the air brings him lower.
		Assert.True(high > 2.5f);
		Press("A_4", 10);
		Assert.True(At("Player4").y < high);
		// a dodge with the stick at rest dashes ahead
		Press("X_3");
		Assert.Equal(PlayerStates.Dodging, GameObject.Find("Player3").GetComponent<PlayerStateManager>().GetCurrentState());
		Frames(20);
		// From rest, the dodge carries player 3 to about z -5.1.
		Assert.Equal(-5.1f, At("Player3").z, 1);
		Vector3 camera = At("Player2Camera");
		Frames(20, "R_XAxis_2=1");
		Assert.True(GameObject.Find("Player2/Kid").transform.rotation.eulerAngles.y > 30);
		Assert.NotEqual(camera, At("Player2Camera"));
		// a jump while against a wall
		Frames(100, "L_XAxis_1=-1");
		Press("A_1", 9);
		Assert.True(At("Player1").y > 2);
		// walking off a ledge without a jump, the player falls
		BoxCollider ledge = Add<BoxCollider>("Ledge");
		// A 1x3x1 box centred at y 1.5 spans y 0 to 3, so player 4 starts 1.1 above its top.
		ledge.size = new Vector3(1, 3, 1);
		ledge.transform.position = new Vector3(3, 1.5f, -3);
		GameObject.Find("Player4").transform.position = new Vector3(3, 4.1f, -3);
		// Ten idle frames let him land on the ledge before he walks off.
		Frames(10);
		Frames(15, "L_YAxis_4=-1");
		Assert.Equal(PlayerStates.Falling, GameObject.Find("Player4").GetComponent<PlayerStateManager>().GetCurrentState());
		NoErrors();
	}

	[Fact]
	public void Job07_ThrowingAndPickingUp()
	{
		Arena("1111");
		// both charge; player 1 lets go at player 2 ahead, who drops the charged ball on dying and gets it back
		Frames(3, "RB_1", "RB_2");
		// Charging takes a ball from the 4 each player starts with.
		Assert.Equal(3, Ammo(1));
		Assert.Equal(3, Ammo(2));
		Frames(15, "RB_2");
		// Player 1's ball, let go after 3 frames, kills player 2. Player 2's charged ball comes
		// back, so his ammo is 4 again.
		Assert.Equal(1, Score(2).Deaths);
		Assert.Equal(4, Ammo(2));
		Assert.True(Playing(Sounds.BallPickup));
		for (int i = 0; i < 4; i++)
			Press("RB_4");
		// Four throws use up all 4 balls. A fifth press only shows the no-ammo crosshair, and for
		// under 50 frames.
		Assert.Equal(0, Ammo(4));
		Press("RB_4");
		Assert.Equal("NoAmmoCrosshair", Host.Labels.Last());
		Frames(50);
		Assert.Equal("Crosshair4", Host.Labels.Last());
		// thrown at the floor close by, the ball rolls off slowly and comes to rest
		Frames(60, "R_YAxis_1=1");
		// After 60 frames aimed at the floor, the throw leaves no ball in flight 10 frames later.
		Press("RB_1", 10);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<BallBehavior>(), b => b.ThisBall.InFlight);
		NoErrors();
	}

	[Fact]
	public void Job08_SpecialBalls()
	{
		// each thrown by player 1 at player 2 ahead: the bomb blasts player 2 away
		Arena("2111");
		Frames(3, "RB_1");
		Frames(30);
		Assert.Equal(1, Score(2).Deaths);
		Assert.True(At("Player2").z > -3f); // pushed on by the blast
		Assert.True(GameObject.Find("ExplosionParticles(Clone)").GetComponent<ParticleSystem>().isPlaying);

		// the black hole goes on past its victim, pulls in player 4, who walked up beside its way, and kills him
		Arena("4111");
		Frames(60, "L_YAxis_4=-1", "L_XAxis_4=-0.6");
		Frames(30);
		// Player 4 has walked 60 frames and stood 30, so his z is settled before the throw.
		float before = At("Player4").z;
		Frames(3, "RB_1");
		Frames(55);
		// The hole pulls him back more than 0.5 toward -z.
		Assert.True(At("Player4").z < before - 0.5f);
		Assert.Equal(1, Score(4).Deaths);
		// its pull over, picked up (as a player's touch does) and thrown again, it opens on the next player it hits
		Frames(200);
		BlackHoleBehavior hole = Find<BlackHoleBehavior>();
		hole.ThisBall.Active = false;
		Find<ObjectPool>().RemoveBall(hole.gameObject);
		Frames(45, "L_YAxis_1=-1", "L_XAxis_2=1");
		Frames(3, "RB_1");
		Frames(50);
		// An emission rate of 100 is how the opened hole shows.
		Assert.Equal(100, hole.transform.FindChild("ParticleSystem").particleSystem.emissionRate);

		// the bouncy ball rises again off the floor
		Arena("5111");
		Frames(3, "RB_1");
		// 9 is above any height the ball reaches. The loop's increment steps one frame after each
		// reading.
		float low = 9;
		for (int i = 0; i < 40; i++, Frames(1))
			low = Mathf.Min(low, At("BouncyBall(Clone)").y);
		// Ending 0.3 above its lowest point proves a bounce.
		Assert.True(At("BouncyBall(Clone)").y > low + 0.3f);

		// the goo ball sprays pellets, rests where it lands and leaves a splat on the floor
		Arena("3111");
		GameObject.Find("Ground").transform.parent = null; // a floor of its own, not under the level
		Frames(3, "RB_1");
		Frames(20);
		Assert.True(UnityEngine.Object.FindObjectsOfType<StickyGooGenerator>().Length > 5);
		Frames(20);
		Vector3 goo = At("GooBall(Clone)");
		// The splat lies at floor height, y 0 to one decimal.
		Assert.Equal(0, At("Splat(Clone)").y, 1);
		Frames(10);
		// Exact z: the landed goo ball does not move.
		Assert.Equal(goo.z, At("GooBall(Clone)").z);
		// a second goo ball lands on the first: goo on goo springs no pellets
		Frames(3, "RB_1");
		Frames(20);
		int pellets = UnityEngine.Object.FindObjectsOfType<StickyGooGenerator>().Length;
		Frames(3);
		// No new pellets may appear once the second ball has landed.
		Assert.True(UnityEngine.Object.FindObjectsOfType<StickyGooGenerator>().Length <= pellets);
		NoErrors();
	}

	[Fact]
	public void Job09_KillsAndRespawns()
	{
		Arena("1111");
		Vector3[] spawns = Find<RandomSpawner>().GetComponentsInChildren<SpawnPointLogic>().Select(s => s.spawnPosition).ToArray();
		// player 1 runs, jumps and stomps down on player 2's head
		Frames(12, "L_YAxis_1=-1");
		Frames(1, "L_YAxis_1=-1", "A_1");
		Frames(18, "L_YAxis_1=-1");
		Press("A_1", 3);
		Assert.Equal(1, Score(2).Deaths);
		// Kills show as two digits.
		Assert.Equal("01", Text("Scoreboard/ScorePlayer1"));
		Assert.True(Playing(Sounds.StompCrunch));
		Frames(10);
		Assert.Equal(1, At("Player1").y, 1); // no bounce off the dead player's head
		Frames(140);
		// IndexOf and Contains go by Vector3.Equals, which is exact, not the looser ==. A respawn
		// must therefore land on a spawn point exactly.
		int taken = System.Array.IndexOf(spawns, At("Player2"));
		Assert.True(taken >= 0);
		Hit(1, 3);
		// the draw that would put player 3 where player 2 stands
		UnityEngine.Random.seed = Enumerable.Range(0, 99).First(s => { UnityEngine.Random.seed = s; return UnityEngine.Random.Range(0, spawns.Length) == taken; });
		Frames(151);
		Assert.Contains(At("Player3"), spawns);
		// Player 3 still lands on a spawn, but not on the one player 2 holds.
		Assert.NotEqual(spawns[taken], At("Player3"));
		NoErrors();
	}

	[Fact]
	public void Job10_FreeForAll()
	{
		Arena("1111");
		// Kills so far: players 1 and 2 have one each, and 3 and 4 none. Player 3 killed himself.
		Hit(2, 4);
		Hit(1, 2);
		Hit(3, 3);
		Frames(1);
		// standings icons and kills on screen
		Assert.Equal(new[] { "Winning1", "1", "Neutral2", "1", "Losing3", "0", "Neutral4", "0" }, Host.Labels.Take(8));
		Assert.Equal("01", Text("Scoreboard/ScorePlayer1"));
		Frames(160);
		// 1 + 3 + 1 makes player 1's fifth kill, the number this set-up needs to win.
		Hit(1, 2);
		Hit(1, 3);
		Hit(1, 4);
		Frames(160);
		Hit(1, 2);
		Frames(1);
		// only the winner's camera stays, grows to the whole screen and shows the label
		Assert.Equal(new[] { "PLAYER 1 WINS!" }, Host.Labels);
		Assert.True(Playing(Sounds.Whistle));
		Assert.Equal("", Text("ClockCanvas/TimerTop"));
		// Losers' cameras drop to depth -2.
		Assert.Equal(-2, GameObject.Find("Player2Camera").GetComponent<Camera>().depth);
		Frames(100);
		// 100 frames later, the winner's view covers over 90% of the width.
		Assert.True(GameObject.Find("Player1Camera").GetComponent<Camera>().rect.width > 0.9f);
		Frames(160);
		Assert.Equal("EndScreen", Application.loadedLevelName);
		// The report records player 1 as the one with 5 kills.
		Assert.Equal(1, Find<PostMatchReportObject>().Players.Single(p => p.Score == 5).Number);
		Assert.Equal(1, Find<RoundManager>().GetScore(1));
		NoErrors();
	}

	[Fact]
	public void Job11_TeamDeathmatch()
	{
		Arena("1126");
		string[] colours = Enumerable.Range(1, 4).Select(i => GameObject.Find("Player" + i + "/Kid/Kid").GetComponent<SkinnedMeshRenderer>().material.name).ToArray();
		// Team colour is read from the material name, e.g. Blue3 for player 3.
		int[] blue = Enumerable.Range(1, 4).Where(i => colours[i - 1] == "Blue" + i).ToArray();
		int[] red = Enumerable.Range(1, 4).Where(i => colours[i - 1] == "Red" + i).ToArray();
		Assert.Equal(2, blue.Length);
		Assert.Equal(2, red.Length);
		Assert.Equal("0", Text("ScoreCanvas/RedScore"));
		// blue[1] scores most of the six kills the team needs (Hyper) and is the one shown winning
		for (int round = 0; round < 3; round++)
		{
			// In round 0, blue[1] takes both kills; after that, one each. The team reaches 2, 4
			// and 6 kills, 4 of them by blue[1].
			Hit(round == 0 ? blue[1] : blue[0], red[0]);
			Hit(blue[1], red[1]);
			Frames(1);
			if (round < 2)
			{
				Assert.Equal((2 * round + 2).ToString(), Text("ScoreCanvas/BlueScore"));
				Frames(160);
			}
		}
		Assert.Equal(new[] { "BLUE TEAM WINS!" }, Host.Labels);
		// The top scorer's camera stays at depth 0, while his teammate's drops to -2.
		Assert.Equal(0, GameObject.Find("Player" + blue[1] + "Camera").GetComponent<Camera>().depth);
		Assert.Equal(-2, GameObject.Find("Player" + blue[0] + "Camera").GetComponent<Camera>().depth);
		Frames(260);
		Assert.Equal("EndScreen", Application.loadedLevelName);
		// Both blue players get the round, and neither red player does.
		Assert.Equal(new[] { 1, 1, 0, 0 }, blue.Concat(red).Select(Find<RoundManager>().GetScore));
		NoErrors();
	}

	[Fact]
	public void Job12_ClockRunsOut()
	{
		Arena("1111", false);
		// a three-second round, as a scene's tuning would have it
		Find<PlayerStats>().RoundLength = 3;
		Frames(160);
		Assert.Equal("2", Text("ClockCanvas/TimerTop"));
		Hit(3, 1);
		// Player 3 has the only kill when time runs out, so he wins.
		Frames(150);
		Assert.Equal("", Text("ClockCanvas/TimerBottom"));
		Assert.Equal(new[] { "PLAYER 3 WINS!" }, Host.Labels);
		Frames(260);
		Assert.Equal("EndScreen", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job13_Results()
	{
		Start("TitleScreen");
		// Kills/deaths/selfs: P1 2/3/0, P2 5/1/1, P3 0/4/2, P4 2/1/0.
		PlayerScoreInfo[] players = Enumerable.Range(1, 4).Select(i => new PlayerScoreInfo(i)).ToArray();
		(players[0].Score, players[0].Deaths) = (2, 3);
		(players[1].Score, players[1].Deaths, players[1].Selfs) = (5, 1, 1);
		(players[2].Deaths, players[2].Selfs) = (4, 2);
		(players[3].Score, players[3].Deaths) = (2, 1);
		new GameObject("PostMatchReport").AddComponent<PostMatchReportObject>().SaveScore(players[0], players[1], players[2], players[3]);
		// the report a won match leaves, then its results: rows slide in from the right to their ranking's row
		Application.LoadLevel("EndScreen");
		Frames(2);
		Assert.Equal(new[] { "5", "1", "1" }, new[] { "Kills", "Deaths", "Selfs" }.Select(t => Text("P2Stats/" + t)));
		// Two frames in, the rows are still sliding, and P3 starts further right.
		Assert.True(At("P2Stats").x > 25 && At("P3Stats").x > 70);
		Frames(80);
		// Rows sit 3 apart from the top: P2 4.6, P4 1.6, P1 -1.4, P3 -4.4. P4 ranks above P1 on
		// equal kills with fewer deaths.
		Assert.Equal(new[] { -1.4f, 4.6f, -4.4f, 1.6f }, Enumerable.Range(1, 4).Select(i => At("P" + i + "Stats").y));
		Assert.All(Enumerable.Range(1, 4), i => Assert.Equal(0, At("P" + i + "Stats").x));
		string[] icons = Enumerable.Range(1, 4).Select(i => GameObject.Find("P" + i + "Stats/ICON").GetComponent<SpriteRenderer>().sprite.name).ToArray();
		Assert.Equal(new[] { "Neutral1", "Winning2", "Losing3", "Neutral4" }, icons);
		// a standings table over the same rows sets the same icons and slides them in again
		ResultsTable results = Find<ResultsTable>();
		StandingsTable standings = Add<StandingsTable>("Standings");
		(standings.P1Standings, standings.P2Standings, standings.P3Standings, standings.P4Standings) = (results.P1Stats, results.P2Stats, results.P3Stats, results.P4Stats);
		(standings.WinningPlayerStandingIcons, standings.NeutralPlayerStandingIcons, standings.LosingPlayerStandingIcons) = (results.WinningPlayerStandingIcons, results.NeutralPlayerStandingIcons, results.LosingPlayerStandingIcons);
		// The sprites are cleared so that the icons checked next can only come from the standings
		// table.
		foreach (SpriteRenderer icon in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
			icon.sprite = null;
		Frames(2);
		Assert.Equal(icons, Enumerable.Range(1, 4).Select(i => GameObject.Find("P" + i + "Stats/ICON").GetComponent<SpriteRenderer>().sprite.name));
		Assert.True(At("P3Stats").x > 70);
		Frames(460);
		Assert.Equal("SlotMachine", Application.loadedLevelName);
		// The report object is gone once the next set-up starts.
		Assert.Null(GameObject.Find("PostMatchReport"));
		Add<TempLabel>();
		Frames(135);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job14_RoundsAndPodium()
	{
		// three rounds set up by keys, each won by player 2 when a one-second clock runs out; then the podium
		Start("SlotMachine");
		for (int round = 1; round <= 3; round++)
		{
			Frames(1);
			Assert.Equal("Round " + round, Text("RoundNumber"));
			Assert.Equal("FIRST TO 3 WINS!", Text("RoundsToWin"));
			// Before each round, player 2 has won every round so far.
			if (round > 1)
				Assert.Equal(new[] { "0", (round - 1).ToString(), "0", "0" }, Enumerable.Range(1, 4).Select(i => Text("StandingsText/Score_Player" + i)));
			foreach (string key in new[] { "CapsLock", "1", "1", "1", "1" })
				Press(key);
			// A one-second round, set again each time the arena has loaded.
			Find<PlayerStats>().RoundLength = 1;
			Frames(5);
			// Player 2's only kill wins the round when the clock runs out.
			Hit(2, 1);
			Frames(1050);
		}
		// Three round wins, as FIRST TO 3 WINS! says, lead to the podium.
		Assert.Equal("Podium", Application.loadedLevelName);
		Assert.Equal("Player 2 Wins!", Text("WinnerText"));
		Assert.StartsWith("Player 2 wins! Thanks for playing!", Text("MarqueeText"));
		Assert.Equal(At("1st"), At("Podium/Player2"));
		Assert.Equal("Winner", GameObject.Find("Podium/Player2/Kid").GetComponent<Animator>().runtimeAnimatorController.name);
		// The round tally does not carry past the podium.
		Assert.Null(GameObject.Find("RoundManager"));
		Press("A_4");
		Assert.Equal("TitleScreen", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Job15_PauseMenu()
	{
		Arena("1111");
		Text[] texts = Enumerable.Range(1, 9).Select(i => GameObject.Find("PauseMenu/Text" + i).GetComponent<Text>()).ToArray();
		Press("Escape");
		// Pausing stops game time and the arena music.
		Assert.Equal(0, Time.timeScale);
		Assert.False(Playing(Sounds.Arena4));
		Assert.Equal("Resume Game", texts[0].text);
		Assert.Equal("Quit Game", texts[7].text);
		Frames(10, "L_YAxis_3=-1");
		// Player 3's stick moves nothing while paused, so he stays at z -8.
		Assert.Equal(-8, At("Player3").z);
		// options: SFX volume up with the arrow held, then muted; full screen toggled
		Press("DownArrow", 8);
		Press("DownArrow", 8);
		// After two steps down, the selected third item grows to size 50.
		Assert.Equal(50, texts[2].fontSize);
		Press("Return");
		Assert.Equal("Toggle Fullscreen", texts[4].text);
		Frames(5, "RightArrow");
		SoundOptions options = Find<SoundOptions>();
		// Holding RightArrow for 5 frames brings SFX to 60.
		Assert.Equal(60, options.GetSFXVolume());
		Press("Return");
		// Return on the SFX item mutes it: the volume reads 0 and the Mute check mark shows.
		Assert.Equal(0, options.GetSFXVolume());
		Assert.Equal("Mute", GameObject.Find("PauseMenu/CheckMark1").GetComponent<Image>().sprite.name);
		Press("DownArrow", 8);
		Press("DownArrow", 8);
		bool fullScreen = Screen.fullScreen;
		Press("Return");
		// Two steps below SFX, Return flips full screen.
		Assert.NotEqual(fullScreen, Screen.fullScreen);
		Press("B_1");
		// B goes back to the first pause list.
		Assert.Equal("Resume Game", texts[0].text);
		// how to play, back, resume
		Press("DownArrow", 8);
		Press("Return");
		Assert.True(GameObject.Find("PauseMenu/HowToPlayScreen").GetComponent<Image>().enabled);
		Press("Return");
		Press("Escape");
		// Escape resumes, so time and music run again.
		Assert.Equal(1, Time.timeScale);
		Assert.True(Playing(Sounds.Arena4));
		// resumed from the options: their check boxes go too
		foreach (string key in new[] { "Escape", "DownArrow", "DownArrow", "Return", "Escape" })
			Press(key, 8);
		Assert.DoesNotContain(new[] { "CheckBG1", "CheckMark1" }, n => GameObject.Find("PauseMenu/" + n).GetComponent<Image>().enabled);
		// player 2 pauses, goes down to restart and confirms: a new match from its slot machine
		Press("Start_2");
		for (int i = 0; i < 3; i++)
			Press("DPad_YAxis_2=-1", 8);
		Press("A_2");
		// Pad 2's confirmation shows in the first line.
		Assert.Equal("Are sure you want to restart the match?", texts[0].text);
		Press("LeftArrow", 15);
		Press("A_2", 2);
		Assert.Equal("SlotMachine", Application.loadedLevelName);
		Assert.Equal("Round 1", Text("RoundNumber"));
		// The time scale is back to 1 after the restart load.
		Assert.Equal(1, Time.timeScale);
		NoErrors();
	}

	[Fact]
	public void Job16_Sound()
	{
		Arena("1111", false);
		AudioSource music = Find<SoundManager>().GetComponentsInChildren<AudioSource>().First(s => s.isPlaying);
		Assert.Equal("Arena4", music.clip.name);
		// 0.375 is half of the 0.75 that music volume 100 gives below.
		Assert.Equal(0.375f, music.volume, 3);
		// the sound test's keys: volume up and down, pause, play, stop, a kill sound, pause all, resume all
		Add<SoundTest>("SoundTest").SoundManager = Find<SoundManager>();
		Frames(1);
		AudioSource test = Find<SoundManager>().GetComponentsInChildren<AudioSource>().Single(s => s.clip?.name == "ArenaMusic");
		Assert.True(test.isPlaying);
		Press("UpArrow");
		// Each arrow press steps the volume by 0.1, starting from 0.5.
		Assert.Equal(0.6f, test.volume, 3);
		Press("DownArrow");
		Assert.Equal(0.5f, test.volume, 3);
		Press("P");
		Assert.False(test.isPlaying);
		Press("Space");
		Assert.True(test.isPlaying);
		Press("S");
		Assert.False(test.isPlaying);
		Press("L", 25);
		Assert.True(Playing(Sounds.Kill));
		Press("Q");
		Assert.False(Playing(Sounds.Kill) || music.isPlaying);
		Press("W");
		// W resumes the kill sound and the music that Q paused.
		Assert.True(Playing(Sounds.Kill) && music.isPlaying);
		Frames(25);
		Assert.False(Playing(Sounds.Kill)); // resumed where it was paused, so it has ended
		Find<SoundOptions>().SetMusicVolume(100);
		Frames(1);
		Assert.Equal(0.75f, music.volume, 3);
		NoErrors();
	}

	[Fact]
	public void Job17_ScreenEffects()
	{
		Start("Credits");
		Blink blink = Add<TextMesh>().gameObject.AddComponent<Blink>();
		(blink.Active, blink.OnTime, blink.OffTime, blink.ColorToBlink, blink.ObjectsToBlink) = (true, 0.05f, 0.05f, new Vector4(1, 0, 0, 1), new GameObject[0]);
		Fade fade = Add<TextMesh>().gameObject.AddComponent<Fade>();
		(fade.ObjectType, fade.FadeType, fade.FadeSpeed) = (Fade.ObjectTypes.Text, Fade.FadeTypes.FadeOut, 2);
		Pulse pulse = Add<Pulse>();
		(pulse.Active, pulse.MinTime, pulse.MaxTime, pulse.MinimumScale, pulse.MaximumScale) = (true, 0.05f, 0.05f, Vector3.one, Vector3.one * 2);
		ScaleEffect scale = Add<ScaleEffect>();
		(scale.ScaleActive, scale.ScaleSpeed) = (true, 10);
		Scroll scroll = Add<Scroll>();
		(scroll.Active, scroll.ScrollDirection, scroll.ScrollSpeed, scroll.StartPoint, scroll.EndPoint) = (true, Vector3.right, 0.2f, Point(Vector3.zero), Point(Vector3.right));
		RotateObject rotate = Add<RotateObject>();
		(rotate.RotationActive, rotate.RotationBehavior, rotate.RotationSpeed, rotate.RotationDirection) = (true, RotateBehavior.Unlimited, 2, Vector3.up);
		Sprite[] sprites = { new Sprite("Youtube"), new Sprite("Twitter"), new Sprite("Facebook") };
		IconShuffle icons = Add<SpriteRenderer>().gameObject.AddComponent<IconShuffle>();
		(icons.Active, icons.ShuffleTime, icons.ShuffleMethod, icons.ObjectList) = (true, 0.1f, IconShuffle.IconShuffleMethod.InForwardOrder, sprites);
		IconShuffle linked = Add<SpriteRenderer>().gameObject.AddComponent<IconShuffle>();
		linked.ObjectList = sprites;
		MatchShuffle match = Add<TextMesh>().gameObject.AddComponent<MatchShuffle>();
		(match.ShuffleTime, match.ShuffleMethod, match.ObjectList, match.ShadowTextObject, match.AccompaniedIcon) = (0.1f, MatchShuffle.ShuffleTypes.InBackwardOrder, new[] { "YOUTUBE", "TWITTER", "FACEBOOK" }, Add<TextMesh>().gameObject, linked.gameObject);
		StarStampController star = Add<SpriteRenderer>("Star").gameObject.AddComponent<StarStampController>();
		star.GetComponent<SpriteRenderer>().sprite = sprites[0];
		star.StampedObject = Add<SpriteRenderer>("Stamped").transform;
		ScaleEffect stamp = star.gameObject.AddComponent<ScaleEffect>();
		(stamp.ScaleActive, stamp.ScaleType, stamp.BeginningScale, stamp.EndScale, stamp.ScaleSpeed) = (true, ScaleEffect.ScaleTypes.Shrink, Vector3.one * 2, Vector3.one, 10);
		LookAt look = Add<LookAt>();
		look.ObjectToLookAt = Point(new Vector3(5, 3, 0));
		SortingOrder order = Add<SpriteRenderer>().gameObject.AddComponent<SortingOrder>();
		order.sortingOrder = 3;
		TextMesh parent = Add<TextMesh>("Parent");
		parent.text = "SCORE";
		TextMesh child = Add<TextMesh>("Child");
		child.transform.parent = parent.transform;
		child.gameObject.AddComponent<FollowParentText>();
		Text uiParent = Add<Text>("UIParent");
		uiParent.text = "TIME";
		Text uiChild = Add<Text>("UIChild");
		uiChild.transform.parent = uiParent.transform;
		uiChild.gameObject.AddComponent<FollowParentUIText>();

		var seen = new List<string>();
		for (int i = 0; i < 30; i++)
		{
			Frames(1);
			if (i == 0)
				pulse.SetActiveTimer(0.3f);
			seen.Add("blink " + blink.GetComponent<TextMesh>().color.g);
			seen.Add("pulse " + pulse.transform.localScale.x);
			seen.Add("scroll " + System.Math.Round(scroll.transform.position.x, 1));
			seen.Add("icon " + icons.GetComponent<SpriteRenderer>().sprite?.name);
			seen.Add("match " + match.GetComponent<TextMesh>().text);
		}
		// Every listed value must turn up at least once in the 30 frames; other values may appear
		// too.
		Assert.Subset(seen.ToHashSet(), new HashSet<string> { "blink 0", "blink 1", "pulse 1", "pulse 2", "scroll 0", "scroll 1.2",
			"icon Twitter", "icon Facebook", "icon Youtube", "match TWITTER", "match FACEBOOK", "match YOUTUBE" });
		Assert.Equal(Vector3.one, pulse.transform.localScale);
		Assert.Equal(match.GetComponent<TextMesh>().text, match.ShadowTextObject.GetComponent<TextMesh>().text);
		// The linked icon shows the sprite whose upper-cased name is the match text.
		Assert.Equal(match.GetComponent<TextMesh>().text, linked.GetComponent<SpriteRenderer>().sprite?.name.ToUpper());
		// Once faded out fully, the Fade switches itself off.
		Assert.Equal(0, fade.GetComponent<TextMesh>().color.a);
		Assert.False(fade.enabled);
		Assert.False(scale.ScaleActive);
		Assert.Equal(2, scale.transform.localScale.x, 1);
		Assert.Equal(60, rotate.transform.rotation.eulerAngles.y, 1);
		// After the shrink, the star hands its sprite to the stamped object and is destroyed.
		Assert.Equal(sprites[0], star.StampedObject.GetComponent<SpriteRenderer>().sprite);
		Assert.Null(GameObject.Find("Star"));
		// Looking straight at (5, 3, 0) from the origin would give forward.x of about 0.86. A
		// value of 1 means the target's height is left out.
		Assert.Equal(1, look.transform.forward.x, 3);
		Assert.Equal(3, order.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal("TopLayer", order.GetComponent<SpriteRenderer>().sortingLayerName);
		// Children copy their parent's text.
		Assert.Equal("SCORE", child.text);
		Assert.Equal("TIME", uiChild.text);
		// a blink stopped while its colour shows goes back to the normal colour
		for (int i = 0; i < 100 && blink.GetComponent<TextMesh>().color.g > 0; i++)
			Frames(1);
		blink.Active = false;
		Frames(1);
		Assert.Equal(1, blink.GetComponent<TextMesh>().color.g);
		NoErrors();
	}

	/// <summary>
	/// An empty transform at a world position, used as a target or end point.
	/// </summary>
	static Transform Point(Vector3 at)
	{
		Transform point = new GameObject("Point").transform;
		point.position = at;
		return point;
	}

	[Fact]
	public void Job18_LevelHelpers()
	{
		Start("Credits");
		// An object tagged LevelSet with pieces named name0, name1, and so on.
		GameObject Set(string name, int pieces)
		{
			GameObject set = new GameObject(name) { tag = "LevelSet" };
			for (int i = 0; i < pieces; i++)
				new GameObject(name + i).transform.parent = set.transform;
			return set;
		}
		LevelRandomizer randomizer = Add<LevelRandomizer>();
		Set("Bridges", 3);
		randomizer.RemoveConfiguration1 = new[] { Set("Towers", 2) };
		GameObject home = new GameObject("Home");
		home.transform.position = new Vector3(5, 20, 5);
		SafetyNet net = Add<BoxCollider>("Net").gameObject.AddComponent<SafetyNet>();
		(net.transform.parent, net.GetComponent<BoxCollider>().size) = (home.transform, new Vector3(10, 1, 10));
		net.transform.position = new Vector3(5, 0, 5);
		Rigidbody ball = Add<SphereCollider>("Falling").gameObject.AddComponent<Rigidbody>();
		ball.transform.position = new Vector3(5, 2, 5);
		new GameObject("LevelSettings");
		GameObject pad = new GameObject("Pad");
		// The pad stays inactive until its number, camera and buttons are set, so its components
		// start with them in place.
		pad.SetActive(false);
		PlayerStateManager state = pad.AddComponent<PlayerStateManager>();
		state.PlayerNumber = 2;
		GameObject camera = new GameObject("Camera");
		camera.SetActive(false);
		state.PlayerCamera = camera.AddComponent<CameraController>();
		PlayerInput input = pad.AddComponent<PlayerInput>();
		input.B_BUTTON_ = "";
		pad.SetActive(true);

		Frames(2);
		// Of Bridges' three pieces, one is left. Skip(1) drops the set's own transform.
		Assert.Single(GameObject.Find("Bridges").GetComponentsInChildren<Transform>().Skip(1));
		// Towers, named in RemoveConfiguration1, is removed whole.
		Assert.Null(GameObject.Find("Towers"));
		Frames(30);
		// Falling from y 2 into the net sends the ball up toward Home, above y 10 within 30
		// frames.
		Assert.True(ball.transform.position.y > 10);
		Frames(1, "A_2", "L_XAxis_2=0.5", "L_YAxis_2=0.2", "R_XAxis_2=0.2", "R_YAxis_2=-0.8", "TriggersR_2=0.5");
		// Axis values of 0.2 read as 0, while 0.5 and -0.8 pass through. Stick names ignore case.
		Assert.Equal(new Vector3(0.5f, 0, 0), input.GetStick("left"));
		Assert.Equal(new Vector3(0, -0.8f, 0), input.GetStick("Right"));
		// The first frame with A and the trigger held counts as pressed.
		Assert.True(input.IsButtonPressed("A") && input.IsTriggerPressed("Right"));
		Frames(1, "A_2", "TriggersR_2=0.5");
		// Held for a second frame, they are no longer pressed, but A is down.
		Assert.False(input.IsButtonPressed("A") || input.IsTriggerPressed("Right"));
		Assert.True(input.IsButtonDown("A"));
		Frames(1);
		// The frame after letting go counts as released.
		Assert.True(input.IsButtonReleased("A"));
		// This is checked before B, because asking about B logs a message.
		NoErrors();
		// B left unnamed is not set
		Assert.False(input.IsButtonPressed("B"));
		Assert.Equal("Button not set in PlayerInput", Log.Last());
		Press("R");
		// One load comes from Start and one from R.
		Assert.Equal(2, Log.Count(l => l == "Loading level Credits"));
	}
}
