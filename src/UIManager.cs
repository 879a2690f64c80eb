/*
 * Draws the game's menus, loading screen, in-game HUD, store, tutorial and result screens with
 * Unity's immediate-mode GUI, from one object that stays alive across scene loads. The static
 * UIStated picks the screen: OnGUI runs one Display method for it on each GUI event, and a button
 * handler writes UIStated so the next event draws the new screen. Update runs alongside and
 * handles the Escape key, the shop flash timer, skill cooldowns and skill banner timers. Handlers
 * read and write shared static state in Master, PlaneMaster and Save. Progress is kept in
 * PlayerPrefs keys such as volume, levelLockIndex, isSave, firstRun and firstGetGoldCoin.
 */
using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour {
	/// <summary>
	/// Cached in Awake. DisplayGameRun and DisplayFreshman use it as the spawn position for the
	/// skill sound-effect objects they instantiate.
	/// </summary>
	private Transform _thisTransform;		//transform
	
	//开场画面 
	public Font font;				//支持中文的字体
	/// <summary>
	/// Pixel size of the continueGame background texture, read once in Awake. Only the ratios
	/// derived from it are used for layout.
	/// </summary>
	private float _normalButtonW;			//button宽度
	private float _normalButtonH;			//button高度
	/// <summary>
	/// The width ratio is the texture width over 480 and the height ratio is the texture height
	/// over 800. Each is then multiplied by the screen size, so standard buttons keep the same
	/// screen fraction at any resolution. Example: a 240-pixel-wide texture gives 0.5. On a
	/// 720-pixel-wide screen the button is then 360 wide, and centred buttons start at x = (1 -
	/// 0.5) * 0.5 * 720 = 180.
	/// </summary>
	private float _normalButtonWRatio;			//button宽度比
	private float _normalButtonHRatio;			//button高度比
	
	/// <summary>
	/// The plane arrows let _selectPlaneIndex rise while it is below planeNum, so the index can
	/// reach planeNum itself. planeName, PlaneMaster._attribute and the plane unlock and purchase
	/// arrays therefore need planeNum + 1 entries.
	/// </summary>
	[SerializeField]
	public int planeNum;			//飞机的最大数量
	/// <summary>
	/// levelTitle is indexed by _levelTitleIndex - levelNumMin, while levelName and the level
	/// buttons use _levelTitleIndex directly. The left arrow stops at this chapter, and
	/// ResetGUIData and the Back button return to it.
	/// </summary>
	[SerializeField]
	public int levelNumMin;			//关卡的起始量
	/// <summary>
	/// The right arrow stops at this chapter index. DisplayScoreStatistics treats (levelNum -
	/// levelNumMin + 1) * 3 as the last playable level; with levelNumMin 0 and levelNum 5 that is
	/// 18, the same as the number of lock slots.
	/// </summary>
	[SerializeField]
	public int levelNum;			//关卡的最大数量
	/// <summary>
	/// Subtracted from the chapter index when Next on the level screen builds the level number:
	/// _levelIndex = (_levelTitleIndex - closeLevelNum) * 3 + slot. Example: chapter 2,
	/// closeLevelNum 1 and the third slot give (2 - 1) * 3 + 3 = 6.
	/// </summary>
	[SerializeField]
	public int closeLevelNum;		//未开发的伪关卡数量
	[SerializeField]
	public int n;
	
	/// <summary>
	/// The Start coroutine loads it from the firstGetGoldCoin key, and the loading screen forces it
	/// true when level 1 begins. While it is true, the store button on the game HUD is disabled.
	/// </summary>
	public static bool firstGetGoldCoin = true;
	
	/// <summary>
	/// OnGUI draws, and Update times, whichever screen this names. Every screen change in this
	/// class is a write to this field.
	/// </summary>
	public static UIState UIStated;		//UI状态
	/// <summary>
	/// Serves both as the level number and as the scene index passed to Application.LoadLevelAsync.
	/// It starts at 1. The level screen's Back button sets it to 1, while ResetGUIData sets it to
	/// 0.
	/// </summary>
	public static int _levelIndex = 1;		//当前关卡
	private int firstRun;				//第一次進來
	
	/// <summary>
	/// One slot per level; true means unlocked. When DisplayScoreStatistics unlocks a level, it
	/// writes to the slot at that level number minus one.
	/// </summary>
	private bool[] _levelLock;			//关卡锁
	/// <summary>
	/// Marks which of the current chapter's three level buttons is selected. Every writer leaves at
	/// most one entry true, and Next turns the true entry into slot 1, 2 or 3.
	/// </summary>
	private bool[] _selectLevelState;	//选关状态
	/// <summary>
	/// Count of leading unlocked slots. Awake reads it from the levelLockIndex key with a default
	/// of 1, so a new install starts with only the first slot unlocked.
	/// </summary>
	public static int levelLockIndex;	//关卡锁进度
	/// <summary>
	/// Three flags that mirror Master.gamelevel. Exactly one is true at a time, and it decides
	/// which difficulty textures are highlighted.
	/// </summary>
	public bool[] _difficulty;			//难度状态
	/// <summary>
	/// AddEnemyCount and AddDestroyCount increment these counters. The result screen shows them and
	/// turns them into completeness. ResetGUIData and that screen's Next button set them back to
	/// zero.
	/// </summary>
	public static int levelEnemyNum;	//关卡敌人数量
	public static int destroyEnemyNum;	//消灭敌人数量
	/// <summary>
	/// Whole-number percentage of enemies destroyed, held in a float. The star bands compare it
	/// with 20, 40, 60, 80 and 100.
	/// </summary>
	public static float completeness;	//完成度
	public static int levelGoldCoin;
	public static int levelScores;
	
	/// <summary>
	/// When this is true and an unlock prompt is pending, the plane screens draw the prompt
	/// overlay. Back and Next stay disabled until the prompt is closed or the plane is bought.
	/// </summary>
	private bool showPlane;
	/// <summary>
	/// SetTipTxt fills it with 13 tips, and the loading screen shows one of them at random.
	/// </summary>
	private string[] Tips;
	/// <summary>
	/// OnGUI keeps this false on the store and tutorial screens and true on every other screen.
	/// </summary>
	private bool showAD;
	private bool showFullAD;
	/// <summary>
	/// Drawn across the top 75 pixels at the start of every OnGUI call, before the current screen.
	/// Full-screen textures drawn later therefore cover it.
	/// </summary>
	public Texture hei;
	
	//系统功能函数 
	private GUIStyle _lifeFont;
	private GUIStyle _scoreFont;
	private GUIStyle _goldCoinFont;
	/// <summary>
	/// The screen and game state saved when the exit dialog opens, so that the dialog's No button
	/// can restore both.
	/// </summary>
	private static GameState exitGameState;
	private static UIState exitUIState;
	/// <summary>
	/// Writes the current PlaneMaster.money under the money key.
	/// </summary>
	public void saveMoney(){
		PlayerPrefs.SetInt("money",PlaneMaster.money);
	}
	
	/// <summary>
	/// Reads the volume setting, builds the three label styles, derives the button ratios and
	/// rebuilds the level locks from PlayerPrefs. It then resets the selection flags to their first
	/// entries and requests the first full-screen ad.
	/// </summary>
	private void Awake () 
	{
		// The object survives the Application.LoadLevel and LoadLevelAsync calls made by the
		// loading, pause, game-over and level-over paths, so the UI state stays with this one
		// instance.
		DontDestroyOnLoad (gameObject);
		_thisTransform = transform;
		
		SetTipTxt();
		Save.getPlaneLuck();
		
		// A missing key defaults to 1, so sound starts switched on for a new install.
		volumeSwitch = PlayerPrefs.GetInt("volume",1) == 1 ? true : false;
		UIStated = UIState.MainMenu;
		
		_lifeFont = new GUIStyle();
		_lifeFont.font = font;
		_lifeFont.normal.textColor = Color.red;
		
		_scoreFont = new GUIStyle();
		_scoreFont.font = font;
		_scoreFont.normal.textColor = Color.white;
		
		_goldCoinFont = new GUIStyle();
		_goldCoinFont.font = font;
		_goldCoinFont.normal.textColor = new Color(1,0.8f,0);
		
		// The continueGame style must have a background texture assigned by this point. Its size
		// sets the ratios used by every button sized with _normalButtonWRatio and
		// _normalButtonHRatio.
		_normalButtonW = continueGame.normal.background.width;
		_normalButtonH = continueGame.normal.background.height;
		
		_normalButtonWRatio = _normalButtonW / 480;
		_normalButtonHRatio = _normalButtonH / 800;
		
		// Every slot starts locked, and then the first levelLockIndex slots are unlocked. Example:
		// a stored value of 4 unlocks slots 0 to 3. The loop needs the stored count to be at most
		// 18, the length of the array.
		_levelLock = new bool[18];
		for(int i =0;i<_levelLock.Length;i++)
		{
            _levelLock[i] = false;
		}	
		levelLockIndex = PlayerPrefs.GetInt("levelLockIndex",1);
		for(int i=0;i<levelLockIndex ;i++)
		{
          	 _levelLock[i] = true;    
		}
		
		// Default selection: the first level slot, easy difficulty and the skills tab of the
		// store.
		_selectLevelState = new bool[3];
        _selectLevelState[0] = true;
        _selectLevelState[1] = false;
        _selectLevelState[2] = false;
		
		_difficulty = new bool[3];
		_difficulty[0] = true;
		_difficulty[1] = false;
		_difficulty[2] = false;
		
		_pageTouch[0] = true;
		_pageTouch[1] = false;
		_pageTouch[2] = false;
		
		// The ad library is initialised before the first full-screen ad is requested.
		AdunionIns.Instance.InitAdunionInsCs();
		AdunionIns.Instance.ShowFullScreenAdCs();
	}
	
	/// <summary>
	/// Both branches fill all 13 entries, so Tips.Length is 13 either way. The language test
	/// compares the name of the SystemLanguage enum value with Chinese, and any other language gets
	/// the English set.
	/// </summary>
	private void SetTipTxt(){
		Tips = new string[13];
		if(Application.systemLanguage.ToString() == "Chinese"){
			Tips[0] = " 进入商店可以使用金币增强战机。";
			Tips[1] = "每架战机都有自己的主属性，提升主属性可以使战机更加适应战斗。";
			Tips[2] = " 与敌人相撞是最危险的。";
			Tips[3] = "只有在商店的道具项中才能提升战机的火力。";
			Tips[4] = "只有在商店的道具项中才能获得更多的战机命数。";
			Tips[5] = "感谢您选择我们的游戏 ";
			Tips[6] = "通关的秘技是获得更多的金币。";
			Tips[7] = "技能的合理搭配可以使游戏进行的更轻松。";
			Tips[8] = "一共有4种技能可以使用。";
			Tips[9] = "“继续游戏”可以让玩家从上次退出的关卡开始游戏。";
			Tips[10] = "从玩家后方出现的敌人对玩家的威胁最大。";
			Tips[11] = "外出时进行游戏，请注意安全。";
			Tips[12] = "长时间进行游戏，对身体无益。";
		}else{
			Tips[0] = "Enter the store can use the gold to enhance the fighters.";
			Tips[1] = "Fighters has the main attributes to enhance main attribute allows fighters more responsive fighting.";
			Tips[2] = " Collided with the enemy is the most dangerous.";
			Tips[3] = "Only in the store props item to enhance the firepower of the fighter.";
			Tips[4] = "Only in the store props items to get more fighters fate.";
			Tips[5] = "Thank you for choosing our game.";
			Tips[6] = "Clearance cheats to get more gold coins.";
			Tips[7] = "Reasonable mix of skills to make the game easier.";
			Tips[8] = "There are four kinds of skills.";
			Tips[9] = "To continue the game allows players to start the game from the last exit checkpoints.";
			Tips[10] = "The greatest threat from the players behind enemy players.";
			Tips[11] = "When they go out for the game, please pay attention to safety.";
			Tips[12] = "A long game, bad for our health.";
		}
	}
	
	/// <summary>
	/// Starts the coroutine by name. Because Start runs after Awake, firstGetGoldCoin can leave its
	/// field default only from this point on.
	/// </summary>
	private void Start()
	{
		StartCoroutine("GetFirstGetGoldCoin");
	}
	
	/// <summary>
	/// The key defaults to 1, so a new install gets true. DisplayFreshman writes 0, so later runs
	/// load false. The single yield ends the coroutine after one step.
	/// </summary>
	private IEnumerator GetFirstGetGoldCoin(){
		if(PlayerPrefs.GetInt("firstGetGoldCoin",1) == 1){
			firstGetGoldCoin = true;
		}else{
			firstGetGoldCoin = false;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Returns the menu selection to its defaults: first chapter, first slot, easy difficulty with
	/// facilityValue 1.0, the skills tab, the first plane and zeroed enemy counters. Replacing
	/// _beginCoolDown with a new array clears all five cooldown flags at once.
	/// </summary>
	private void ResetGUIData()
	{
		_levelTitleIndex = levelNumMin;
		_levelIndex = 0;
		_selectLevelState[0] = true;
		_selectLevelState[1] = false;
		_selectLevelState[2] = false;
		_difficulty[0] = true;
		_difficulty[1] = false;
		_difficulty[2] = false;
		Master.gamelevel = GameLevel.easy;
		Master.facilityValue = 1.0f;
		_pageTouch[0] = true;
		_pageTouch[1] = false;
		_pageTouch[2] = false;
		_selectPlaneIndex = 0;
		_beginCoolDown = new bool[5];
		levelEnemyNum = 0;
		destroyEnemyNum = 0;
	}	
	
	//判断是否有储存参数
	private bool ReadPlayerPrefs()
	{
		// Returns true when the isSave key is non-zero. A missing key reads as 0, so the
		// continueGame button stays disabled until a non-zero value has been stored.
		if(PlayerPrefs.GetInt("isSave") == 0)
			return false;
		return true;
	}
	
	//储存关卡锁进度
	private void saveLevelLockIndex()
	{
		// This stores the position of the first false entry, which Awake reads back as the count
		// of leading unlocked slots. When no entry is false, all the slots are counted.
		levelLockIndex = _levelLock.Length;
		for(int i =0;i<_levelLock.Length;i++)
		{
			if(_levelLock[i] == false)
			{
				levelLockIndex = i;
				break;
			}
		}
		PlayerPrefs.SetInt("levelLockIndex",levelLockIndex);
	}
	
	/// <summary>
	/// Unity can call this several times per frame for layout, input and repaint events. GUI.Button
	/// returns true only on the event that completes a click, so each handler body runs once per
	/// click.
	/// </summary>
	private void OnGUI () 
	{
		
		// Writes showAD only when it differs from the value wanted for the current screen.
		if(UIStated == UIState.GameStore || UIStated == UIState.Freshman)
		{
			if(showAD)
				showAD = false;	
		}else{	
			if(!showAD)
				showAD = true;
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,75),hei);
		
		
		// Exactly one Display method runs per call. Most states then draw the small volume switch
		// on top, GameRun draws the large one, and SelectPlane1, GameStore, Freshman and exit draw
		// no switch.
		switch (UIStated){
			case UIState.MainMenu:
				DisplayMainMenu();
				DisplayVolumeSmall();
				break;
			case UIState.SelectLevel:
				DisplaySelectLevel();
				DisplayVolumeSmall();
				break;
			case UIState.SelectPlane:
				DisplaySelectPlane();
				DisplayVolumeSmall();
				break;
			case UIState.SelectPlane1:
				DisplaySelectPlane1();
				break;
			case UIState.Loading:
				DisplayLoading();
				DisplayVolumeSmall();
				break;
			case UIState.GameRun:
				DisplayGameRun();
				DisplayVolumeBig();
				break;
			case UIState.GamePause:
				DisplayGamePause();
				DisplayVolumeSmall();
				break;
			case UIState.GameStore:
				DisplayGameStore();
				break;
			case UIState.ScoreStatistics:
				DisplayScoreStatistics();
				DisplayVolumeSmall();
				break;
			case UIState.GameOver:
				DisplayGameOver();
				DisplayVolumeSmall();
				break;
			case UIState.HighScore:
				DisplayHighScore();
				DisplayVolumeSmall();
				break;
			case UIState.Info:
				DisplayInfo();
				DisplayVolumeSmall();
				break;
			case UIState.Freshman:
				DisplayFreshman();
				break;
			case UIState.levelLuck:
				DisplayLeveLuck();
				DisplayVolumeSmall();
				break;
			case UIState.lostPlaneLife:
				displayLostPlaneLife();
				DisplayVolumeSmall();
				break;
			case UIState.lostPlaneHealth:
				displayLostHealth();
				DisplayVolumeSmall();
				break;
			case UIState.exit:
				displayExit();
				break;
		}	
	}
	
	//主菜单
	public Texture mainMenuBackground;			//主菜单背景
	public Texture mainMenuBackground_Gray;		//灰色大背景
	public Texture grayBackground;
	public Texture2D volumeOpen;				//小开关开
	public Texture2D volumeClose;				//小开关关
	public Texture2D volumeBigOpen;				//大开关开
	public Texture2D volumeBigClose;			//大开关关
	public GUIStyle continueGame;				//继续游戏
	public GUIStyle newGame;					//开始游戏
	public GUIStyle highScores;					//高分榜
	public GUIStyle info;						//信息
	public GUIStyle quitGame;					//退出游戏
	public GUIStyle moreGame;
	public GUIStyle gameDrade;
	
	public static bool volumeSwitch;	//开关
	public GUIStyle volumeSmall;		//小开关
	public GUIStyle volumeBig;			//大开关 
	
	/// <summary>
	/// Picks the background from volumeSwitch on every call, so the texture follows changes made
	/// anywhere. A click flips the flag and stores it under the volume key as 1 or 0.
	/// </summary>
	private void DisplayVolumeSmall()
	{
		if(volumeSwitch){
			volumeSmall.normal.background = volumeOpen;
		}else{
			volumeSmall.normal.background = volumeClose;
		}		
		if(GUI.Button(new Rect(Screen.width * 0.885f,Screen.height * 0.009f + 75f,Screen.width * 0.1f,Screen.height * 0.06f),string.Empty,volumeSmall))
		{
			volumeSwitch = !volumeSwitch;
			PlayerPrefs.SetInt("volume",volumeSwitch ? 1 : 0);
		}
	}
	
	/// <summary>
	/// The same switch in a larger size for the game HUD. A click here flips only the static flag
	/// and does not write the volume key, so the stored value changes only through the small
	/// switch.
	/// </summary>
	private void DisplayVolumeBig()
	{
		if(volumeSwitch){
			volumeBig.normal.background = volumeBigOpen;
		}else{
			volumeBig.normal.background = volumeBigClose;
		}
		if(GUI.Button(new Rect(Screen.width * 0.85f,Screen.height * 0.005f + 80,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,volumeBig))
		{
			volumeSwitch = !volumeSwitch;
		}
	}
	
	public Texture exitBackGround;
	public GUIStyle exitYes;
	public GUIStyle exitNo;
	/// <summary>
	/// Start time of the current one-second shop flash cycle. For the first half of the cycle
	/// Update sets _isShopFlash true and for the second half false. Once more than a second has
	/// passed, flashtime moves to now and the cycle restarts. At exactly 0.5 seconds neither branch
	/// runs, so the flag keeps its value.
	/// </summary>
	private float flashtime;		//商店闪烁计时
	/// <summary>
	/// If the dialog was opened from the game, pause, store or tutorial screen, the menu background
	/// is skipped so the frozen game view stays behind the dialog; otherwise the background is
	/// drawn first. Yes quits the application. No restores the saved screen and, if the game is
	/// paused, the saved game state. Example: Escape during GameRun in the Running state sets
	/// Pause, and No brings back GameRun and Running.
	/// </summary>
	private void displayExit()
	{		
		if(exitUIState != UIState.GameRun 
			&& exitUIState != UIState.GamePause 
			&& exitUIState != UIState.GameStore 
			&& exitUIState != UIState.Freshman
		)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground);
		}
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),exitBackGround);
		if(GUI.Button(new Rect(Screen.width * 0.2f,Screen.height * 0.47f,Screen.width * 0.22f,Screen.height * 0.15f),string.Empty,exitYes))
		{
			Application.Quit();
		}
		if(GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.47f,Screen.width * 0.22f,Screen.height * 0.15f),string.Empty,exitNo))
		{
			UIStated = exitUIState;
			if(Master.gameState == GameState.Pause)
			{
				Master.gameState = exitGameState;
			}
		}
	}
	
	/// <summary>
	/// Runs once per frame. It opens the exit dialog on Escape, drives the shop flash cycle, and
	/// advances cooldowns and banner timers while the game screen is shown.
	/// </summary>
	private void Update () 
	{	
		// The check against the exit state stops a second Escape press from saving exit itself as
		// the screen to return to.
		if(Input.GetKeyDown(KeyCode.Escape)&& UIStated != UIState.exit)
		{
			exitUIState = UIStated;
			// Both states are saved before the switch because displayExit restores them. A running
			// game is paused so it stays frozen behind the dialog.
			exitGameState = Master.gameState;
			AdunionIns.Instance.ShowFullScreenAdCs();
			UIStated = UIState.exit;
			if(Master.gameState == GameState.Running)
			{
				Master.gameState = GameState.Pause;
			}
			 
		}
		
		//商店闪烁图片变化频率
		if(Time.realtimeSinceStartup - flashtime < 0.5f)
		{
			_isShopFlash = true;
		}else if(Time.realtimeSinceStartup - flashtime > 0.5f){
			_isShopFlash = false;
			if(Time.realtimeSinceStartup - flashtime > 1f)
			{
				flashtime = Time.realtimeSinceStartup;
			}
		}
		//冷却时间
		//技能和子弹的冷却
		switch (UIStated)
		{
			// Cooldowns and banner timers advance only while the game screen is shown, so they
			// freeze during pause, the store and dialogs. Each active timer counts down by the
			// frame time, and its flag clears at zero or below, which re-enables that skill's
			// button in DisplayGameRun.
			case UIState.GameRun:
				if(_beginCoolDown[0])
				{
					_coolDownTimer[0] -= Time.deltaTime;
					if(_coolDownTimer[0] <= 0f)
					{
						_beginCoolDown[0] = false;
					}
				}
				if(_beginCoolDown[1])
				{
					_coolDownTimer[1] -= Time.deltaTime;
					if(_coolDownTimer[1] <= 0f)
					{
						_beginCoolDown[1] = false;
					}
				}
				if(_beginCoolDown[2])
				{
					_coolDownTimer[2] -= Time.deltaTime;
					if(_coolDownTimer[2] <= 0f)
					{
						_beginCoolDown[2] = false;
					}
				}
				if(_beginCoolDown[3])
				{
					_coolDownTimer[3] -= Time.deltaTime;
					if(_coolDownTimer[3] <= 0f)
					{
						_beginCoolDown[3] = false;
					}
				}
				if(_beginCoolDown[4])
				{
					_coolDownTimer[4] -= Time.deltaTime;
					if(_coolDownTimer[4] <= 0f)
					{
						_beginCoolDown[4] = false;
					}
				}
				
				// Each banner stays up while its timer counts upward: 3 seconds for the max-power
				// banner and 4 for the others. Resetting the timer to 0 makes the next showing
				// start its animation from the beginning.
				if(showMaxPower)
				{
					showMaxpowerTime += Time.deltaTime;
					if(showMaxpowerTime > 3.0f)
					{
						showMaxPower = false;
						showMaxpowerTime = 0f;
					}
				}
				if(showWudi)
				{
					showWudiTime += Time.deltaTime;
					if(showWudiTime > 4f)
					{
						showWudi = false;
						showWudiTime = 0f;
					}
				}
				if(showFensheng)
				{
					showFenshengTime += Time.deltaTime;
					if(showFenshengTime > 4f)
					{
						showFensheng = false;
						showFenshengTime = 0f;
					}
				}
				if(showDaodan)
				{
					showDaodanTime += Time.deltaTime;
					if(showDaodanTime > 4f)
					{
						showDaodan = false;
						showDaodanTime = 0f;
					}
				}
				break;
			case UIState.Freshman:
				break;
		}
	}		
	
	/// <summary>
	/// Main menu with the continueGame, newGame, highScores and quitGame buttons. A confirmation
	/// overlay appears before a new game replaces an existing save.
	/// </summary>
	private void DisplayMainMenu()
	{		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground);
		
		//继续游戏按钮
		GUI.enabled = ReadPlayerPrefs() && !_beCoverSave;
		// Enabled only when ReadPlayerPrefs finds a save and no overwrite prompt is open. A click
		// loads the saved player data and goes to loading. The exception is level 16: while
		// PlaneMaster.lostLevelLuck is 0, the click opens the pay-to-unlock screen instead.
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.53f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,continueGame))
		{
			Save.getPlayerData();
			if(_levelIndex == 16 && PlaneMaster.lostLevelLuck == 0)
			{
				UIStated = UIState.levelLuck;
			}
			else
			{
				UIStated = UIState.Loading;
			}
			AdunionIns.Instance.ShowBannerAdCs();
		}
		
		// Every button from here down stays disabled while the overwrite prompt is open, so only
		// the prompt's own buttons respond.
		GUI.enabled = !_beCoverSave;
		//开始游戏按钮
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.65f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,newGame))
		{
			// firstRun stays 0 until AddMoney stores 1. With 0, the click creates new player data
			// and goes straight to level selection; otherwise it opens the overwrite prompt
			// instead.
			firstRun = PlayerPrefs.GetInt("firstRun",0);
			if(firstRun == 0)
			{
				UIStated = UIState.SelectLevel;
				PlaneMaster.NewPlayerData();
				PlaneSkill.coolDown = 0f;
			}
			else
			{
				_beCoverSave = true;
			}
			AdunionIns.Instance.ShowBannerAdCs();
		}
		
		//高分榜按钮
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.77f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,highScores))
		{
			UIStated = UIState.HighScore;
			Save.getIntegral();
			AdunionIns.Instance.ShowBannerAdCs();
		}
		
		//退出游戏按钮
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.89f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,quitGame))
		{
			// Opens the exit dialog with the same steps the Escape key uses in Update.
			AdunionIns.Instance.ShowFullScreenAdCs();
			exitUIState = UIStated;
			exitGameState = Master.gameState;
			UIStated = UIState.exit;
			if(Master.gameState == GameState.Running)
			{
				Master.gameState = GameState.Pause;
			}
		}
		// Re-enabled before the prompt so that the prompt's own buttons can be clicked.
		GUI.enabled = true;
		
		// Drawn after the menu buttons so it covers them. Yes performs the same fresh start as an
		// unsaved new game, and No only closes the prompt.
		if(_beCoverSave)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),CoverSave);
			if(GUI.Button(new Rect(Screen.width * 0.2f,Screen.height * 0.47f,Screen.width * 0.22f,Screen.height * 0.15f),string.Empty,exitYes))
			{
				UIStated = UIState.SelectLevel;
				PlaneMaster.NewPlayerData();
				PlaneSkill.coolDown = 0;
				_beCoverSave = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.58f,Screen.height * 0.47f,Screen.width * 0.22f,Screen.height * 0.15f),string.Empty,exitNo))
			{
				_beCoverSave = false;
			}
		}
		
	}
	
	public Texture CoverSave;
	/// <summary>
	/// True while the overwrite prompt is shown.
	/// </summary>
	private bool _beCoverSave;
	
	//选关
	public Texture selectLevelBackground;		//选关背景
	public Texture[] levelTitle;		//章名
	public Texture[] levelName;			//关卡名
	public Texture2D[] levelTexture;			//飞机图片资源
	public Texture2D[] difficulty;		//难度图片
	/// <summary>
	/// Chapter currently shown on the level selection screen, kept between levelNumMin and levelNum
	/// by the arrows.
	/// </summary>
	public static int _levelTitleIndex;
	public GUIStyle[] levelButton;	//飞机Style
	public GUIStyle leftArrow;		
	public GUIStyle rightArrow;		
	public GUIStyle back;		
	public GUIStyle next;
	public GUIStyle easy;		//简单
	public GUIStyle normal;		//普通
	public GUIStyle hard;		//困难
	
	/// <summary>
	/// Each chapter owns three level buttons and nine level textures, three per button in the order
	/// locked, unlocked, selected. Example: in chapter 1 the second button uses levelTexture[12]
	/// when locked, [13] when unlocked and [14] when selected, from 1 * 9 + 3, + 4 and + 5.
	/// </summary>
	private void DisplaySelectLevel()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(0,Screen.height * 0.05f,Screen.width,Screen.height * 0.82f),selectLevelBackground);//背景图
		GUI.DrawTexture(new Rect(Screen.width * 0.367f,Screen.height * 0.125f,Screen.width * 0.266f,Screen.height * 0.05f),levelTitle[_levelTitleIndex - levelNumMin]);//章名
		GUI.DrawTexture(new Rect(Screen.width * 0.287f,Screen.height * 0.415f,Screen.width * 0.427f,Screen.height * 0.045f),levelName[_levelTitleIndex]);//关卡名
		//左箭头
		GUI.enabled = _levelTitleIndex > levelNumMin ? true : false;
		// Moving to another chapter selects that chapter's first slot if it is unlocked and clears
		// the other two slots. The index test inside the condition repeats the enable check.
		if(GUI.Button(new Rect(Screen.width * 0.055f,Screen.height * 0.41f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,leftArrow) && _levelTitleIndex > levelNumMin)
		{
			_levelTitleIndex --;
			if(_levelLock[_levelTitleIndex * 3])
			{
				_selectLevelState[0] = true;
			}else{
				_selectLevelState[0] = false;
			}
			_selectLevelState[1] = false;
			_selectLevelState[2] = false;
		}
		//右箭头
		GUI.enabled = true;
		GUI.enabled = _levelTitleIndex < levelNum? true : false;
		// Same as the left arrow, moving up until levelNum is reached.
		if(GUI.Button(new Rect(Screen.width * 0.788f,Screen.height * 0.41f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,rightArrow) && _levelTitleIndex < levelNum)
		{
			_levelTitleIndex ++;
			if(_levelLock[_levelTitleIndex * 3])
			{
				_selectLevelState[0] = true;
			}else{
				_selectLevelState[0] = false;
			}
			_selectLevelState[1] = false;
			_selectLevelState[2] = false;
		}
		GUI.enabled = true;
		//小飞机1
		if(_levelLock[_levelTitleIndex * 3])
		{
			if(_selectLevelState[0])
			{
				levelButton[_levelTitleIndex * 3].normal.background = levelTexture[_levelTitleIndex * 9 + 2];
			}else{
				levelButton[_levelTitleIndex * 3].normal.background = levelTexture[_levelTitleIndex * 9 + 1];
			}	
		}else
		{
			levelButton[_levelTitleIndex * 3].normal.background = levelTexture[_levelTitleIndex * 9];
		}
		
		// In chapter 0 the first button is drawn centred and its click is ignored. The tests on
		// _levelTitleIndex * 3 + 1 != 1 and _levelTitleIndex * 3 + 2 != 2 below are false only for
		// chapter 0, so that chapter shows a single level button.
		if(_levelTitleIndex == 0)
		{
			GUI.Button(new Rect(Screen.width * 0.325f,Screen.height * 0.16f,Screen.width * 0.35f,Screen.height * 0.25f),string.Empty,levelButton[0]);
		}else{
			if(GUI.Button(new Rect(Screen.width * 0.03f,Screen.height * 0.16f,Screen.width * 0.35f,Screen.height * 0.25f),string.Empty,levelButton[_levelTitleIndex * 3]) && _levelLock[_levelTitleIndex * 3])
			{
				_selectLevelState[0] = true;
				_selectLevelState[1] = false;
				_selectLevelState[2] = false;
			}
		}
		//小飞机2
		if(_levelLock[_levelTitleIndex * 3 + 1])
		{
			if(_selectLevelState[1])
			{
				levelButton[_levelTitleIndex * 3 + 1].normal.background = levelTexture[_levelTitleIndex * 9 + 5];
			}else{
				levelButton[_levelTitleIndex * 3 + 1].normal.background = levelTexture[_levelTitleIndex * 9 + 4];
			}		
		}else
		{
			levelButton[_levelTitleIndex * 3 + 1].normal.background = levelTexture[_levelTitleIndex * 9 + 3];
		}
		
		if(_levelTitleIndex * 3 + 1 != 1)//飞机状态
		{
			if(GUI.Button(new Rect(Screen.width * 0.325f,Screen.height * 0.16f,Screen.width * 0.35f,Screen.height * 0.25f),string.Empty,levelButton[_levelTitleIndex * 3 + 1]) && _levelLock[_levelTitleIndex * 3 + 1])
			{
				_selectLevelState[0] = false;
				_selectLevelState[1] = true;
				_selectLevelState[2] = false;
			}
		}
		//小飞机3
		if(_levelLock[_levelTitleIndex * 3 + 2])
		{
			if(_selectLevelState[2])
			{
				levelButton[_levelTitleIndex * 3 + 2].normal.background = levelTexture[_levelTitleIndex * 9 + 8];
			}else{
				levelButton[_levelTitleIndex * 3 + 2].normal.background = levelTexture[_levelTitleIndex * 9 + 7];
			}	
		}else
		{
			levelButton[_levelTitleIndex * 3 + 2].normal.background = levelTexture[_levelTitleIndex * 9 + 6];
		}
		
		if(_levelTitleIndex * 3 + 2 != 2)
		{
			if(GUI.Button(new Rect(Screen.width * 0.62f,Screen.height * 0.16f,Screen.width * 0.35f,Screen.height * 0.25f),string.Empty,levelButton[_levelTitleIndex * 3 + 2]) && _levelLock[_levelTitleIndex * 3 + 2])
			{
				_selectLevelState[0] = false;
				_selectLevelState[1] = false;
				_selectLevelState[2] = true;
			}
		}
	
		//难度
		if(GUI.Button(new Rect(Screen.width * 0.215f,Screen.height * 0.55f,Screen.width * 0.57f,Screen.height * 0.091f),string.Empty,easy))
		{
			// Each difficulty button sets the three flags, Master.gamelevel and
			// Master.facilityValue together: 1.0 for easy, 1.5 for normal and 2.0 for hard.
			_difficulty[0] = true;
			_difficulty[1] = false;
			_difficulty[2] = false;
			Master.gamelevel = GameLevel.easy;
			Master.facilityValue = 1.0f;
		}
		if(GUI.Button(new Rect(Screen.width * 0.215f,Screen.height * 0.65f,Screen.width * 0.57f,Screen.height * 0.091f),string.Empty,normal))
		{
			_difficulty[0] = false;
			_difficulty[1] = true;
			_difficulty[2] = false;
			Master.gamelevel = GameLevel.normal;
			Master.facilityValue = 1.5f;
		}
		if(GUI.Button(new Rect(Screen.width * 0.215f,Screen.height * 0.75f,Screen.width * 0.57f,Screen.height * 0.091f),string.Empty,hard))
		{
			_difficulty[0] = false;
			_difficulty[1] = false;
			_difficulty[2] = true;
			Master.gamelevel = GameLevel.hard;
			Master.facilityValue = 2.0f;
		}
		
		// The difficulty array holds two textures per button: 0 and 1 for easy, 2 and 3 for
		// normal, 4 and 5 for hard. The second texture of each pair is drawn for the chosen
		// difficulty.
		if(_difficulty[0]){
			easy.normal.background = difficulty[1];
			normal.normal.background = difficulty[2];
			hard.normal.background = difficulty[4];
		}
		if(_difficulty[1]){
			easy.normal.background = difficulty[0];
			normal.normal.background = difficulty[3];
			hard.normal.background = difficulty[4];
		}
		if(_difficulty[2]){
			easy.normal.background = difficulty[0];
			normal.normal.background = difficulty[2];
			hard.normal.background = difficulty[5];
		}
		
		//回退
		if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
		{
			// Back returns to the main menu and restores the same chapter, slot and difficulty
			// defaults as ResetGUIData, but sets _levelIndex to 1 instead of 0.
			UIStated = UIState.MainMenu;
			_levelIndex = 1;
			_levelTitleIndex = levelNumMin;
			_selectLevelState[0] = true;
			_selectLevelState[1] = false;
			_selectLevelState[2] = false;
			_difficulty[0] = true;
			_difficulty[1] = false;
			_difficulty[2] = false;
			Master.gamelevel = GameLevel.easy;
			Master.facilityValue = 1.0f;
		}
		//下一步
		GUI.enabled = _levelLock[_levelTitleIndex * 3];
		// Enabled only when the chapter's first slot is unlocked.
		if (GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,next))
		{
			
			// Slot number 1 to 3 from the selected button; it stays 0 when nothing is selected.
			// Example: chapter 1 with closeLevelNum 0 and the second slot selected gives
			// _levelIndex = 1 * 3 + 2 = 5.
			int i = 0;
			if(_selectLevelState[0])
				i = 1;
			if(_selectLevelState[1])
				i = 2;
			if(_selectLevelState[2])
				i = 3;
			
			_levelIndex = (_levelTitleIndex - closeLevelNum) * 3 + i;
			// Level 16 needs PlaneMaster.lostLevelLuck to be non-zero. While it is 0, the
			// pay-to-unlock screen opens instead of plane selection.
			if((_levelTitleIndex - closeLevelNum) * 3 + i == 16 && PlaneMaster.lostLevelLuck == 0)
			{
				UIStated = UIState.levelLuck;
			}
			else
			{
				// Starting money for the chosen level: 800 for level 1, then 1000, 2000, 3000,
				// 4000 and 5000 for levels 4 to 6, 7 to 9, 10 to 12, 13 to 15 and 16 to 18. Levels
				// 2 and 3, and any other value, leave PlaneMaster.money unchanged.
				switch(_levelIndex){
				case 1:
					PlaneMaster.money = 800;
					break;
				case 4:
					PlaneMaster.money = 1000;
					break;
				case 5:
					PlaneMaster.money = 1000;
					break;
				case 6:
					PlaneMaster.money = 1000;
					break;
				case 7:
					PlaneMaster.money = 2000;
					break;
				case 8:
					PlaneMaster.money = 2000;
					break;
				case 9:
					PlaneMaster.money = 2000;
					break;
				case 10:
					PlaneMaster.money = 3000;
					break;
				case 11:
					PlaneMaster.money = 3000;
					break;
				case 12:
					PlaneMaster.money = 3000;
					break;
				case 13:
					PlaneMaster.money = 4000;
					break;
				case 14:
					PlaneMaster.money = 4000;
					break;
				case 15:
					PlaneMaster.money = 4000;
					break;
				case 16:
					PlaneMaster.money = 5000;
					break;
				case 17:
					PlaneMaster.money = 5000;
					break;
				case 18:
					PlaneMaster.money = 5000;
					break;
				}
				UIStated = UIState.SelectPlane;
				// The plane preview is created only when a prefab is assigned and no preview
				// exists yet, so reopening the screen does not stack copies. It is tilted 25
				// degrees about the x axis.
				if(selectPlaneCameraRenderTexture && !_selectPlaneCameraRenderTexture)
				{
					_selectPlaneCameraRenderTexture = Instantiate(selectPlaneCameraRenderTexture,Vector3.zero,Quaternion.identity)as Transform;
					_selectPlaneCameraRenderTexture.Rotate(Vector3.right,25);
				}
			}
		}
		GUI.enabled = true;
	}
	
	//选飞机
	public Texture selectPlaneBackground;	//选飞机背景
	public Texture selectPlaneRenderTexture;		//摄像机渲染面
	public Texture selectPlaneAttribute_Power;			//能量 
	public Texture selectPlaneAttribute_Defense;		//防护
	public Texture selectPlaneAttribute_Dexterity;		//灵敏
	public Texture[] planeName;		//名称
	
	/// <summary>
	/// The preview instance is removed by sending SelfDestruction to the object tagged
	/// SelectPlaneCamera. This reference is then cleared so that a later visit creates a new
	/// preview.
	/// </summary>
	public Transform selectPlaneCameraRenderTexture;		//选飞机摄像机特效
	private Transform _selectPlaneCameraRenderTexture;
	public int _selectPlaneIndex;	//选飞机Index
	public Texture moneyBackGround;
	public Texture planeLuck;		//飞机锁
	public Texture planeLuckMask;	//飞机锁遮罩
	public GUIStyle planeBuyStyle;	//飞机购买style
	public Texture price;			//价格
	public Texture planePromptLuck;	//提示飞机锁
	public GUIStyle close;			//关闭
	/// <summary>
	/// Each arrow click clears its own flag, and both arrow buttons need both flags, so one click
	/// disables both arrows. Within this class, only these initialisers set them to true.
	/// </summary>
	public static bool leftArrowEnable = true;		//左箭头可用
	public static bool rightArrowEnable = true;		//右箭头可用
	/// <summary>
	/// Plane selection after a level is chosen. The player browses planes with the arrows, views
	/// attribute bars, buys locked planes and continues to loading. The arrows move
	/// _selectPlaneIndex, and the 3D preview turns through messages sent to the SelectPlaneCamera
	/// object.
	/// </summary>
	private void DisplaySelectPlane()//选飞机
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(0,Screen.height * 0.05f,Screen.width,Screen.height * 0.8f),selectPlaneBackground);
		GUI.DrawTexture(new Rect(Screen.width * 0.28f,Screen.height * 0.49f,Screen.width * 0.44f,Screen.height * 0.048f),planeName[_selectPlaneIndex]);
		GUI.DrawTexture(new Rect(Screen.width * 0f,Screen.height * 0f,Screen.width,Screen.height * 0.5f),selectPlaneRenderTexture);
		//左箭头
		GUI.enabled = _selectPlaneIndex > 0 && leftArrowEnable && rightArrowEnable? true : false;
		// SendMessage is called directly on the result of FindWithTag, so an object tagged
		// SelectPlaneCamera must exist while this screen is shown.
		if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.483f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,leftArrow) && _selectPlaneIndex > 0)
		{
			_selectPlaneIndex --;
			GameObject.FindWithTag("SelectPlaneCamera").SendMessage("LeftRotate");
			leftArrowEnable = false;
		}
		GUI.enabled = true;
		//右箭头	
		GUI.enabled = _selectPlaneIndex < planeNum && rightArrowEnable && leftArrowEnable? true : false;
		if(GUI.Button(new Rect(Screen.width * 0.782f,Screen.height * 0.483f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,rightArrow) && _selectPlaneIndex < planeNum)
		{
			_selectPlaneIndex ++;
			GameObject.FindWithTag("SelectPlaneCamera").SendMessage("RightRotate");
			rightArrowEnable = false;
		}
		GUI.enabled = true;
		//能量
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.649f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].POW,Screen.height * 0.035f),selectPlaneAttribute_Power);
		// The bar drawn just above is 0.096 of the screen width per attribute level, so a POW of 3
		// draws a bar 0.288 of the screen wide. These labels show the level and
		// PlaneMaster.attributeMaxLevel, and the DEX and DEF rows repeat the pattern.
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.649f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].POW.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.649f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//灵敏
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.701f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].DEX,Screen.height * 0.035f),selectPlaneAttribute_Dexterity);
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.701f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].DEX.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.701f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//防护
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.753f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].DEF,Screen.height * 0.035f),selectPlaneAttribute_Defense);
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.753f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].DEF.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.753f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//回退
		GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] != 0 && PlaneMaster.UNPlaneBuy[_selectPlaneIndex] != 0 && !showPlane;
		// Back and Next both need the shown plane to be unlocked and bought, with no unlock prompt
		// open. Back returns to level selection, resets the plane index to 0 and removes the
		// preview if one exists.
		if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
		{
			UIStated = UIState.SelectLevel;
			if(_selectPlaneCameraRenderTexture)
			{
				_selectPlaneIndex = 0;
				GameObject.FindWithTag("SelectPlaneCamera").SendMessage("SelfDestruction");
				_selectPlaneCameraRenderTexture = null;
			}
			else
			{
				_selectPlaneIndex = 0;
			}
		}
		//下一步
		GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] != 0 && PlaneMaster.UNPlaneBuy[_selectPlaneIndex] != 0 && !showPlane;
		if (GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,next))
		{
			// Next stores the chosen plane in PlaneMaster.Index and recalculates its attributes
			// before the level loads.
			UIStated = UIState.Loading;
			if(_selectPlaneCameraRenderTexture)
			{
				GameObject.FindWithTag("SelectPlaneCamera").SendMessage("SelfDestruction");
				_selectPlaneCameraRenderTexture = null;
			}
			PlaneMaster.Index = _selectPlaneIndex;
			PlaneMaster.CalculateAttribute();
			AdunionIns.Instance.ShowFullScreenAdCs();
		}
		GUI.enabled = true;
		GUI.DrawTexture(new Rect(Screen.width * 0.3f,Screen.height * 0.11f,Screen.width * 0.4f,Screen.height * 0.058f),moneyBackGround);
		GUI.Label(new Rect(Screen.width * 0.45f,Screen.height * 0.115f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
		//飞机锁
		if(PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 0)
		{
			// A plane whose UNPlaneLuck entry is 0 shows a lock icon, and Back and Next stay
			// disabled for it.
			GUI.DrawTexture(new Rect(Screen.width * 0.42f,Screen.height * 0.2f,Screen.width * 0.16f,Screen.height * 0.15f),planeLuck);
		}
		//购买
		if(PlaneMaster.UNPlaneBuy[_selectPlaneIndex] == 0)
		{
			// An unbought plane gets a mask, its price and a buy button. Buying needs the plane to
			// be unlocked and money strictly above the price, so with exactly 2000 coins plane 1,
			// priced 2000, stays disabled. A purchase marks the plane bought, clears the unlock
			// prompt, stores the locks through Save.setPlaneLuck and then deducts the price.
			GUI.DrawTexture(new Rect(0,Screen.height * 0.08f,Screen.width,Screen.height * 0.8f),planeLuckMask);
			GUI.DrawTexture(new Rect(Screen.width * 0.09f,Screen.height * 0.22f,Screen.width * 0.15f,Screen.height * 0.042f),price);
			GUI.Label(new Rect(Screen.width * 0.27f,Screen.height * 0.222f,Screen.width * 0.2f,Screen.height * 0.042f),getMoney(_selectPlaneIndex).ToString(),_goldCoinFont);
			GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 1 && PlaneMaster.money > getMoney(_selectPlaneIndex);
			if(GUI.Button(new Rect(Screen.width * 0.37f,Screen.height * 0.37f,Screen.width * 0.26f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
			{
				PlaneMaster.UNPlaneBuy[_selectPlaneIndex] = 1;
				PlaneMaster.promptPlaneLuck = 0;
				Save.setPlaneLuck();
				PlaneMaster.money -= getMoney(_selectPlaneIndex);
			}
			GUI.enabled = true;
		}	
		//提示处理
		if(PlaneMaster.promptPlaneLuck == 1 && showPlane)
		{
			// Prompt for a plane unlocked by level progress, indexed by
			// PlaneMaster.promptPlaneLuckIndex: luckPlaneT uses that index minus one, and the
			// price uses the index itself. Closing only hides the prompt and stores the locks.
			// Buying marks that plane bought and deducts its price.
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),planePromptLuck);
			if(GUI.Button(new Rect(Screen.width * 0.818f,Screen.height * 0.142f,Screen.width * 0.11f,Screen.height * 0.069f),string.Empty,close))
			{
				showPlane = false;
				Save.setPlaneLuck();
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.3f,Screen.height * 0.3f,Screen.width * 0.4f,Screen.height * 0.3f),luckPlaneT[PlaneMaster.promptPlaneLuckIndex - 1]);
			GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.62f,Screen.width * 0.2f,Screen.height * 0.042f),getMoney(PlaneMaster.promptPlaneLuckIndex).ToString(),_goldCoinFont);
			// Enabled when the plane under the arrows is unlocked and money exceeds the prompted
			// plane's price.
			GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 1 && PlaneMaster.money > getMoney(PlaneMaster.promptPlaneLuckIndex);
			if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.73f,Screen.width * 0.2f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
			{
				PlaneMaster.promptPlaneLuck = 0;
				PlaneMaster.UNPlaneBuy[PlaneMaster.promptPlaneLuckIndex] = 1;
				Save.setPlaneLuck();
				PlaneMaster.money -= getMoney(PlaneMaster.promptPlaneLuckIndex);
				showPlane = false;
			}
			GUI.enabled = true;
		}
	}
	/// <summary>
	/// Plane prices are 2000, 3000 and 4000 for planes 1 to 3, and 0 for any other index, so plane
	/// 0 costs nothing.
	/// </summary>
	private int getMoney(int index){
		switch(index){
			case 1:
				return 2000;
			case 2:
				return 3000;
			case 3:
				return 4000;
		}
		return 0;
	}
	
	//选飞机-------------选飞机-------------选飞机
	private void DisplaySelectPlane1()//选飞机
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(0,Screen.height * 0.05f,Screen.width,Screen.height * 0.8f),selectPlaneBackground);
		GUI.DrawTexture(new Rect(Screen.width * 0.28f,Screen.height * 0.49f,Screen.width * 0.44f,Screen.height * 0.048f),planeName[_selectPlaneIndex]);
		GUI.DrawTexture(new Rect(Screen.width * 0f,Screen.height * 0f,Screen.width,Screen.height * 0.5f),selectPlaneRenderTexture);
		//左箭头
		GUI.enabled = _selectPlaneIndex > 0 && leftArrowEnable && rightArrowEnable? true : false;
		if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.483f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,leftArrow) && _selectPlaneIndex > 0)
		{
			_selectPlaneIndex --;
			GameObject.FindWithTag("SelectPlaneCamera").SendMessage("LeftRotate");
			leftArrowEnable = false;
		}
		GUI.enabled = true;
		//右箭头	
		GUI.enabled = _selectPlaneIndex < planeNum && rightArrowEnable && leftArrowEnable? true : false;
		if(GUI.Button(new Rect(Screen.width * 0.782f,Screen.height * 0.483f,Screen.width * 0.158f,Screen.height * 0.066f),string.Empty,rightArrow) && _selectPlaneIndex < planeNum)
		{
			_selectPlaneIndex ++;
			GameObject.FindWithTag("SelectPlaneCamera").SendMessage("RightRotate");
			rightArrowEnable = false;
		}
		GUI.enabled = true;
		//能量
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.649f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].POW,Screen.height * 0.035f),selectPlaneAttribute_Power);
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.649f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].POW.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.649f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//灵敏
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.701f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].DEX,Screen.height * 0.035f),selectPlaneAttribute_Dexterity);
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.701f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].DEX.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.701f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//防护
		GUI.DrawTexture(new Rect(Screen.width * 0.244f,Screen.height * 0.753f,Screen.width * 0.096f * PlaneMaster._attribute[_selectPlaneIndex].DEF,Screen.height * 0.035f),selectPlaneAttribute_Defense);
		GUI.Label(new Rect(Screen.width * 0.75f,Screen.height * 0.753f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster._attribute[_selectPlaneIndex].DEF.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.84f,Screen.height * 0.753f,Screen.width * 0.1f ,Screen.height * 0.05f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
		//下一步
		GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] != 0 && PlaneMaster.UNPlaneBuy[_selectPlaneIndex] != 0 && !showPlane;
		if (GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,next))
		{
			UIStated = UIState.Loading;
			Master.gameState = GameState.Ready;
			if(_selectPlaneCameraRenderTexture)
			{
				GameObject.FindWithTag("SelectPlaneCamera").SendMessage("SelfDestruction");
				_selectPlaneCameraRenderTexture = null;
			}
			// Records the score at the start of the level. Returning to the menu from the pause
			// screen copies this value back into totalScores.
			PlaneMaster.currentScores = PlaneMaster.totalScores;
			PlaneMaster.Index = _selectPlaneIndex;
			PlaneMaster.CalculateAttribute();
		}
		GUI.enabled = true;
		GUI.DrawTexture(new Rect(Screen.width * 0.3f,Screen.height * 0.11f,Screen.width * 0.4f,Screen.height * 0.058f),moneyBackGround);
		GUI.Label(new Rect(Screen.width * 0.45f,Screen.height * 0.115f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
		//飞机锁
		if(PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 0)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.42f,Screen.height * 0.2f,Screen.width * 0.16f,Screen.height * 0.15f),planeLuck);
		}
		//购买
		if(PlaneMaster.UNPlaneBuy[_selectPlaneIndex] == 0)
		{
			GUI.DrawTexture(new Rect(0,Screen.height * 0.08f,Screen.width,Screen.height * 0.8f),planeLuckMask);
			GUI.DrawTexture(new Rect(Screen.width * 0.09f,Screen.height * 0.22f,Screen.width * 0.15f,Screen.height * 0.042f),price);
			GUI.Label(new Rect(Screen.width * 0.27f,Screen.height * 0.222f,Screen.width * 0.2f,Screen.height * 0.042f),getMoney(_selectPlaneIndex).ToString(),_goldCoinFont);
			GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 1 && PlaneMaster.money > getMoney(_selectPlaneIndex);
			if(GUI.Button(new Rect(Screen.width * 0.37f,Screen.height * 0.37f,Screen.width * 0.26f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
			{
				PlaneMaster.UNPlaneBuy[_selectPlaneIndex] = 1;
				PlaneMaster.promptPlaneLuck = 0;
				Save.setPlaneLuck();
				PlaneMaster.money -= getMoney(_selectPlaneIndex);
			}
			GUI.enabled = true;
		}	
		//提示处理
		if(PlaneMaster.promptPlaneLuck == 1 && showPlane)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),planePromptLuck);
			if(GUI.Button(new Rect(Screen.width * 0.818f,Screen.height * 0.142f,Screen.width * 0.11f,Screen.height * 0.069f),string.Empty,close))
			{
				showPlane = false;
				Save.setPlaneLuck();
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.3f,Screen.height * 0.3f,Screen.width * 0.4f,Screen.height * 0.3f),luckPlaneT[PlaneMaster.promptPlaneLuckIndex - 1]);
			GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.62f,Screen.width * 0.2f,Screen.height * 0.042f),getMoney(PlaneMaster.promptPlaneLuckIndex).ToString(),_goldCoinFont);
			GUI.enabled = PlaneMaster.UNPlaneLuck[_selectPlaneIndex] == 1 && PlaneMaster.money > getMoney(PlaneMaster.promptPlaneLuckIndex);
			if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.73f,Screen.width * 0.2f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
			{
				PlaneMaster.promptPlaneLuck = 0;
				PlaneMaster.UNPlaneBuy[PlaneMaster.promptPlaneLuckIndex] = 1;
				Save.setPlaneLuck();
				PlaneMaster.money -= getMoney(PlaneMaster.promptPlaneLuckIndex);
				showPlane = false;
			}
			GUI.enabled = true;
		}
	}
	//Loading
	private int _loadingTick;		//加载帧计数
	private int _loadingIconIndex;		//加载图标下标
	public Texture[] loading;		//加载图标
	public GUIStyle begin;		//开始路径
	/// <summary>
	/// Set by the first call on a loading screen so the load starts only once. The begin button
	/// clears it, so the next loading screen starts its own load.
	/// </summary>
	private bool _isLoading;
	
	private int _tipIndex;//随机选择的Tips下标
	public Texture TipsBackground;//Tips背景
	
	/// <summary>
	/// The first call picks a tip, starts the async load of scene _levelIndex and resets the
	/// bullets. While Unity reports a load in progress, a spinner animates. If no load is running
	/// and a different scene is loaded, the load is started again. The begin button appears once
	/// the loaded scene matches _levelIndex.
	/// </summary>
	private void DisplayLoading(){
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		
		if(!_isLoading)
		{
			// The integer overload of Random.Range excludes the maximum, so this picks any tip.
			_tipIndex = UnityEngine.Random.Range(0,Tips.Length);
			_isLoading = !_isLoading;
			Application.LoadLevelAsync(_levelIndex);
			BulletMaster.reset();
		}
		
		if(Application.isLoadingLevel)
		{
			// The frame advances when the counter is a multiple of 10 and wraps through the
			// loading array. Example: with 4 frames, counts 0, 10, 20, 30 and 40 show frames 1, 2,
			// 3, 0 and 1.
			if(_loadingTick%10==0)
			{
				_loadingIconIndex ++;
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.365f,Screen.height * 0.4f,128,128),loading[_loadingIconIndex % loading.Length]);
			_loadingTick ++;
		}else if(Application.loadedLevel != _levelIndex)
		{
			Application.LoadLevelAsync(_levelIndex);
		}
		
		
		
		//加载转图
		if(Application.loadedLevel == _levelIndex && GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.85f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,begin))
		{
			// Level 1 starts the game directly. It sets firstGetGoldCoin, which disables the HUD
			// store button, and sets health to 80 percent of PlaneMaster.MAXHEALTH, truncated by
			// the int cast, so a MAXHEALTH of 153 gives 122. Other levels open the store with the
			// game paused.
			if(_levelIndex == 1)
			{
				UIStated = UIState.GameRun;
				Master.gameState = GameState.Running;
				firstGetGoldCoin = true;
				PlaneMaster.Health = (int)(PlaneMaster.MAXHEALTH * 0.8f);
			}else{
				UIStated = UIState.GameStore;
				Master.gameState = GameState.Pause;				
			}
			showFullAD = false;
			pageSkill.normal.background = pageSkills[1];
			// Saves the player data and spawns the plane in the new scene. It then clears
			// _isLoading and resets the store tabs to skills.
			Save.savePlayerData();
			PlaneMaster.PlaneBirth();
			_isLoading = !_isLoading;
			_pageTouch[0] = true;
			_pageTouch[1] = false;
			_pageTouch[2] = false;
			pageSkill.normal.background = pageSkills[1];
			pageAttribute.normal.background = pageAttributes[0];
			pageProp.normal.background = pageProps[0];
		}
		
		// These lines change the shared GUI.skin, so the yellow label colour and the font stay in
		// effect for later labels drawn with the default skin.
		GUI.skin.label.normal.textColor = Color.yellow;
		GUI.skin.font = font;
		GUI.DrawTexture(new Rect(Screen.width * 0.08f,Screen.height * 0.53f,Screen.width * 0.83f,Screen.height * 0.3f),TipsBackground);
		// Uses the same language test as SetTipTxt, so the header matches the language of the tip
		// text.
		if(Application.systemLanguage.ToString() == "Chinese"){
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.57f,Screen.width * 0.7f,Screen.height),"提示: \n" + Tips[_tipIndex]);
		}else{
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.57f,Screen.width * 0.7f,Screen.height),"Tip: \n" + Tips[_tipIndex]);
		}
	}
	
//			Store
	public Texture[] skillTexture;		//技能图标
	public Texture2D[] pageSkills;		//第1对页图片数组
	public Texture2D[] pageAttributes;	//第2对页图片数组
	public Texture2D[] pageProps;		//第3对页图片数组
	public GUIStyle pageSkill;			//飞机技能sytle
	public GUIStyle pageAttribute;		//飞机属性sytle
	public GUIStyle pageProp;			//道具sytle
	public GUIStyle pageLeftArrow;		//飞机页面左翻页
	public GUIStyle pageRightArrow;		//飞机页面右翻页
	public Texture topBar;				//顶部品
	public Texture bottomBar;			//底部条
	/// <summary>
	/// Which store tab is open: skills, attributes or props. The tab buttons, and the paths that
	/// open the store, each set exactly one of the three to true.
	/// </summary>
	private bool[] _pageTouch = new bool[3];
	public Texture pageSkill1;			//技能信息
	public Texture pageSkill2;			//技能
	public Texture pageAttribute1;		//属性
	public Texture pageProp1;			//道具
	public Texture skillBar;			//技能条
	public Texture skillBarLock;		//技能锁
	/// <summary>
	/// Filled only while the skills tab is drawn; the other tabs draw lock textures at these same
	/// rects. The store opens on the skills tab, so the rects are set before another tab can be
	/// chosen.
	/// </summary>
	private Rect[] _skillBarPosition = new Rect[4];	//技能图标Rect
	/// <summary>
	/// DisplayGameRun recomputes these every game-screen frame, and the tutorial's last step reuses
	/// them.
	/// </summary>
	private Rect[] _gameRunSkillBarPos = new Rect[4];
	/// <summary>
	/// Indexed by promptPlaneLuckIndex - 1 in the unlock prompt, so entries 0 to 2 belong to planes
	/// 1 to 3.
	/// </summary>
	public Texture[] luckPlaneT = new Texture[3];	//飞机商品
	public GUIStyle buy;	//购买
	public GUIStyle[] skills;		//技能图片数组
	public Texture _skinTip;
	public Texture _skinTip1;
	public GUIStyle getMoneyStyle;
	public Texture[] GetGoldFlash;
	
	
	/// <summary>
	/// Indices 1 to 4 are used by the game-screen skills: 1 for electronic interference, 2 for
	/// fission, 3 for self-healing and 4 for shield. Update counts each active timer down and
	/// clears its flag.
	/// </summary>
	private bool[] _beginCoolDown = new bool[5];	//激活技能冷却条
	private float[] _coolDownTimer = new float[5];	//冷却计时器
	
	/// <summary>
	/// Toggled by the one-second cycle in Update; it picks which ShopFlash texture the HUD and the
	/// tutorial draw.
	/// </summary>
	private bool _isShopFlash = true;
	
	/// <summary>
	/// Store screen with three tabs, reached from the game screen or after loading any level other
	/// than 1, with the game paused. Back resumes the game on the skills tab.
	/// </summary>
	private void DisplayGameStore()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height * 0.081f),topBar);
		GUI.Label(new Rect(Screen.width * 0.45f,Screen.height * 0.022f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
		GUI.DrawTexture(new Rect(0,Screen.height * 0.787f,Screen.width,Screen.height * 0.213f),bottomBar);
		// Each tab button sets one _pageTouch flag and swaps the three tab textures. Index 1 of
		// each texture pair marks the open tab, and index 0 marks a closed one.
		if(GUI.Button(new Rect(Screen.width * 0.085f,Screen.height * 0.085f,Screen.width * 0.27f,Screen.height * 0.09f),string.Empty,pageSkill))
		{
			_pageTouch[0] = true;
			_pageTouch[1] = false;
			_pageTouch[2] = false;
			pageSkill.normal.background = pageSkills[1];
			pageAttribute.normal.background = pageAttributes[0];
			pageProp.normal.background = pageProps[0];
		}
		if(GUI.Button(new Rect(Screen.width * 0.355f,Screen.height * 0.085f,Screen.width * 0.27f,Screen.height * 0.09f),string.Empty,pageAttribute))
		{
			_pageTouch[0] = false;
			_pageTouch[1] = true;
			_pageTouch[2] = false;
			pageSkill.normal.background = pageSkills[0];
			pageAttribute.normal.background = pageAttributes[1];
			pageProp.normal.background = pageProps[0];
		}
		if(GUI.Button(new Rect(Screen.width * 0.625f,Screen.height * 0.085f,Screen.width * 0.27f,Screen.height * 0.09f),string.Empty,pageProp))
		{
			_pageTouch[0] = false;
			_pageTouch[1] = false;
			_pageTouch[2] = true;
			pageSkill.normal.background = pageSkills[0];
			pageAttribute.normal.background = pageAttributes[0];
			pageProp.normal.background = pageProps[1];
		}
		
		//回退
		if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
		{
			UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
			_pageTouch[0] = true;
			_pageTouch[1] = false;
			_pageTouch[2] = false;
			pageSkill.normal.background = pageSkills[1];
			pageAttribute.normal.background = pageAttributes[0];
			pageProp.normal.background = pageProps[0];
		}
				
		if(_pageTouch[0])
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.812f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
			_skillBarPosition[0] = new Rect(Screen.width * 0.069f,Screen.height * 0.824f,Screen.width * 0.133f,Screen.height * 0.08f);
			_skillBarPosition[1] = new Rect(Screen.width * 0.311f,Screen.height * 0.824f,Screen.width * 0.133f,Screen.height * 0.08f);
			_skillBarPosition[2] = new Rect(Screen.width * 0.554f,Screen.height * 0.824f,Screen.width * 0.133f,Screen.height * 0.08f);
			_skillBarPosition[3] = new Rect(Screen.width * 0.796f,Screen.height * 0.824f,Screen.width * 0.133f,Screen.height * 0.08f);
			
			// The bottom bar shows only owned skills, in the same slots the game screen uses:
			// shield, interference, fission and self-healing, drawn with skills styles 4, 0, 2 and
			// 3.
			if(PlaneMaster.SkillShield > 0){
				GUI.Button(_skillBarPosition[0],string.Empty,skills[4]);
			}
			if(PlaneMaster.SkillElectronicInterference > 0){
				GUI.Button(_skillBarPosition[1],string.Empty,skills[0]);
			}
			if(PlaneMaster.SkillFission > 0){
				GUI.Button(_skillBarPosition[2],string.Empty,skills[2]);
			}
			if(PlaneMaster.SkillSelfHealing > 0){
				GUI.Button(_skillBarPosition[3],string.Empty,skills[3]);
			}
			
			GUI.DrawTexture(new Rect(Screen.width * 0.095f,Screen.height * 0.17f,Screen.width * 0.81f,Screen.height * 0.615f),pageSkill1);
			GUI.Button(new Rect(Screen.width * 0.12f,Screen.height * 0.191f,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,skills[4]);
			GUI.Button(new Rect(Screen.width * 0.12f,Screen.height * 0.190f + Screen.height * 0.155f * 1,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,skills[0]);
			GUI.Button(new Rect(Screen.width * 0.12f,Screen.height * 0.190f + Screen.height * 0.155f * 2,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,skills[2]);
			GUI.Button(new Rect(Screen.width * 0.12f,Screen.height * 0.190f + Screen.height * 0.155f * 3,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,skills[3]);
			
			// Shows the current level of each skill next to a fixed maximum label of 5.
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.SkillShield.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);
			
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.SkillElectronicInterference.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);
			
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f + Screen.height * 0.155f * 2,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.SkillFission.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f + Screen.height * 0.155f * 2,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);
			
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f + Screen.height * 0.155f * 3,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.SkillSelfHealing.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f + Screen.height * 0.155f * 3,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);	
			
			
			// The shown price is the base price plus 200 per owned level. At level 5, the base
			// minus 800 is shown instead. Example: base price B at level 2 shows B + 400.
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.BuySkillShieldMoney + (PlaneMaster.SkillShield == 5 ? -800 : PlaneMaster.SkillShield * 200)).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.BuySkillElectronicInterferenceMoney + (PlaneMaster.SkillElectronicInterference == 5 ? -800 : PlaneMaster.SkillElectronicInterference* 200)).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.BuySkillFissionMoney + (PlaneMaster.SkillFission == 5 ? -800 : PlaneMaster.SkillFission * 200)).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f*3,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.BuySkillSelfHealingMoney + (PlaneMaster.SkillSelfHealing == 5 ? -800 : PlaneMaster.SkillSelfHealing* 200)).ToString(),_goldCoinFont);
			
			// PlaneMaster decides whether each skill can be bought, and GUI.enabled is reset to
			// true after each buy button.
			GUI.enabled = PlaneMaster.IsBuySkillShield();
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.UpSkillShield();
			}
			GUI.enabled = true;
			GUI.enabled = PlaneMaster.IsBuySkillElectronicInterference();
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.UpSkillElectronicInterference();
			}
			GUI.enabled = true;
			GUI.enabled = PlaneMaster.IsBuySkillFission();
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.UpSkillFission();
			}
			GUI.enabled = true;
			GUI.enabled = PlaneMaster.IsBuySkillSelfHealing();
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f*3,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.UpSkillSelfHealing();
			}
			GUI.enabled = true;
		}
		else if(_pageTouch[1])
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.095f,Screen.height * 0.17f,Screen.width * 0.81f,Screen.height * 0.618f),pageAttribute1);
			// On this tab, attribute bars use 0.084 of the screen width per level for the plane in
			// PlaneMaster.Index.
			GUI.DrawTexture(new Rect(Screen.width * 0.26f,Screen.height * 0.27f,Screen.width * 0.084f * PlaneMaster._attribute[PlaneMaster.Index].POW,Screen.height * 0.025f),selectPlaneAttribute_Power);
			GUI.DrawTexture(new Rect(Screen.width * 0.26f,Screen.height * 0.426f,Screen.width * 0.084f * PlaneMaster._attribute[PlaneMaster.Index].DEX,Screen.height * 0.025f),selectPlaneAttribute_Dexterity);
			GUI.DrawTexture(new Rect(Screen.width * 0.26f,Screen.height * 0.58f,Screen.width * 0.084f * PlaneMaster._attribute[PlaneMaster.Index].DEF,Screen.height * 0.025f),selectPlaneAttribute_Defense);
			
			GUI.Label(new Rect(Screen.width * 0.7f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster._attribute[PlaneMaster.Index].POW.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.78f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.7f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster._attribute[PlaneMaster.Index].DEX.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.78f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.7f,Screen.height * 0.265f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster._attribute[PlaneMaster.Index].DEF.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.78f,Screen.height * 0.265f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.attributeMaxLevel.ToString(),_scoreFont);
			
			// The shown price is attributePrice times the next level, or times the current level
			// once the attribute is at attributeMaxLevel. Example: a price of 100 at POW 2 shows
			// 300, and at a maximum of 5 it shows 500.
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.attributePrice[0] * (PlaneMaster._attribute[PlaneMaster.Index].POW == PlaneMaster.attributeMaxLevel ? PlaneMaster._attribute[PlaneMaster.Index].POW: PlaneMaster._attribute[PlaneMaster.Index].POW + 1)).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.attributePrice[1] * (PlaneMaster._attribute[PlaneMaster.Index].DEX == PlaneMaster.attributeMaxLevel ? PlaneMaster._attribute[PlaneMaster.Index].DEX : PlaneMaster._attribute[PlaneMaster.Index].DEX + 1)).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.attributePrice[2] * (PlaneMaster._attribute[PlaneMaster.Index].DEF == PlaneMaster.attributeMaxLevel ? PlaneMaster._attribute[PlaneMaster.Index].DEF : PlaneMaster._attribute[PlaneMaster.Index].DEF + 1)).ToString(),_goldCoinFont);
			
			// A buy is allowed when money is at least attributePrice times the next level and the
			// attribute is not full. After the level is added, the plane's stats are recalculated.
			if(PlaneMaster.money >= PlaneMaster.attributePrice[0] * (PlaneMaster._attribute[PlaneMaster.Index].POW + 1) && !PlaneMaster.AttributePOWIsFull())
			{
				GUI.enabled = true;
			}else{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.AddAttributePOW();
				PlaneMaster.CalculateAttribute();
			}
			GUI.enabled = true;
			if(PlaneMaster.money >= PlaneMaster.attributePrice[1] * (PlaneMaster._attribute[PlaneMaster.Index].DEX + 1) && !PlaneMaster.AttributeDEXIsFull())
			{
				GUI.enabled = true;
			}else{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.AddAttributeDEX();
				PlaneMaster.CalculateAttribute();
			}
			GUI.enabled = true;
			if(PlaneMaster.money >= PlaneMaster.attributePrice[2] * (PlaneMaster._attribute[PlaneMaster.Index].DEF + 1) && !PlaneMaster.AttributeDEFIsFull())
			{
				GUI.enabled = true;
			}else{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f*2,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.AddAttributeDEF();
				PlaneMaster.CalculateAttribute();
			}
			GUI.enabled = true;
			GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.812f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
			// On the attribute and prop tabs, the skill slots are covered by lock textures.
			GUI.DrawTexture(_skillBarPosition[0],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[1],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[2],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[3],skillBarLock);
		}
		else if(_pageTouch[2])
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.095f,Screen.height * 0.17f,Screen.width * 0.81f,Screen.height * 0.307f),pageProp1);
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.PowerLevel.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);
			
			GUI.Label(new Rect(Screen.width * 0.15f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),PlaneMaster.Life.ToString(),_scoreFont);
			GUI.Label(new Rect(Screen.width * 0.2f,Screen.height * 0.265f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),"5",_scoreFont);
			
			// Fire power costs propPrice[0] plus 200 per current power level, and an extra life
			// costs a flat propPrice[1]. Example: at power level 2 the power price is propPrice[0]
			// + 400.
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.propPrice[0] + PlaneMaster.PowerLevel * 200).ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.189f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),(PlaneMaster.propPrice[1]).ToString(),_goldCoinFont);
			
			if(!PlaneMaster.PowerLevelIsFull() && PlaneMaster.money >= PlaneMaster.propPrice[0] + (PlaneMaster.PowerLevel * 200))
			{
				GUI.enabled = true;
			}else{
				GUI.enabled = false;
			}
			
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.PowerUp();
			}
			GUI.enabled = true;
			if(!PlaneMaster.LifeIsFull() && PlaneMaster.money >= PlaneMaster.propPrice[1])
			{
				GUI.enabled = true;
			}else{
				GUI.enabled = false;
			}
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				PlaneMaster.LifeUp();
			}
			GUI.enabled = true;
			GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.812f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
			GUI.DrawTexture(_skillBarPosition[0],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[1],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[2],skillBarLock);
			GUI.DrawTexture(_skillBarPosition[3],skillBarLock);
		}
	}
	
	//GameRun
	public Texture gameRunTop;		//游戏界面顶部
	
	public Texture lifeBar;			//血条
	public Texture gameRunSkillBar;		//GameRun界面技能条
	
	public GUIStyle pause;		//暂停
	public GUIStyle store;		//店铺
	public GameObject[] skillSoundEffect;	//技能音效
	
	public Texture[] ShopFlash;//商店界面闪烁的图片
	
	
	//技能获得提示
	public static bool showMaxPower = false;
	/// <summary>
	/// Each banner timer counts up in Update while its flag is true. The same timer serves as the
	/// animation clock for that banner in DisplayGameRun.
	/// </summary>
	private float showMaxpowerTime = 0f;
	public Texture maxPower;
	
	public Texture daodan;
	public static bool showDaodan = false;
	private float showDaodanTime = 0f;
	
	public Texture fensheng;
	public static bool showFensheng = false;
	private float showFenshengTime = 0f;
	
	public Texture wudi;
	public static bool showWudi = false;
	private float showWudiTime = 0f;
	
	public Texture[] newSkill;
	/// <summary>
	/// In-game HUD: health bar, lives, money and score, pause and store buttons, the new-skill
	/// badge, four skill buttons with cooldown numbers, and animated skill banners. The HUD
	/// elements are placed 85 pixels below the top.
	/// </summary>
	private void DisplayGameRun()
	{
		GUI.DrawTexture(new Rect(0,85,Screen.width,Screen.height * 0.095f),gameRunTop);
		// The bar's width is 0.34 of the screen width times PlaneMaster.HealthRatio().
		GUI.DrawTexture(new Rect(Screen.width * 0.246f,Screen.height * 0.017f + 85,Screen.width * 0.34f * PlaneMaster.HealthRatio(),Screen.height * 0.021f),lifeBar);
		GUI.Label(new Rect(Screen.width * 0.64f,Screen.height * 0.011f + 85,Screen.width * 0.2f,Screen.height * 0.1f),PlaneMaster.Life.ToString(),_lifeFont);
		
		GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.042f + 85,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.money.ToString(),_goldCoinFont);
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.042f + 85,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.totalScores.ToString(),_scoreFont);
		
		// Pausing switches the screen and the game state together and requests a full-screen ad.
		if(GUI.Button(new Rect(Screen.width * 0.015f,Screen.height * 0.005f + 85,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,pause))
		{
			UIStated = UIState.GamePause;
			Master.gameState = GameState.Pause;
			AdunionIns.Instance.ShowFullScreenAdCs();
		}
		
		//商店图片闪烁303*213
		if(_isShopFlash)
		{
			GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 85,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[0]);
		}else{
			GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 85,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[1]);
		}
		
		// The store button stays disabled while firstGetGoldCoin is true. Opening the store pauses
		// the game and selects the skills tab.
		GUI.enabled = !firstGetGoldCoin;
		if (GUI.Button(new Rect(Screen.width * 0.71f,Screen.height * 0.005f + 85,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,store))
		{			
			UIStated = UIState.GameStore;
			Master.gameState = GameState.Pause;
			_pageTouch[0] = true;
			_pageTouch[1] = false;
			_pageTouch[2] = false;
			pageSkill.normal.background = pageSkills[1];
			pageAttribute.normal.background = pageAttributes[0];
			pageProp.normal.background = pageProps[0];
			AdunionIns.Instance.ShowFullScreenAdCs();
		}
		GUI.enabled = true;

		// isBuyCount values 1 to 9 pick newSkill[value - 1]; any other value draws no badge.
		switch(PlaneMaster.isBuyCount()){
			case 1:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[0]);
				break;
			case 2:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[1]);
				break;
			case 3:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[2]);
				break;	
			case 4:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[3]);
				break;
			case 5:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[4]);
				break;
			case 6:
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[5]);
				break;
			case 7:				
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[6]);
				break;
			case 8:				
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[7]);
				break;
			case 9:				
				GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 85,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[8]);
				break;
		}
		
		GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.903f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
		// Slot rects are recomputed from the screen size on every call.
		_gameRunSkillBarPos[0] = new Rect(Screen.width * 0.069f,Screen.height * 0.915f,Screen.width * 0.133f,Screen.height * 0.08f);
		_gameRunSkillBarPos[1] = new Rect(Screen.width * 0.311f,Screen.height * 0.915f,Screen.width * 0.133f,Screen.height * 0.08f);
		_gameRunSkillBarPos[2] = new Rect(Screen.width * 0.554f,Screen.height * 0.915f,Screen.width * 0.133f,Screen.height * 0.08f);
		_gameRunSkillBarPos[3] = new Rect(Screen.width * 0.796f,Screen.height * 0.915f,Screen.width * 0.133f,Screen.height * 0.08f);
		
		// A skill button appears only when the skill is owned, and it is disabled while its
		// cooldown runs. A click while the plane is dead is ignored. Otherwise the skill fires,
		// its sound object spawns at this object's position, and the cooldown starts from that
		// skill's CD value.
		if(PlaneMaster.SkillElectronicInterference > 0){
			GUI.enabled = !_beginCoolDown[1];
			if(GUI.Button(_gameRunSkillBarPos[1],string.Empty,skills[0]) && PlaneMaster.planeState != PlaneState.PlaneDead){
				PlaneMaster.ElectronicInterference();
				Instantiate(skillSoundEffect[1],_thisTransform.position,Quaternion.identity);
				_coolDownTimer[1] = PlaneMaster.getSkillElectronicInterferenceCD();
				_beginCoolDown[1] = true;
			}
			GUI.enabled = true;
		}
		if(PlaneMaster.SkillFission > 0){
			GUI.enabled = !_beginCoolDown[2];
			if(GUI.Button(_gameRunSkillBarPos[2],string.Empty,skills[2]) && PlaneMaster.planeState != PlaneState.PlaneDead){
				PlaneMaster.Fission();
				Instantiate(skillSoundEffect[2],_thisTransform.position,Quaternion.identity);
				_coolDownTimer[2] = PlaneMaster.getSkillFissionCD();
				_beginCoolDown[2] = true;
			}
			GUI.enabled = true;
		}
		if(PlaneMaster.SkillSelfHealing > 0){
			GUI.enabled = !_beginCoolDown[3];
			if(GUI.Button(_gameRunSkillBarPos[3],string.Empty,skills[3]) && PlaneMaster.planeState != PlaneState.PlaneDead){
				PlaneMaster.SelfHealing();
				Instantiate(skillSoundEffect[3],_thisTransform.position,Quaternion.identity);
				_coolDownTimer[3] = PlaneMaster.getSkillSelfHealingCD();
				_beginCoolDown[3] = true;
			}
			GUI.enabled = true;
		}
		if(PlaneMaster.SkillShield > 0){
			GUI.enabled = !_beginCoolDown[4];
			if(GUI.Button(_gameRunSkillBarPos[0],string.Empty,skills[4]) && PlaneMaster.planeState != PlaneState.PlaneDead) {
				PlaneMaster.Shield();
				Instantiate(skillSoundEffect[4],_thisTransform.position,Quaternion.identity);
				_coolDownTimer[4] = PlaneMaster.getSkillShieldCD();
				_beginCoolDown[4] = true;
			}
			GUI.enabled = true;
		}
		// Remaining cooldown is shown truncated to whole seconds, so 2.7 shows 2 and the last
		// fraction shows 0. The text starts a quarter of the slot's size in from the slot's
		// corner.
		if(_beginCoolDown[1])
		{
			GUI.Label(new Rect(_gameRunSkillBarPos[1].x + _gameRunSkillBarPos[1].width * 0.25f
				,_gameRunSkillBarPos[1].y + _gameRunSkillBarPos[1].height * 0.25f
				,_gameRunSkillBarPos[1].width
				,_gameRunSkillBarPos[1].height)
			,((int)_coolDownTimer[1]).ToString(),_goldCoinFont);
		}
		
		if(_beginCoolDown[2])
		{
			GUI.Label(new Rect(_gameRunSkillBarPos[2].x + _gameRunSkillBarPos[2].width * 0.25f
				,_gameRunSkillBarPos[2].y + _gameRunSkillBarPos[2].height * 0.25f
				,_gameRunSkillBarPos[2].width
				,_gameRunSkillBarPos[2].height)
			,((int)_coolDownTimer[2]).ToString(),_goldCoinFont);
		}
		
		if(_beginCoolDown[3])
		{
			GUI.Label(new Rect(_gameRunSkillBarPos[3].x + _gameRunSkillBarPos[3].width * 0.25f
				,_gameRunSkillBarPos[3].y + _gameRunSkillBarPos[3].height * 0.25f
				,_gameRunSkillBarPos[3].width
				,_gameRunSkillBarPos[3].height)
			,((int)_coolDownTimer[3]).ToString(),_goldCoinFont);
		}
		
		if(_beginCoolDown[4])
		{
			GUI.Label(new Rect(_gameRunSkillBarPos[0].x + _gameRunSkillBarPos[0].width * 0.25f
				,_gameRunSkillBarPos[0].y + _gameRunSkillBarPos[0].height * 0.25f
				,_gameRunSkillBarPos[0].width
				,_gameRunSkillBarPos[0].height)
			,((int)_coolDownTimer[4]).ToString(),_goldCoinFont);
		}
		
		if(showMaxPower)
		{
			// The banner's rect is centred on a box 0.7 of the screen wide and 0.06 high, shrunk
			// by the absolute value of cos(5t) times a factor that falls to 0 by t = 0.7 s. At t =
			// 0 the width is 0 and x is 0.5. From 0.7 s on, the banner stays full size at x 0.15
			// and y 0.27. The other three banners use the same formula.
			GUI.DrawTexture(new Rect(Screen.width * (0.15f + Mathf.Abs(Mathf.Cos(showMaxpowerTime * 5)) * Mathf.Clamp(0.7f - showMaxpowerTime /1f,0,0.7f) * 0.5f),Screen.height * (0.27f + Mathf.Abs(Mathf.Cos(showMaxpowerTime * 5)) * Mathf.Clamp(0.06f - (showMaxpowerTime /1f) * 0.06f / 0.7f,0,0.06f) * 0.5f),Screen.width * (0.7f - Mathf.Abs(Mathf.Cos(showMaxpowerTime * 5)) * Mathf.Clamp(0.7f - showMaxpowerTime / 1f,0,0.7f)),Screen.height * (0.06f - Mathf.Abs(Mathf.Cos(showMaxpowerTime * 5)) * Mathf.Clamp(0.06f - (showMaxpowerTime /1f) * 0.06f / 0.7f,0,0.06f))),maxPower);
		}
		if(showDaodan)
		{
			GUI.DrawTexture(new Rect(Screen.width * (0.15f + Mathf.Abs(Mathf.Cos(showDaodanTime * 5)) * Mathf.Clamp(0.7f - showDaodanTime /1f,0,0.7f) * 0.5f),Screen.height * (0.27f + Mathf.Abs(Mathf.Cos(showDaodanTime * 5)) * Mathf.Clamp(0.06f - (showDaodanTime /1f) * 0.06f / 0.7f,0,0.06f) * 0.5f),Screen.width * (0.7f - Mathf.Abs(Mathf.Cos(showDaodanTime * 5)) * Mathf.Clamp(0.7f - showDaodanTime / 1f,0,0.7f)),Screen.height * (0.06f - Mathf.Abs(Mathf.Cos(showDaodanTime * 5)) * Mathf.Clamp(0.06f - (showDaodanTime /1f) * 0.06f / 0.7f,0,0.06f))),daodan);
		}
		if(showFensheng)
		{
			GUI.DrawTexture(new Rect(Screen.width * (0.15f + Mathf.Abs(Mathf.Cos(showFenshengTime * 5)) * Mathf.Clamp(0.7f - showFenshengTime /1f,0,0.7f) * 0.5f),Screen.height * (0.27f + Mathf.Abs(Mathf.Cos(showFenshengTime * 5)) * Mathf.Clamp(0.06f - (showFenshengTime /1f) * 0.06f / 0.7f,0,0.06f) * 0.5f),Screen.width * (0.7f - Mathf.Abs(Mathf.Cos(showFenshengTime * 5)) * Mathf.Clamp(0.7f - showFenshengTime / 1f,0,0.7f)),Screen.height * (0.06f - Mathf.Abs(Mathf.Cos(showFenshengTime * 5)) * Mathf.Clamp(0.06f - (showFenshengTime /1f) * 0.06f / 0.7f,0,0.06f))),fensheng);
		}
		if(showWudi)
		{
			GUI.DrawTexture(new Rect(Screen.width * (0.15f + Mathf.Abs(Mathf.Cos(showWudiTime * 5)) * Mathf.Clamp(0.7f - showWudiTime /1f,0,0.7f) * 0.5f),Screen.height * (0.27f + Mathf.Abs(Mathf.Cos(showWudiTime * 5)) * Mathf.Clamp(0.06f - (showWudiTime /1f) * 0.06f / 0.7f,0,0.06f) * 0.5f),Screen.width * (0.7f - Mathf.Abs(Mathf.Cos(showWudiTime * 5)) * Mathf.Clamp(0.7f - showWudiTime / 1f,0,0.7f)),Screen.height * (0.06f - Mathf.Abs(Mathf.Cos(showWudiTime * 5)) * Mathf.Clamp(0.06f - (showWudiTime /1f) * 0.06f / 0.7f,0,0.06f))),wudi);
		}
	}
	
	//GamePause
	public Texture gamePauseBackground;		//暂停背景
	/// <summary>
	/// Pause screen. Continue resumes the game. Returning to the menu stores the score through
	/// Save.setIntegral, copies currentScores back into totalScores, resets player and menu data
	/// and loads the LevelNull scene.
	/// </summary>
	private void DisplayGamePause()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),gamePauseBackground);
		
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.4f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,continueGame))
		{
			UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
		}
		
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.55f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,returnMain))
		{
			UIStated = UIState.MainMenu;
			Master.gameState = GameState.Ready;
			Save.setIntegral();
			PlaneMaster.totalScores = PlaneMaster.currentScores;
			PlaneMaster.NewPlayerData();
			ResetGUIData();
			Application.LoadLevel("LevelNull");
		}
	}
	
	//GameOver
	public Texture gameOverBackground;
	public GUIStyle again;		//再次
	public GUIStyle returnMain;		//返回
	
	/// <summary>
	/// Game over screen. Again resets player and menu data and then loads the saved player data, so
	/// the save is applied after the reset, before going to loading. Returning to the menu resets
	/// the data without reloading the save and loads LevelNull.
	/// </summary>
	private void DisplayGameOver()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),gameOverBackground);
		
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.65f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,again))
		{
			PlaneMaster.NewPlayerData();
			ResetGUIData();
			Save.getPlayerData();
			UIStated = UIState.Loading;
			AdunionIns.Instance.ShowFullScreenAdCs();
		}
		
		if (GUI.Button(new Rect(Screen.width * ((1 - _normalButtonWRatio) * 0.5f),Screen.height * 0.8f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,returnMain))
		{
			UIStated = UIState.MainMenu;
			Master.gameState = GameState.Ready;
			PlaneMaster.NewPlayerData();
			ResetGUIData();
			Application.LoadLevel("LevelNull");
			AdunionIns.Instance.ShowFullScreenAdCs();
		}
	}
	
	//GameWin 
	public Texture scoreStatisticsBackground;	//关卡统计界面背景图片
	public Texture star;	//右星
	public Texture star_gray;	//灰星
	/// <summary>
	/// Level result screen, opened by LevelOver. It shows enemy counts, up to five stars, money and
	/// score, and a Next button that advances to the next level and unlocks what follows.
	/// </summary>
	private void DisplayScoreStatistics()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(Screen.width * 0.08f,Screen.height * 0.2f,Screen.width * 0.84f,Screen.height * 0.607f),scoreStatisticsBackground);
		
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.34f,Screen.width * 0.3f ,Screen.height * 0.3f),levelEnemyNum.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.34f + Screen.height * 0.069f,Screen.width * 0.3f ,Screen.height * 0.3f),destroyEnemyNum.ToString(),_scoreFont);
		
		// Five grey stars are drawn first, and the matching band below draws gold stars over the
		// leftmost ones.
		GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star_gray);
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star_gray);
		GUI.Label(new Rect(Screen.width * 0.545f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star_gray);
		GUI.Label(new Rect(Screen.width * 0.645f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star_gray);
		GUI.Label(new Rect(Screen.width * 0.745f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star_gray);
		
		// The percentage is truncated to a whole number. Example: 7 of 9 enemies is 77.7, stored
		// as 77, which falls in the 60 to 80 band and shows three gold stars. Below 20, no gold
		// star is drawn.
		completeness = (int)((float)destroyEnemyNum / levelEnemyNum * 100);
		if(completeness >= 20f && completeness < 40f)
		{
			GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
		}if(completeness >= 40f && completeness < 60f)
		{
			GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);			
		}if(completeness >= 60f && completeness < 80f)
		{
			GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.545f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
		}if(completeness >= 80f && completeness < 100f)
		{
			GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.545f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.645f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
		}if(completeness >= 100f)
		{
			GUI.Label(new Rect(Screen.width * 0.345f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.545f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.645f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
			GUI.Label(new Rect(Screen.width * 0.745f,Screen.height * 0.465f,Screen.width * 0.1f,Screen.height * 0.06f),star);
		}
		
		
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.34f + Screen.height * 0.069f * 3,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.money.ToString(),_scoreFont);
		GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.34f + Screen.height * 0.069f * 4,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.totalScores.ToString(),_scoreFont);
		
		//下一关
		if (GUI.Button(new Rect(Screen.width * 0.55f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,next))
		{
			// The counters are cleared before the next level so that its enemies are counted from
			// zero.
			levelEnemyNum = 0;
			destroyEnemyNum = 0;
			
			if(_levelIndex == n)	//当完全过了关卡开启的下一关数目后（既当以前过的关卡数为3的倍数时）
			{
				// The index jumps three ahead and unlocks the three slots ending at the new level.
				// Example: 3 becomes 6, and slots 3, 4 and 5 unlock. A new preview is then created
				// and plane selection opens.
				_levelIndex += 3;
				_levelLock[_levelIndex - 1] = true;
				_levelLock[_levelIndex - 2] = true;
				_levelLock[_levelIndex - 3] = true;
				_selectPlaneCameraRenderTexture = Instantiate(selectPlaneCameraRenderTexture,Vector3.zero,Quaternion.identity)as Transform;
				_selectPlaneCameraRenderTexture.Rotate(Vector3.right,25);
				UIStated = UIState.SelectPlane1;
				
			}else{
				// Otherwise the next level follows. Past (levelNum - levelNumMin + 1) * 3 the game
				// is finished: the isSave key is cleared, which disables the continueGame button,
				// and the menu data is reset.
				_levelIndex ++;
				if(_levelIndex > (levelNum - levelNumMin + 1) * 3)
				{
					UIStated = UIState.MainMenu;
					PlayerPrefs.SetInt("isSave",0);
					Master.gameState = GameState.Ready;
					ResetGUIData();
					
				}else{
					// Reaching levels 7, 10 and 13 unlocks planes 1, 2 and 3 respectively. Each
					// unlock happens once and queues the unlock prompt for that plane.
					if(_levelIndex == 7 && PlaneMaster.UNPlaneLuck[1] == 0)
					{
						PlaneMaster.UNPlaneLuck[1] = 1;
						PlaneMaster.promptPlaneLuck = 1;
						PlaneMaster.promptPlaneLuckIndex = 1;
						Save.setPlaneLuck();
					}
					if(_levelIndex == 10 && PlaneMaster.UNPlaneLuck[2] == 0)
					{
						PlaneMaster.UNPlaneLuck[2] = 1;
						PlaneMaster.promptPlaneLuck = 1;
						PlaneMaster.promptPlaneLuckIndex = 2;
						Save.setPlaneLuck();
					}
					if(_levelIndex == 13 && PlaneMaster.UNPlaneLuck[3] == 0)
					{
						PlaneMaster.UNPlaneLuck[3] = 1;
						PlaneMaster.promptPlaneLuck = 1;
						PlaneMaster.promptPlaneLuckIndex = 3;
						Save.setPlaneLuck();
					}
					// Unlocks the slot for the level just reached.
					_levelLock[_levelIndex - 1] = true;				
					
					// Player data is saved on both paths. Level 16 checks lostLevelLuck as the
					// other entry points do. Otherwise a new preview is created and plane
					// selection opens, with the unlock prompt shown if one is queued.
					if(_levelIndex == 16 && PlaneMaster.lostLevelLuck == 0)
					{
						Save.savePlayerData();
						UIStated = UIState.levelLuck;
					}
					else
					{
						Save.savePlayerData();
						_selectPlaneCameraRenderTexture = Instantiate(selectPlaneCameraRenderTexture,Vector3.zero,Quaternion.identity)as Transform;
						_selectPlaneCameraRenderTexture.Rotate(Vector3.right,25);
						UIStated = UIState.SelectPlane1;
						if(PlaneMaster.promptPlaneLuck == 1)
						{
							showPlane = true;
						}
					}
									
				}
			}
			// This writes the index of the first still-locked slot to PlayerPrefs, or the slot count
			// once every slot is unlocked.
			saveLevelLockIndex();
		}
	}
	
	/// <summary>
	/// Static counters used by the result screen; they can be called without an instance.
	/// </summary>
	public static void AddEnemyCount()
	{
		levelEnemyNum ++;
	}
	
	public static void AddDestroyCount()
	{
		destroyEnemyNum ++;
	}
	
	//HighScore
	public Texture highScoreBackground;	//高分榜背景图片
	/// <summary>
	/// Shows the first nine entries of Save.integral, which the main menu's high-score button fills
	/// through Save.getIntegral. The array needs at least nine entries.
	/// </summary>
	private void DisplayHighScore()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(0,Screen.height * 0.05f,Screen.width,Screen.height * 0.857f),highScoreBackground);
		
		if (GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
		{
			UIStated = UIState.MainMenu;
		}
		
		for (int i=0;i < 9;i++)
		{
			GUI.Label(new Rect(Screen.width * 0.6f,Screen.height * 0.249f + i * Screen.height * 0.069f,Screen.width * 0.2f ,Screen.height * 0.1f),Save.integral[i].ToString(),_scoreFont);
		}
	}
	
	//Info
	public Texture infoBackground;	//信息界面背景图片
	private void DisplayInfo()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),mainMenuBackground_Gray);//大背景
		GUI.DrawTexture(new Rect(0,Screen.height * 0.05f,Screen.width,Screen.height * 0.857f),infoBackground);
		
		if (GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
		{
			UIStated = UIState.MainMenu;
		}
	}
	
	//Freshman
	public Texture[] freshmanTex;
	private int _freshmanIndex = 0;
	/// <summary>
	/// Four-step tutorial driven by _freshmanIndex. Step 0 shows a mock game HUD and waits for the
	/// store button. Step 1 shows the store and buys one self-healing level if affordable. Step 2
	/// waits for Back. Step 3 waits for the self-healing slot, then fires the skill, starts its
	/// cooldown, resets the step to 0 and starts the game.
	/// </summary>
	void DisplayFreshman(){
		// Writing 0 on every call means the next launch loads firstGetGoldCoin as false.
		PlayerPrefs.SetInt("firstGetGoldCoin", 0);
		if(_freshmanIndex == 0)
		{
			GUI.DrawTexture(new Rect(0,75,Screen.width,Screen.height * 0.095f),gameRunTop);
			GUI.DrawTexture(new Rect(Screen.width * 0.246f,Screen.height * 0.017f + 75,Screen.width * 0.34f * PlaneMaster.HealthRatio(),Screen.height * 0.021f),lifeBar);
			GUI.Label(new Rect(Screen.width * 0.64f,Screen.height * 0.011f + 75,Screen.width * 0.2f,Screen.height * 0.1f),PlaneMaster.Life.ToString(),_lifeFont);
			
			GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.042f + 75,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.money.ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.042f + 75,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.totalScores.ToString(),_scoreFont);
			GUI.Button(new Rect(Screen.width * 0.015f,Screen.height * 0.005f + 75,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,pause);
			GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.903f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
			
			if(_isShopFlash)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 75,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[0]);
			}else{
				GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 75,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[1]);
			}
			
			switch(PlaneMaster.isBuyCount()){
				case 1:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[0]);
					break;
				case 2:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[1]);
					break;
				case 3:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[2]);
					break;	
				case 4:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[3]);
					break;
				case 5:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[4]);
					break;
				case 6:
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[5]);
					break;
				case 7:				
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[6]);
					break;
				case 8:				
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[7]);
					break;
				case 9:				
					GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * 0.07f  + 75,Screen.width * 0.155f,Screen.height * 0.0365f),newSkill[8]);
					break;
			}	
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),freshmanTex[0]);
			
			if(GUI.Button(new Rect(Screen.width * 0.71f,Screen.height * 0.005f + 75,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,store))
			{
				_freshmanIndex = 1;
			}
			// Bobs up and down by 2 percent of the screen height following cos(6t) on real time,
			// so it keeps moving while the game is paused.
			GUI.DrawTexture(new Rect(Screen.width * 0.684f,Screen.height * (0.1f + Mathf.Cos(Time.realtimeSinceStartup * 6) * 0.02f) + 75,Screen.width * 0.2f,Screen.height * 0.2f),freshmanTex[4]);
		}
		else if(_freshmanIndex == 1)
		{
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),freshmanTex[1]);
			GUI.Label(new Rect(Screen.width * 0.45f,Screen.height * 0.022f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
			
			GUI.DrawTexture(new Rect(Screen.width * 0.7f,Screen.height * (0.45f + Mathf.Cos(Time.realtimeSinceStartup * 6) * 0.02f),Screen.width * 0.2f,Screen.height * 0.2f),freshmanTex[5]);
			if(GUI.Button(new Rect(Screen.width * 0.735f,Screen.height * 0.191f + Screen.height * 0.155f*3,Screen.width * 0.129f,Screen.height * 0.042f),string.Empty,buy))
			{
				// The step advances on the click even when the purchase is not affordable.
				_freshmanIndex = 2;
				if(PlaneMaster.IsBuySkillSelfHealing()){
					PlaneMaster.UpSkillSelfHealing();
				}
			}
		}
		else if(_freshmanIndex == 2){
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),freshmanTex[2]);
			GUI.Label(new Rect(Screen.width * 0.45f,Screen.height * 0.022f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
			GUI.DrawTexture(new Rect(Screen.width * 0.184f,Screen.height * (0.7f + Mathf.Cos(Time.realtimeSinceStartup * 6) * 0.02f),Screen.width * 0.2f,Screen.height * 0.2f),freshmanTex[5]);
			if(GUI.Button(new Rect(Screen.width * 0.06f,Screen.height * 0.92f,Screen.width * _normalButtonWRatio,Screen.height * _normalButtonHRatio),string.Empty,back))
			{
				_freshmanIndex = 3;
			}
		}
		else if(_freshmanIndex == 3){
			
			GUI.DrawTexture(new Rect(0,75,Screen.width,Screen.height * 0.095f),gameRunTop);
			GUI.DrawTexture(new Rect(Screen.width * 0.246f,Screen.height * 0.017f + 75,Screen.width * 0.34f * PlaneMaster.HealthRatio(),Screen.height * 0.021f),lifeBar);
			GUI.Label(new Rect(Screen.width * 0.64f,Screen.height * 0.011f + 75,Screen.width * 0.2f,Screen.height * 0.1f),PlaneMaster.Life.ToString(),_lifeFont);
			GUI.Label(new Rect(Screen.width * 0.25f,Screen.height * 0.042f + 75,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.money.ToString(),_goldCoinFont);
			GUI.Label(new Rect(Screen.width * 0.445f,Screen.height * 0.042f + 75,Screen.width * 0.3f ,Screen.height * 0.3f),PlaneMaster.totalScores.ToString(),_scoreFont);
			GUI.Button(new Rect(Screen.width * 0.015f,Screen.height * 0.005f + 75,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,pause);
			GUI.DrawTexture(new Rect(Screen.width * 0.053f,Screen.height * 0.903f,Screen.width * 0.893f,Screen.height * 0.1f),skillBar);
			
			if(_isShopFlash)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 75,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[0]);
			}else{
				GUI.DrawTexture(new Rect(Screen.width * 0.681f,Screen.height * -0.01f + 75,Screen.width * 0.19f,Screen.height * 0.106f),ShopFlash[1]);
			}
			
			GUI.Button(new Rect(Screen.width * 0.71f,Screen.height * 0.005f + 75,Screen.width * 0.133f,Screen.height * 0.08f),string.Empty,store);
			
			GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),freshmanTex[3]);
			GUI.DrawTexture(new Rect(Screen.width * 0.753f,Screen.height * (0.69f + Mathf.Cos(Time.realtimeSinceStartup * 6) * 0.02f),Screen.width * 0.2f,Screen.height * 0.2f),freshmanTex[5]);
			// Uses the slot rect last computed by DisplayGameRun.
			if(GUI.Button(_gameRunSkillBarPos[3],string.Empty,skills[3])){
				PlaneMaster.SelfHealing();
				Instantiate(skillSoundEffect[3],_thisTransform.position,Quaternion.identity);
				_coolDownTimer[3] = PlaneMaster.getSkillSelfHealingCD();
				_beginCoolDown[3] = true;
				
				_freshmanIndex = 0;
				UIStated = UIState.GameRun;
				Master.gameState = GameState.Running;
			}
		}
	}
	
	/// <summary>
	/// Polls once a second until the game is running, then waits five more seconds. After that it
	/// shows the result screen, clears every cooldown flag, marks the level over, destroys the
	/// player and loads LevelNull. The game state is not checked again during the five-second wait.
	/// </summary>
	public IEnumerator LevelOver()
	{
		if(Master.gameState != GameState.Running)
		{
			while(Master.gameState != GameState.Running)
			{
				yield return new WaitForSeconds(1);
			}
		}
		
		yield return new WaitForSeconds(5);
		UIStated = UIState.ScoreStatistics;
		for(int i=0;i< _beginCoolDown.Length;i++)
		{
			_beginCoolDown[i] = false;
		}
		Master.gameState = GameState.LevelOver;
		Destroy(PlaneMaster.Player);
		PlaneMaster.Player = null;
		PlaneMaster.planeState = PlaneState.PlaneNull;
		PlaneSkill.coolDown = 0;
		Application.LoadLevel("LevelNull");
	}
	
	public Texture levelunLuck;
	
	/// <summary>
	/// Pay-to-unlock screen for level 16. The buy button needs at least 9999 coins. It sets and
	/// stores lostLevelLuck, deducts the coins, saves, and opens plane selection with a new
	/// preview. Close returns to level selection.
	/// </summary>
	public void DisplayLeveLuck()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),levelunLuck);
		GUI.enabled = PlaneMaster.money >= 9999;
		
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.7f,Screen.width * 0.2f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
		{
			PlaneMaster.lostLevelLuck = 1;
			Save.setPlaneLuck();
			PlaneMaster.money -= 9999;
			Save.savePlayerData();
			_selectPlaneCameraRenderTexture = Instantiate(selectPlaneCameraRenderTexture,Vector3.zero,Quaternion.identity)as Transform;
			_selectPlaneCameraRenderTexture.Rotate(Vector3.right,25);
			UIStated = UIState.SelectPlane1;
			if(PlaneMaster.promptPlaneLuck == 1)
			{
				showPlane = true;
			}
		}
		
		GUI.enabled = true;
		if(GUI.Button(new Rect(Screen.width * 0.818f,Screen.height * 0.142f,Screen.width * 0.11f,Screen.height * 0.069f),string.Empty,close))
		{
			UIStated = UIState.SelectLevel;
		}
		GUI.Label(new Rect(Screen.width * 0.55f,Screen.height * 0.2f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
		GUI.Label(new Rect(Screen.width * 0.48f,Screen.height * 0.57f,Screen.width * 0.4f,Screen.height * 0.042f),"9999",_goldCoinFont);
	}
	
	public Texture lostPlaneLife;
	public void displayLostPlaneLife()
	{
		
	}
	
	public Texture lostHealth;
	/// <summary>
	/// Offer screen: 3500 coins for 3 extra lives or 6000 for 5. Each button is enabled when money
	/// covers its price, and buying or closing resumes the game.
	/// </summary>
	public void displayLostHealth()
	{
		GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),lostHealth);
		GUI.Label(new Rect(Screen.width * 0.57f,Screen.height * 0.208f,Screen.width * 0.4f,Screen.height * 0.042f),PlaneMaster.money.ToString(),_goldCoinFont);
		GUI.enabled = PlaneMaster.money >= 3500;
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.649f,Screen.width * 0.2f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
		{
			UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
			PlaneMaster.money -= 3500;
			PlaneMaster.Life += 3;
		}
		
		GUI.enabled = PlaneMaster.money >= 6000;
		if(GUI.Button(new Rect(Screen.width * 0.6f,Screen.height * 0.72f,Screen.width * 0.2f,Screen.height * 0.07f),string.Empty,planeBuyStyle))
		{
			UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
			PlaneMaster.money -= 6000;
			PlaneMaster.Life += 5;
		}
		
		GUI.enabled = true;
		if(GUI.Button(new Rect(Screen.width * 0.818f,Screen.height * 0.142f,Screen.width * 0.11f,Screen.height * 0.069f),string.Empty,close))
		{
			UIStated = UIState.GameRun;
			Master.gameState = GameState.Running;
		}
		GUI.Label(new Rect(Screen.width * 0.38f,Screen.height * 0.663f,Screen.width * 0.4f,Screen.height * 0.042f),"3500",_goldCoinFont);
		GUI.Label(new Rect(Screen.width * 0.38f,Screen.height * 0.739f,Screen.width * 0.4f,Screen.height * 0.042f),"6000",_goldCoinFont);
		
	}
	
	/// <summary>
	/// Adds coins, caps the total at 99999 and stores it. It then sets firstRun to 1, so a later
	/// new game asks before replacing the save. Example: 99500 plus 800 stores 99999.
	/// </summary>
	private void AddMoney(int num)
	{
		PlaneMaster.money += num;
		if(PlaneMaster.money >= 99999){
			PlaneMaster.money = 99999;
		}
		PlayerPrefs.SetInt("money",PlaneMaster.money);
		PlayerPrefs.SetInt("firstRun",1);
	}
}
