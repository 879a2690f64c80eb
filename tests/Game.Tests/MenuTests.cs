/*
 * Each test starts a fresh Play and drives it with scripted commands: "press" a named button,
 * "run" for some seconds, or "key" for a keystroke. It then checks three things: the lines in
 * Play.Screen that describe what was drawn, the static fields of UIManager, Master and
 * PlaneMaster, and PlayerPrefs. All of this state is static and shared, so the tests depend on the
 * assembly-wide CollectionBehavior in RulesTests, which stops them running in parallel. Several
 * tests change a static directly to reach a screen or a price limit without playing up to it.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu and screen jobs M1 to M20, each started the way a player reaches it.</summary>
public class MenuTests
{
	/// <summary>
	/// Looks up the Manager-tagged object on every read, so it always returns the UIManager of the
	/// Play that was created most recently.
	/// </summary>
	static UIManager Ui { get { return GameObject.FindWithTag("Manager").GetComponent<UIManager>(); } }

	[Fact]
	public void M1_TheSystemLanguagePicksTheManagerAndTheTips()
	{
		// The UI culture is process-wide, so the original is kept and restored in finally;
		// otherwise later tests would run under zh-CN.
		CultureInfo culture = CultureInfo.CurrentUICulture;
		try
		{
			// The culture must be set before the Play is built, because the manager's name is
			// checked straight after construction.
			CultureInfo.CurrentUICulture = new CultureInfo("zh-CN");
			Play play = new Play();
			Assert.Equal("managerCN", GameObject.FindWithTag("Manager").name);
			// New game, then next twice, reaches the loading screen, which is where the tip label
			// is drawn.
			play.Do("press newGame", "press next", "press next");
			Assert.Contains(play.Screen, l => l.StartsWith("label 提示"));

			CultureInfo.CurrentUICulture = new CultureInfo("en-US");
			play = new Play();
			Assert.Equal("managerEN", GameObject.FindWithTag("Manager").name);
			play.Do("press newGame", "press next", "press next");
			Assert.Contains(play.Screen, l => l.StartsWith("label Tip:"));
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void M2_TheMainMenuAndItsVolumeToggle()
	{
		Play play = new Play();
		// With fresh prefs the continue button is disabled because there is nothing to continue.
		Assert.Equal(new[] { "texture hei", "texture mainMenuBackground", "button continueGame (disabled)", "button newGame",
			"button highScores", "button quitGame", "button volumeSmall [volumeOpen]", "" }, play.Screen);
		// The bracketed name on the volume button switches from volumeOpen to volumeClose below.
		play.Do("press volumeSmall");
		Assert.False(UIManager.volumeSwitch);
		// The fallback of 1 means this passes only if the toggle actually wrote 0 into
		// PlayerPrefs.
		Assert.Equal(0, PlayerPrefs.GetInt("volume", 1));
		Assert.Contains("button volumeSmall [volumeClose]", play.Screen);
	}

	[Fact]
	public void M3_NewGameStartsAnewOrAsksBeforeOverwriting()
	{
		Play play = new Play();
		// Money is zeroed first so that the 800 below proves newGame reset it.
		PlaneMaster.money = 0;
		play.Do("press newGame");
		Assert.Equal(UIState.SelectLevel, UIManager.UIStated);
		Assert.Equal((800, 5), (PlaneMaster.money, PlaneMaster.Life));

		// With firstRun set to 1, newGame no longer goes straight to level select; it stays on
		// MainMenu and shows the CoverSave prompt.
		PlayerPrefs.SetInt("firstRun", 1);
		play.Do("press back", "press newGame");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		Assert.Contains("texture CoverSave", play.Screen);
		// While the prompt is up, newGame is disabled, so it cannot be pressed twice.
		Assert.Contains("button newGame (disabled)", play.Screen);
		play.Do("press exitNo");
		Assert.DoesNotContain("texture CoverSave", play.Screen);
		play.Do("press newGame", "press exitYes");
		Assert.Equal(UIState.SelectLevel, UIManager.UIStated);
	}

	[Fact]
	public void M4_ContinueLoadsTheSavedProgress()
	{
		// Every Play in this test is built from this one prefs file, so data saved by the first
		// Play is read back by the later ones.
		string prefs = Play.PrefsFile("");
		Play play = new Play(prefs);
		play.ToLevel();
		// SkillFission is changed after the level has started, so the value 2 can only come back
		// through Save.savePlayerData.
		PlaneMaster.SkillFission = 2;
		Save.savePlayerData();

		play = new Play(prefs);
		play.Do("press continueGame");
		Assert.Equal(UIState.Loading, UIManager.UIStated);
		// Continue restores 800 money, level index 1 and SkillFission 2 from the save, then enters
		// Loading.
		Assert.Equal((800, 1, 2), (PlaneMaster.money, UIManager._levelIndex, PlaneMaster.SkillFission));
		play.Do("run 1");
		Assert.Contains("button begin", play.Screen);

		play = new Play(prefs);
		// A saved level index of 16 makes continue open the levelLuck purchase screen, the same
		// screen M15 reaches by picking the last level.
		PlayerPrefs.SetInt("levelIndex", 16);
		play.Do("press continueGame");
		Assert.Equal(UIState.levelLuck, UIManager.UIStated);
	}

	[Fact]
	public void M5_HighScoresListNineSavedScoresHighestFirst()
	{
		Play play = new Play();
		// Ten scores are written, 1000 down to 100 in steps of 100. Only nine are listed, so the
		// lowest, 100, does not appear.
		for (int i = 0; i < 10; i++) PlayerPrefs.SetInt("integral" + i, 1000 - i * 100);
		play.Do("press highScores");
		Assert.Equal(new[] { "1000", "900", "800", "700", "600", "500", "400", "300", "200" },
			play.Screen.Where(l => l.StartsWith("label ")).Select(l => l.Substring(6)));
		play.Do("press back");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
	}

	[Fact]
	public void M6_QuitAndEscapeAskFirst()
	{
		Play play = new Play();
		play.Do("press quitGame");
		Assert.Contains("texture exitBackGround", play.Screen);
		play.Do("press exitNo");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);

		play.ToLevel();
		// Escape during play both pauses the game and opens the exit prompt; exitNo must undo
		// both.
		play.Do("run 1", "key Escape");
		Assert.Equal((UIState.exit, GameState.Pause), (UIManager.UIStated, Master.gameState));
		play.Do("press exitNo");
		Assert.Equal((UIState.GameRun, GameState.Running), (UIManager.UIStated, Master.gameState));
		play.Do("key Escape", "press exitYes");
		Assert.True(play.Player.Done);
		// Quitting is visible in two places: the player reports Done, and "[quit]" is written to
		// Out.
		Assert.Contains("[quit]", play.Out.ToString());
	}

	[Fact]
	public void M7_LevelSelectChaptersSlotsAndDifficulty()
	{
		Play play = new Play();
		play.Do("press newGame");
		// The first chapter has no chapter before it, so its left arrow is disabled.
		Assert.Contains("button leftArrow (disabled)", play.Screen);
		Assert.Contains("button levelButton[0] [levelTexture[2]]", play.Screen);
		play.Do("press rightArrow");
		Assert.Contains("texture levelTitle[1]", play.Screen);
		Assert.Contains("button levelButton[3] [levelTexture[9]]", play.Screen);
		// Next is disabled in chapter 1 because none of its levels are unlocked with fresh prefs.
		Assert.Contains("button next (disabled)", play.Screen);
		play.Do("press leftArrow", "press hard");
		// Choosing hard sets Master.facilityValue to 2 and changes the hard button's image to
		// difficulty[5].
		Assert.Equal((GameLevel.hard, 2f), (Master.gamelevel, Master.facilityValue));
		Assert.Contains("button hard [difficulty[5]]", play.Screen);
		// After back and newGame, the flow goes on to plane select with money still at 800, then
		// to loading and into the level.
		play.Do("press back", "press newGame", "press next");
		Assert.Equal(UIState.SelectPlane, UIManager.UIStated);
		Assert.Equal(800, PlaneMaster.money);
		Assert.NotNull(GameObject.FindWithTag("SelectPlaneCamera"));
		play.Do("press next", "run 1", "press begin", "run 1");
		// The tank spawned once the level is running is checked for a maxBlood of 20, under the
		// hard setting chosen above.
		Assert.Equal(20, GameObject.Find("tank(Clone)").GetComponent<NpcTank>().maxBlood);
	}

	[Fact]
	public void M8_PlaneSelectTurnsTheRingAndSellsUnlockedPlanes()
	{
		Play play = new Play();
		play.Do("press newGame", "press next");
		// The six copies stand in six slots around the ring.
		Vector3[] slots = Enumerable.Range(0, 6).Select(i => GameObject.Find("planeModel" + i + "(Clone)").transform.position).ToArray();
		// Every slot has exactly one model within one unit of it, which proves the six copies
		// stand at six distinct positions.
		Assert.All(slots, a => Assert.Equal(1, slots.Count(b => Vector3.Distance(a, b) < 1)));
		play.Do("press rightArrow");
		Assert.Equal(1, Ui._selectPlaneIndex);
		// While the ring is turning, the left arrow is disabled; plane 1 is locked, so planeLuck
		// is shown and next is disabled too.
		Assert.Contains("button leftArrow (disabled)", play.Screen);
		Assert.Contains("texture planeLuck", play.Screen);
		Assert.Contains("button next (disabled)", play.Screen);
		play.Do("run 1.5");
		// After 1.5 seconds the ring has stopped and the arrows work again.
		Assert.Contains("button leftArrow", play.Screen);

		// Plane 1 is unlocked but not bought. At exactly 2000 money the buy button stays disabled,
		// so buying needs more than 2000.
		PlaneMaster.UNPlaneLuck[1] = 1;
		PlaneMaster.money = 2000;
		play.Do("run 0.1");
		Assert.Contains("button planeBuyStyle (disabled)", play.Screen);
		PlaneMaster.money = 2001;
		// Buying at 2001 leaves 1, so the plane costs 2000. The purchase is stored both in
		// UNPlaneBuy[1] and under the UNPlaneBuy1 key.
		play.Do("press planeBuyStyle");
		Assert.Equal((1, 1), (PlaneMaster.UNPlaneBuy[1], PlaneMaster.money));
		Assert.Equal(1, PlayerPrefs.GetInt("UNPlaneBuy1"));
		play.Do("press next");
		Assert.Equal(UIState.Loading, UIManager.UIStated);
		// Going on to loading applies plane 1's stats, including Miss 12, which is the same value
		// RulesTests derives for index 1.
		Assert.Equal((1, 12), (PlaneMaster.Index, PlaneMaster.Miss));
	}

	[Fact]
	public void M9_LoadingBeginsLevelOneAtEightyHealth()
	{
		Play play = new Play();
		play.Do("press newGame", "press next", "press next");
		Assert.True(Application.isLoadingLevel);
		Assert.Contains(play.Screen, l => l.StartsWith("texture loading["));
		play.Do("run 1", "press begin");
		Assert.Equal((UIState.GameRun, GameState.Running), (UIManager.UIStated, Master.gameState));
		Assert.Equal(80, PlaneMaster.Health);
		// Pressing begin writes isSave as 1; M16's "again" later relies on this save.
		Assert.Equal(1, PlayerPrefs.GetInt("isSave"));
		Assert.NotNull(PlaneMaster.Player);
	}

	/// <summary>Level 4, reached from level select once it is unlocked, opens the store first.</summary>
	static Play ToLevelFourStore()
	{
		// The prefs start with levelLockIndex 4, so chapter 1 is reachable. Right arrow, next and
		// next then lead from level select through plane select to loading.
		Play play = new Play(Play.PrefsFile("levelLockIndex=4\n"));
		play.Do("press newGame", "press rightArrow", "press next", "press next", "run 1", "press begin");
		Assert.Equal((UIState.GameStore, GameState.Pause), (UIManager.UIStated, Master.gameState));
		return play;
	}

	[Fact]
	public void M10_TheStoreSellsWhatIsAffordableAndNotFull()
	{
		Play play = ToLevelFourStore();
		// Level 4 gives 1000 money at the store. On the first page all four buy buttons are
		// enabled.
		Assert.Equal(1000, PlaneMaster.money);
		Assert.Equal(4, play.Screen.Count(l => l == "button buy"));
		play.Do("press pageProp");
		Assert.Equal(new[] { "button buy", "button buy (disabled)" }, play.Screen.Where(l => l.StartsWith("button buy")));
		int power = PlaneMaster.Power;
		play.Do("press buy");
		// Buying power moves it to level 2 and takes the whole 1000, the same price PowerUp
		// charges in RulesTests.
		Assert.Equal((2, 0), (PlaneMaster.PowerLevel, PlaneMaster.money));
		Assert.True(PlaneMaster.Power > power);
		play.Do("press pageSkill");
		// With no money left, all four skill purchases (800 each) are disabled.
		Assert.Equal(4, play.Screen.Count(l => l == "button buy (disabled)"));
		play.Do("press back");
		Assert.Equal((UIState.GameRun, GameState.Running), (UIManager.UIStated, Master.gameState));
	}

	[Fact]
	public void M11_ThePlayScreen()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 1");
		string[] screen = play.Screen;
		// The life bar width is 480 × 0.34 × 0.8 = 130.56, compared to two decimal places.
		Assert.Equal(480 * 0.34f * 0.8f, play.Drawn("lifeBar").rect.width, 2);
		// The three labels read 5, 800 and 0: the starting lives, the starting money and a score
		// of 0.
		Assert.Equal(new[] { "label 5", "label 800", "label 0" }, screen.Where(l => l.StartsWith("label")));
		Assert.Contains("button pause", screen);
		Assert.Contains("button store (disabled)", screen);
		Assert.Contains("texture newSkill[5]", screen);

		PlaneMaster.SkillShield = 1;
		// SkillShield and showMaxPower are set directly so the maxPower texture and the skills[4]
		// button can be checked without buying anything.
		UIManager.showMaxPower = true;
		play.Do("run 0.1");
		Assert.Contains("texture maxPower", play.Screen);
		play.Do("press skills[4]");
		// Once skills[4] is used, its button stays disabled and a label reading 19 appears.
		Assert.Contains("button skills[4] (disabled)", play.Screen);
		Assert.Contains("label 19", play.Screen);
	}

	[Fact]
	public void M12_PauseResumesOrGoesBackToTheMenu()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 1", "press pause");
		Assert.Contains("texture gamePauseBackground", play.Screen);
		// Control's z position is recorded so the test can show that one second of running while
		// paused does not move it.
		float z = GameObject.Find("Control").transform.position.z;
		play.Do("run 1");
		Assert.Equal(z, GameObject.Find("Control").transform.position.z);
		play.Do("press continueGame");
		Assert.Equal(GameState.Running, Master.gameState);

		PlaneMaster.AddScores(50);
		play.Do("press pause", "press returnMain");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
		// Returning to the menu files the run's 50 points into Save.integral[0] and resets
		// totalScores to 0. The game then loads scene 19, where Control no longer exists.
		Assert.Equal((50, 0), (Save.integral[0], PlaneMaster.totalScores));
		Assert.Equal(19, Application.loadedLevel);
		Assert.Null(GameObject.Find("Control"));
	}

	[Fact]
	public void M13_TheFirstCoinStartsTheTutorial()
	{
		Play play = new Play();
		play.ToLevel();
		// Eight seconds in, the first coin has been picked up: money rises from 800 to 830, and
		// the tutorial pauses the game.
		play.Do("run 8");
		Assert.Equal((UIState.Freshman, GameState.Pause), (UIManager.UIStated, Master.gameState));
		Assert.Equal(830, PlaneMaster.money);
		play.Do("press store", "press buy", "press back", "press skills[3]");
		// In the tutorial the store's buy takes 800, leaving 30 and giving SkillSelfHealing level
		// 1. Pressing skills[3] then resumes the game.
		Assert.Equal((1, 30), (PlaneMaster.SkillSelfHealing, PlaneMaster.money));
		Assert.Equal((UIState.GameRun, GameState.Running), (UIManager.UIStated, Master.gameState));
		Assert.Contains("button skills[3] (disabled)", play.Screen);
		// The fallback of 1 means this proves firstGetGoldCoin was actually written as 0.
		Assert.Equal(0, PlayerPrefs.GetInt("firstGetGoldCoin", 1));
	}

	[Fact]
	public void M14_TheLevelEndCountsAndGoesOn()
	{
		Play play = new Play();
		play.PastTutorial();
		play.Do("run 45");
		Assert.Equal(UIState.ScoreStatistics, UIManager.UIStated);
		string[] labels = play.Screen.Where(l => l.StartsWith("label ")).ToArray();
		// The statistics labels are checked by position: first the level's enemy count, then the
		// number destroyed, and last the total score.
		Assert.Equal("label " + UIManager.levelEnemyNum, labels[0]);
		Assert.Equal("label " + UIManager.destroyEnemyNum, labels[1]);
		Assert.Equal("label " + PlaneMaster.totalScores, labels[labels.Length - 1]);
		play.Do("press next");
		Assert.Equal(4, UIManager._levelIndex);
		// Next moves on to level index 4 and also stores 4 as levelLockIndex, so that level counts
		// as unlocked.
		Assert.Equal(4, PlayerPrefs.GetInt("levelLockIndex"));
		Assert.Equal(UIState.SelectPlane1, UIManager.UIStated);
		play.Do("press next");
		Assert.Equal(UIState.Loading, UIManager.UIStated);
	}

	[Fact]
	public void M15_LevelSixteenIsBoughtFor9999()
	{
		Play play = new Play(Play.PrefsFile("levelLockIndex=16\n"));
		play.Do("press newGame");
		// Five right-arrow presses reach the last chapter, which holds level sixteen.
		for (int i = 0; i < 5; i++) play.Do("press rightArrow");
		play.Do("press next");
		Assert.Equal(UIState.levelLuck, UIManager.UIStated);
		Assert.Contains("button planeBuyStyle (disabled)", play.Screen);
		play.Do("press close");
		Assert.Equal(UIState.SelectLevel, UIManager.UIStated);

		// 9999 is exactly the price. Buying leaves 0 and sets lostLevelLuck in both PlaneMaster
		// and PlayerPrefs.
		PlaneMaster.money = 9999;
		play.Do("press next", "press planeBuyStyle");
		Assert.Equal(UIState.SelectPlane1, UIManager.UIStated);
		Assert.Equal((0, 1), (PlaneMaster.money, PlaneMaster.lostLevelLuck));
		Assert.Equal(1, PlayerPrefs.GetInt("lostLevelLuck"));
	}

	[Fact]
	public void M16_GameOverOffersTheLastSaveOrTheMenu()
	{
		Play play = new Play();
		play.ToLevel();
		play.Do("run 5");
		// With no lives left, 1000 damage ends the game. Money is set to 5 so that the 800
		// restored by "again" can only have come from the save.
		PlaneMaster.Life = 0;
		PlaneMaster.money = 5;
		PlaneMaster.ApplyDamage(1000);
		play.Do("run 1");
		Assert.Equal(UIState.GameOver, UIManager.UIStated);
		Assert.Contains("texture gameOverBackground", play.Screen);
		play.Do("press again");
		Assert.Equal(UIState.Loading, UIManager.UIStated);
		// "again" reloads the save written when begin was pressed, giving back 800 money and 5
		// lives.
		Assert.Equal((800, 5), (PlaneMaster.money, PlaneMaster.Life));

		play.Do("run 1", "press begin", "run 5");
		PlaneMaster.Life = 0;
		PlaneMaster.ApplyDamage(1000);
		play.Do("run 1", "press returnMain");
		Assert.Equal(UIState.MainMenu, UIManager.UIStated);
	}

	[Fact]
	public void M17_LostHealthSellsLives()
	{
		Play play = new Play();
		play.ToLevel();
		// The state is forced here rather than played into. Setting gameState to Pause as well
		// gives the same screen the game reaches on its own.
		UIManager.UIStated = UIState.lostPlaneHealth;
		Master.gameState = GameState.Pause;
		play.Do("run 0.1");
		Assert.Contains("texture lostHealth", play.Screen);
		// At the starting money both life offers are disabled.
		Assert.Equal(2, play.Screen.Count(l => l == "button planeBuyStyle (disabled)"));
		PlaneMaster.money = 6000;
		play.Do("press planeBuyStyle 2");
		// The second offer uses up all 6000 and brings Life to 10, then resumes play.
		Assert.Equal((10, 0), (PlaneMaster.Life, PlaneMaster.money));
		Assert.Equal((UIState.GameRun, GameState.Running), (UIManager.UIStated, Master.gameState));

		UIManager.UIStated = UIState.lostPlaneHealth;
		play.Do("run 0.1", "press close");
		Assert.Equal(UIState.GameRun, UIManager.UIStated);
	}

	[Fact]
	public void M18_TheOfferWallReturnsToTheScreenBefore()
	{
		Play play = new Play();
		play.Do("press highScores");
		// The offer wall is opened on top of HighScore, and closing it must return there.
		DianJin.SetWallStateOpen();
		DianJin.display = true;
		play.Do("run 0.1");
		Assert.Contains("texture adView1", play.Screen);
		Assert.Contains("texture getFailed", play.Screen);
		play.Do("press installAppStyle");
		// Pressing install clears DianJin.display, and with it the getFailed texture.
		Assert.False(DianJin.display);
		Assert.DoesNotContain("texture getFailed", play.Screen);
		play.Do("press closeStyle");
		Assert.Equal(UIState.HighScore, UIManager.UIStated);
	}

	[Fact]
	public void M19_AdCallsReachTheAdServiceUnlessSilenced()
	{
		Play play = new Play();
		Assert.Contains("[ad] showBanner", play.Out.ToString());
		play.Do("press newGame");
		// One banner is shown at startup; after newGame three "[ad] showBanner" lines have been
		// written in total.
		Assert.Equal(3, play.Out.ToString().Split('\n').Count(l => l == "[ad] showBanner"));

		// A serverValue of 0 silences banners, so opening further screens adds none.
		AdunionIns.Instance.serverValue = 0;
		play.Do("press back", "press highScores");
		Assert.Equal(3, play.Out.ToString().Split('\n').Count(l => l == "[ad] showBanner"));
		// An updateValue message of "1" re-enables banners and at once shows one more, which makes
		// four.
		GameObject.Find("AdunionIns").SendMessage("updateValue", "1");
		Assert.Equal(4, play.Out.ToString().Split('\n').Count(l => l == "[ad] showBanner"));
	}

	[Fact]
	public void M20_MusicFollowsTheScreenAndEffectsRemoveThemselves()
	{
		Play play = new Play();
		AudioSource music = GameObject.FindWithTag("Manager").GetComponent<AudioSource>();
		Assert.Equal("bgMain", music.clip.name);
		Assert.True(music.isPlaying);
		play.Do("press volumeSmall");
		// The volume toggle mutes the manager's AudioSource. The second press turns it back on
		// before the level part of this test.
		Assert.Equal(0, music.volume);
		play.Do("press volumeSmall");

		play.PastTutorial();
		Assert.StartsWith("bgLevel[", music.clip.name);
		Assert.NotNull(GameObject.Find("skillSound3(Clone)"));
		GameObject.FindWithTag("Manager").SendMessage("BossWarBegin");
		play.Do("run 0.1");
		// BossWarBegin switches the clip to bgBoss. After BossWarEnd and three seconds, level
		// music returns and the skillSound3 effect object has removed itself.
		Assert.Equal("bgBoss", music.clip.name);
		GameObject.FindWithTag("Manager").SendMessage("BossWarEnd");
		play.Do("run 3");
		Assert.StartsWith("bgLevel[", music.clip.name);
		Assert.Null(GameObject.Find("skillSound3(Clone)"));

		play.Do("press store");
		// Opening the store pauses all audio through AudioListener.pause, and going back resumes
		// it.
		Assert.True(AudioListener.pause);
		play.Do("press back");
		Assert.False(AudioListener.pause);
	}
}
