/*
 * Checks the game's rules through its own classes, with made-up data or a scene driven by the Play
 * helpers. Some tests only call static sorters or components added to bare GameObjects; others
 * call Start or Arena first, so a scene is loaded, random numbers are seeded and host output lands
 * in Log. Tests share scene state through Play's statics, which is why parallel test runs are
 * turned off for the assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

// The rules the jobs rest on, through the game's own classes
public class RuleTests
{
	/// <summary>
	/// Players are numbered from 1 in argument order, and each tuple fills Score, Deaths and Selfs,
	/// so Players((2,1,0),(3,0,0)) makes players 1 and 2.
	/// </summary>
	static PlayerScoreInfo[] Players(params (int kills, int deaths, int selfs)[] scores) =>
		scores.Select((s, i) => new PlayerScoreInfo(i + 1, i + 1) { Score = s.kills, Deaths = s.deaths, Selfs = s.selfs }).ToArray();

	static int[] Numbers(PlayerScoreInfo[] players) => players.Select(p => p.Number).ToArray();

	[Fact]
	public void ScoreManagerSortsAndRanksWithTies()
	{
		// Players 1 and 4 both have 2 kills and 1 death, but 4 also has a self kill; player 2 has
		// 2 kills and 3 deaths; player 3 has 3 kills, 5 deaths and 2 selfs. The asserts show that
		// more deaths or a self kill rank lower, that more kills outrank both, and that equal
		// players count as less.
		PlayerScoreInfo[] p = Players((2, 1, 0), (2, 3, 0), (3, 5, 2), (2, 1, 1));
		Assert.True(ScoreManager.IsLessThan(p[1], p[0]));
		Assert.False(ScoreManager.IsLessThan(p[0], p[1]));
		Assert.True(ScoreManager.IsLessThan(p[3], p[0]));
		Assert.True(ScoreManager.IsLessThan(p[0], p[0]));
		Assert.False(ScoreManager.IsLessThan(p[2], p[0]));
		// Clone copies only the array, so p keeps player order while sorted holds the same
		// objects; that is why standings written through sorted can be read back through p.
		PlayerScoreInfo[] sorted = ScoreManager.SortPlayers((PlayerScoreInfo[])p.Clone());
		// The sorted order runs from worst to best: 2, 4, 1, 3.
		Assert.Equal(new[] { 2, 4, 1, 3 }, Numbers(sorted));
		Assert.Equal(new[] { 2, 4, 1, 3 }, new[] { 1, 2, 3, 4 }.Select(n => ScoreManager.GetIndex(n, sorted)));
		Assert.Equal(-1, ScoreManager.GetIndex(5, sorted));
		new GameObject().AddComponent<ScoreManager>().UpdateStandings(sorted, p);
		// Standing 1 is the best player, so player 3 gets 1 and player 2 gets 4.
		Assert.Equal(new[] { 2, 4, 1, 3 }, p.Select(x => x.Standing));
		Assert.Equal(new[] { 4, 3, 2, 1 }, sorted.Select(x => x.Standing));
		PlayerScoreInfo[] tied = Players((1, 1, 0), (1, 1, 0), (1, 1, 0), (1, 1, 0));
		// When every player is equal, only the sort's own steps decide the order, so any change to
		// SortPlayers shows up here as something other than 4, 1, 2, 3.
		Assert.Equal(new[] { 4, 1, 2, 3 }, Numbers(ScoreManager.SortPlayers(tied)));
	}

	[Fact]
	public void TeamsSortAndRank()
	{
		TeamScoreInfo blue = new TeamScoreInfo(1, new List<int> { 1, 3 }) { Score = 4, Deaths = 2 };
		TeamScoreInfo red = new TeamScoreInfo(2, new List<int> { 2, 4 }) { Score = 4, Deaths = 2, Selfs = 1 };
		// The two teams are equal apart from red's one self kill, and that alone puts red below
		// blue.
		Assert.True(TeamDeathMatch_ScoreManager.IsLessThan(red, blue));
		Assert.False(TeamDeathMatch_ScoreManager.IsLessThan(blue, red));
		TeamScoreInfo[] sorted = TeamDeathMatch_ScoreManager.SortTeams(new[] { blue, red });
		Assert.Equal(new[] { 2, 1 }, sorted.Select(t => t.Number));
		Assert.Equal(1, TeamDeathMatch_ScoreManager.GetIndex(1, sorted));
		new GameObject().AddComponent<TeamDeathMatch_ScoreManager>().UpdateStandings(sorted, new[] { blue, red });
		Assert.Equal((1, 2), (blue.Standing, red.Standing));
		// One more kill outweighs the self kill, so red now sorts after blue.
		red.Score = 5;
		Assert.Equal(new[] { 1, 2 }, TeamDeathMatch_ScoreManager.SortTeams(new[] { red, blue }).Select(t => t.Number));
	}

	[Fact]
	public void RoundManagerCountsRoundsAndEmptiesUsedLists()
	{
		Start("TitleScreen");
		LevelStats stats = new GameObject("LevelSettings").AddComponent<LevelStats>();
		RoundManager rounds = new GameObject("RoundManager").AddComponent<RoundManager>();
		// Player 3 wins rounds 1, 3 and 4 and only becomes Winner after the fourth round, which is
		// its third win.
		rounds.Initialize(3);
		void Round(Arenas arena, Rules rules, int winner, params int[] teams)
		{
			stats.LevelInfo = new LevelSetupInfo(arena, 4, Balls.Goo, rules, PlayerMods.Giant);
			PlayerScoreInfo[] players = Players((1, 1, 0), (2, 0, 0), (0, 2, 1), (1, 1, 0));
			for (int i = 0; i < teams.Length; i++)
				players[i].Team = teams[i];
			rounds.RoundFinished(players, winner);
		}
		Round(Arenas.Gartatia_Level1, Rules.FreeForAll, 3);
		// Under team rules the winner argument is a team number: players 2 and 4 on team 2 each
		// gain a round, which the scores asserted at the end confirm.
		Round(Arenas.Gartatia_Level3, Rules.TeamDeathMatch, 2, 1, 2, 1, 2);
		Assert.Equal(2, rounds.GetCurrentWinner());
		Assert.Equal(new[] { Arenas.Gartatia_Level1, Arenas.Gartatia_Level3 }, rounds.GetLevelsUsed());
		// The rules list is emptied once both rules have been used. Arenas are emptied after three
		// different ones, while balls keep one entry per round, repeats included.
		Assert.Empty(rounds.GetRulesUsed());
		Round(Arenas.Gartatia_Level4, Rules.FreeForAll, 3);
		Assert.Empty(rounds.GetLevelsUsed());
		Assert.Equal(new[] { Rules.FreeForAll }, rounds.GetRulesUsed());
		Assert.Equal(new[] { Balls.Goo, Balls.Goo, Balls.Goo }, rounds.GetBallsUsed());
		Assert.Equal(3, rounds.GetCurrentWinner());
		Assert.Equal(new[] { 3 }, rounds.GetAlmostWinners().Select(w => w.PlayerNumber));
		Assert.Null(rounds.Winner);
		Assert.Equal(4, rounds.GetCurrentRound());
		Round(Arenas.Gartatia_Level1, Rules.FreeForAll, 3);
		Assert.Equal(3, rounds.Winner.PlayerNumber);
		// Unlike ScoreManager.SortPlayers, GetSortedPlayers puts the best player first.
		Assert.Equal((3, 1), (rounds.GetSortedPlayers()[0].PlayerNumber, rounds.GetSortedPlayers()[3].PlayerNumber));
		Assert.Equal(new[] { 3, 0, 1, 1 }, new[] { 3, 1, 2, 4 }.Select(rounds.GetScore));
	}

	[Fact]
	public void KillsToWin()
	{
		int Kills(Rules rules, PlayerMods mods) => new LevelSetupInfo(Arenas.Gartatia_Level1, 4, Balls.Bomb, rules, mods).GetKillsToWin();
		// The same rules give a different target under a different modifier: 5 kills with Floaty
		// but 3 with Mini.
		Assert.Equal(5, Kills(Rules.FreeForAll, PlayerMods.Floaty));
		Assert.Equal(3, Kills(Rules.FreeForAll, PlayerMods.Mini));
		Assert.Equal(10, Kills(Rules.TeamDeathMatch, PlayerMods.Giant));
		Assert.Equal(6, Kills(Rules.TeamDeathMatch, PlayerMods.Hyper));
	}

	[Fact]
	public void BallsToBallTypes()
	{
		Start("TitleScreen");
		// The casts rely on the values of the Balls enum. Value 0 maps to NoBall and also logs the
		// conversion message asserted below.
		Assert.Equal(new[] { BallTypes.NoBall, BallTypes.Regular, BallTypes.Bomb, BallTypes.Goo, BallTypes.BlackHole, BallTypes.Bouncy },
			Enumerable.Range(0, 6).Select(b => Constants.BallsToBallType((Balls)b)));
		Assert.Contains(Log, l => l.Contains("No known conversion from NoBalls"));
	}

	[Fact]
	public void WhoCanBeKilled()
	{
		// The third digit picks team rules here, which is why the score manager can be cast to the
		// team version below.
		Arena("1121");
		PlayerScoreInfo[] players = Constants.FindScoreManager().GetUnsortedPlayers();
		int mate = players.First(p => p.Number != 1 && p.Team == players[0].Team).Number;
		int foe = players.First(p => p.Team != players[0].Team).Number;
		Hit(1, mate);
		// Hitting the same foe twice before a frame passes still counts one death and one kill.
		Hit(1, foe);
		Hit(1, foe);
		Frames(1);
		Assert.Equal((0, 1, 1), (Score(mate).Deaths, Score(foe).Deaths, Score(1).Score));
		// A self hit adds a death and a self kill but takes no point from the player's score.
		Hit(mate, mate);
		Frames(1);
		Assert.Equal((1, 1, 0), (Score(mate).Deaths, Score(mate).Selfs, Score(mate).Score));
		TeamScoreInfo team = (Constants.FindScoreManager() as TeamDeathMatch_ScoreManager).GetUnsortedTeams()[players[0].Team - 1];
		// The team collects player 1's kill and the teammate's self death.
		Assert.Equal((1, 1, 1), (team.Score, team.Deaths, team.Selfs));
	}

	[Fact]
	public void SlotMachineDrawsUnusedValuesAndTieBreakers()
	{
		Start("SlotMachine");
		RoundManager rounds = Find<RoundManager>();
		SlotMachineLogic logic = Find<SlotMachineLogic>();
		// Each list is left with one unused value, so every draw has to pick exactly Level3, Bomb,
		// TeamDeathMatch and Floaty.
		rounds.GetLevelsUsed().AddRange(new[] { Arenas.Gartatia_Level1, Arenas.Gartatia_Level4 });
		rounds.GetBallsUsed().AddRange(new[] { Balls.Dodgeballs, Balls.Goo, Balls.Black_Hole, Balls.Bouncy });
		rounds.GetModsUsed().AddRange(new[] { PlayerMods.Normal, PlayerMods.Giant, PlayerMods.Mini, PlayerMods.High_Jump, PlayerMods.Hyper });
		rounds.GetRulesUsed().Add(Rules.FreeForAll);
		LevelSetupInfo Draw()
		{
			// Draw re-initializes the logic each time, so each call is a new draw against the
			// shared RoundManager lists.
			logic.InitializeVariables();
			return logic.GetLevelSetupManager().GetLevelSetupInfo();
		}
		for (int i = 0; i < 20; i++)
		{
			LevelSetupInfo info = Draw();
			Assert.Equal((Arenas.Gartatia_Level3, Balls.Bomb, Rules.TeamDeathMatch, PlayerMods.Floaty),
				(info.GetLevelArena(), info.GetBallType(), info.GetLevelRules(), info.GetLevelPlayerMods()));
		}
		rounds.GetRulesUsed().Clear();
		// With no rules marked as used, 20 draws with the fixed seed turn up both rules.
		Assert.Equal(2, Enumerable.Range(0, 20).Select(i => Draw().GetLevelRules()).Distinct().Count());
		// two players one round from winning: the tie-breaking rules, even where already used
		rounds.GetRulesUsed().Add(Rules.FreeForAll);
		rounds.GetAlmostWinners().AddRange(new[] { new RoundPlayerScoreInfo(1), new RoundPlayerScoreInfo(2) });
		Assert.All(Enumerable.Range(0, 20), i => Assert.Equal(Rules.FreeForAll, Draw().GetLevelRules()));
	}

	[Fact]
	public void SoundManagerReusesPausedEmittersAndVolumeByKind()
	{
		Start("TitleScreen");
		SoundManager sounds = Find<SoundManager>();
		AudioSource Source(Sounds sound) => sounds.GetComponentsInChildren<AudioSource>().Single(s => s.clip?.name == sound.ToString());
		sounds.PlaySound(Sounds.CheerLoop, SoundType.Music, true, 0.8f);
		sounds.PlaySound(Sounds.Kill, SoundType.SFX, false, 1);
		// The volume heard is the requested one scaled by the option, so at the starting options
		// both values are halved: 0.8 becomes 0.4 and 1 becomes 0.5. At music 100 and SFX 20 below
		// they become 0.8 and 0.2.
		Assert.Equal((0.4f, 0.5f), (Source(Sounds.CheerLoop).volume, Source(Sounds.Kill).volume));
		Find<SoundOptions>().SetMusicVolume(100);
		Find<SoundOptions>().SetSFXVolume(20);
		Frames(1);
		Assert.Equal((0.8f, 0.2f), (Source(Sounds.CheerLoop).volume, Source(Sounds.Kill).volume));
		sounds.PauseSound(Sounds.CheerLoop);
		sounds.PlaySound(Sounds.Woosh, SoundType.SFX);
		// Playing a paused sound again resumes it with its earlier loop flag and volume, even
		// though this call passes neither.
		sounds.PlaySound(Sounds.CheerLoop, SoundType.Music);
		Assert.True(Source(Sounds.CheerLoop).isPlaying);
		Assert.Equal((true, 0.8f), (Source(Sounds.CheerLoop).loop, Source(Sounds.CheerLoop).volume)); // resumed as it was
		// Woosh took a new emitter and did not reuse CheerLoop's paused one.
		Assert.Equal(new[] { "CheerLoop", "Kill", "Woosh" }, sounds.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying).Select(s => s.clip.name));
		// a volume set by hand keeps its share when the music volume changes
		sounds.SetVolume(Sounds.CheerLoop, 0.4f);
		Find<SoundOptions>().SetMusicVolume(50);
		Frames(1);
		// A volume of 0.4 at music 100 becomes 0.2 at music 50.
		Assert.Equal(0.2f, Source(Sounds.CheerLoop).volume, 3);
		// paused, then stopped: the emitter is free again
		AudioSource cheer = Source(Sounds.CheerLoop);
		sounds.PauseSound(Sounds.CheerLoop);
		sounds.StopAllSounds();
		sounds.PlaySound(Sounds.Shoot, SoundType.SFX);
		// The very AudioSource object that held CheerLoop now plays Shoot.
		Assert.Equal("Shoot", cheer.clip.name);
	}

	[Fact]
	public void MuteRestoresVolume()
	{
		SoundOptions options = new GameObject().AddComponent<SoundOptions>();
		options.SetSFXVolume(70);
		options.SetMusicVolume(30);
		// Muting sets a volume to 0 and keeps the old value, so unmuting brings back 70 and 30,
		// each independently of the other channel.
		options.MuteUnmuteSFX();
		Assert.Equal((0, 30, true), (options.GetSFXVolume(), options.GetMusicVolume(), options.bSFXMuted));
		options.MuteUnmuteBGM();
		Assert.Equal((0, 0, true), (options.GetSFXVolume(), options.GetMusicVolume(), options.bBGMMuted));
		options.MuteUnmuteSFX();
		Assert.Equal((70, 0, false), (options.GetSFXVolume(), options.GetMusicVolume(), options.bSFXMuted));
		options.MuteUnmuteBGM();
		Assert.Equal((70, 30, false), (options.GetSFXVolume(), options.GetMusicVolume(), options.bBGMMuted));
	}

	[Fact]
	public void InputManagerDeadZoneAndDirections()
	{
		Start("TitleScreen");
		InputManager input = InputManager.Instance;
		Frames(1, "L_XAxis_1=0.25", "L_YAxis_1=0.1", "R_XAxis_2=0.65", "L_YAxis_3=-1", "DPad_YAxis_3=1");
		// Small input on both axes (0.25, 0.1) reads as zero and as not used.
		Assert.Equal(Vector2.zero, input.GetStick(InputNames.LeftStick, 1));
		Assert.False(input.IsStickUsed(InputNames.LeftStick, 1));
		// An input of 0.65 must read as 0.5, so values past the dead zone are rescaled and not
		// passed through.
		Assert.Equal(0.5f, input.GetStick(InputNames.RightStick, 2).x, 4);
		// A stick Y of -1 counts as Up, while the D-pad needs +1 for Up; index 1 holds the
		// vertical direction.
		Assert.Equal(new[] { StickDirections.None, StickDirections.Up }, input.GetStickDirection(InputNames.LeftStick, 3));
		Assert.Equal(StickDirections.Up, input.GetDPadDirection(3)[1]);
	}

	[Fact]
	public void StandingsTieLayouts()
	{
		void Shows(string icons, params float[] heights)
		{
			Frames(1);
			Vector2[] spots = (Vector2[])typeof(UIStandingsManager).GetField("StandingsIconsLocation", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Find<UIStandingsManager>());
			// Only the even-indexed labels are taken as the icon names of the four players.
			Assert.Equal(icons, string.Join(" ", Host.Labels.Where((l, i) => i % 2 == 0).Take(4)));
			Assert.Equal(heights, spots.Select(s => s.y));
			// Heights sit at 344 when everyone is level. They move by ±32 when winning, losing and
			// neutral players all appear, and by ±16 when there are only two groups; the four
			// spots are all different.
			Assert.Equal(4, spots.Distinct().Count());
		}
		Arena("1111");
		Shows("Neutral1 Neutral2 Neutral3 Neutral4", 344, 344, 344, 344);
		Hit(1, 2);
		Shows("Winning1 Losing2 Neutral3 Neutral4", 312, 376, 344, 344);
		Hit(1, 3);
		Shows("Winning1 Losing2 Losing3 Neutral4", 312, 376, 376, 344);
		Hit(1, 4);
		Shows("Winning1 Losing2 Losing3 Losing4", 328, 360, 360, 360);
		Arena("1111");
		Hit(1, 2);
		Hit(3, 4);
		Shows("Neutral1 Losing2 Neutral3 Losing4", 328, 360, 328, 360);
		// Once every kill is paid back, each player has one kill and one death, and all icons
		// return to neutral.
		Hit(2, 1);
		Hit(4, 3);
		Shows("Neutral1 Neutral2 Neutral3 Neutral4", 344, 344, 344, 344);
	}

	[Fact]
	public void PauseMenuWrapsAndPrompts()
	{
		Arena("1111");
		Text Text(int i) => GameObject.Find("PauseMenu/Text" + i).GetComponent<Text>();
		// Player 3's pad opens the pause menu, and the keyboard keys used below move through the
		// same menu.
		Press("Start_3");
		// Moving up from the first item wraps to the eighth, which grows to font size 50 when
		// selected.
		Press("DPad_YAxis_3=1", 8);
		Assert.Equal(50, Text(8).fontSize);
		Press("DownArrow", 8);
		Assert.Equal(50, Text(1).fontSize);
		Press("UpArrow", 8);
		Press("A_3");
		// Confirming the eighth item asks about quitting, with No selected at size 70; confirming
		// No returns to the menu.
		Assert.Equal("Are sure you want to quit the game?", Text(1).text);
		Text yes = GameObject.Find("PauseMenu/TextLeft").GetComponent<Text>(), no = GameObject.Find("PauseMenu/TextRight").GetComponent<Text>();
		Assert.Equal(("Yes", "No", 70), (yes.text, no.text, no.fontSize));
		Press("A_3");
		Assert.Equal("Resume Game", Text(1).text);
		// Four moves down from the first item reach the fifth, Main Menu.
		for (int i = 0; i < 4; i++)
			Press("DownArrow", 8);
		Press("Return");
		Assert.Equal("Are sure you want to return to the main menu?", Text(1).text);
		Press("B_3");
		Assert.Equal("Main Menu", Text(5).text);
		Press("UpArrow", 8);
		Press("UpArrow", 8);
		Press("Return");
		Assert.Equal("Are sure you want to watch the Credits?", Text(1).text);
		// Pushing the stick right moves the selection to Yes, and Space then loads the Credits
		// scene.
		Press("R_XAxis_3=1", 15);
		Assert.Equal(70, yes.fontSize);
		Press("Space", 2);
		Assert.Equal("Credits", Application.loadedLevelName);
	}
}
