/*
 * Holds the player's progress as static state shared across scenes: money, score, lives, health,
 * power level, per-plane attributes and skill levels, along with the rules for buying and taking
 * damage. Start creates the six-slot _attribute array, so NewPlayerData and every attribute access
 * must come after it. CalculateAttribute turns the slot chosen by Index into Power, Miss and
 * Armoured, and ApplyDamage reads Miss and Armoured. PlaneBirth spawns the selected model under
 * the Control object, and the skill-use methods forward to the PlaneSkill on that spawned Player.
 */
using UnityEngine;

public class PlaneMaster : MonoBehaviour {
	
	public static int money;
	public static int PowerLevel;//PowerLevel
	/// <summary>
	/// The level saved before a full-power pickup, which FullPowerTimer restores.
	/// </summary>
	public static int realPowerLevel;
	public static PowerType powerType;
	
	/// <summary>
	/// One entry per plane model, selected by Index. Because Attribute is a struct, the Add methods
	/// change the array slot in place, while GetAttribute returns a copy.
	/// </summary>
	public static Attribute[] _attribute;
	
	public static int Index;//飞机 默认为普通战斗机
	
	public static int Life;//生命数量
	public static int Health;//生命值 可以升级
	
	public static int Miss;//闪避
	public static int Armoured;//护甲
	
	public static PlaneState planeState;//飞机状态
	
	public static int Power;
	
	/// <summary>
	/// Must be filled before PlaneBirth, which instantiates plane[Index].
	/// </summary>
	public static GameObject[] plane; //飞机模型数组   使用前加载

	public static GameObject Player;//飞机对象
	
	public static GameObject miss;
	
	public static int MAXHEALTH = 100;
	
	
	/// <summary>
	/// Cap for PowerLevel, used by PowerUp, PowerLevelIsFull and the full-power pickup.
	/// </summary>
	public static int fullPower = 5;
	/// <summary>
	/// Seconds a full-power pickup lasts; this is an instance field, unlike most state here.
	/// </summary>
	public float fullPowerDuration = 20;
	
	public static int attributeMaxLevel = 5;//各个属性的最大级数
	public static int[] attributePrice = new int[]{600,600,600,200};//升级属性的价格
	public static int[] propPrice = new int[]{800,1500};//物品价格

	public static int[] UNPlaneLuck = new int[] {1,1,1,1};//飞机是否解锁
	public static int[] UNPlaneBuy = new int[] {1,1,1,1};//飞机是否解锁
	
	public static int promptPlaneLuck = 0;
	public static int promptPlaneLuckIndex = 1;//是否提示
	
	
	public static int lostLevelLuck = 1;
	
	public static int totalScores = 0;//总分
	public static int currentScores = 0;//当前获得分数
	
	/// <summary>
	/// Cached on the first damage and cleared on death, because the next spawned plane is a new
	/// object.
	/// </summary>
	private static Transform _playerTransform = null;//打击目标 玩家transform
	private static MaterialFlash _playerMaterialFlash = null;
	
	public void Start () {
		_attribute = new Attribute[6];
		
		// Keeps this object across scene loads, so pending full-power timers survive level
		// changes.
		DontDestroyOnLoad(gameObject);
	}
	
	public static void NewPlayerData() {
		
		Life = 5;
		Health = MAXHEALTH;
		
		PowerLevel = 1;
		powerType = PowerType.FIRST;
		
		// Argument order is POW, DEX, DEF, DAMAGE; slot 0 starts with power 1, no evasion or
		// armour, and base damage 8.
		_attribute[0] = new Attribute(1,0,0,8);
		_attribute[1] = new Attribute(0,1,0,3);
		_attribute[2] = new Attribute(0,0,1,8);
		_attribute[3] = new Attribute(1,0,1,3);
		_attribute[4] = new Attribute(0,1,1,3);
		_attribute[5] = new Attribute(1,1,0,3);
		
		money = 800;
		
		SkillShield = 0;
		SkillSelfHealing = 0;
		SkillFission = 0;
		SkillElectronicInterference = 0;
		SkillDeathWarrant = 0;
		
		totalScores = 0;
	}
	
	public static void CalculateAttribute() {
		switch(Index) {
		case 0:
			// Callers must rerun this after any change to PowerLevel or attributes. PlaneBirth,
			// PowerUp and the full-power pickup do so.
			Power = _attribute[Index].POW * PowerLevel;
			// Miss is a percentage compared with a 0 to 99 roll in ApplyDamage.
			Miss = _attribute[Index].DEX * 6;
			Armoured = _attribute[Index].DEF * 2;
			break;
		case 1:
			// Planes other than 0 get half power, truncated: POW 1 at level 3 gives (int)1.5 = 1.
			// Plane 1 doubles evasion per DEX point, and plane 2 doubles armour per DEF point. An
			// Index outside 0 to 5 leaves all three values unchanged.
			Power = (int) (_attribute[Index].POW * PowerLevel*0.5f);
			Miss = _attribute[Index].DEX * 12;
			Armoured = _attribute[Index].DEF * 2;
			break;
		case 2:
			Power = (int) (_attribute[Index].POW * PowerLevel*0.5f);
			Miss = _attribute[Index].DEX * 6;
			Armoured = _attribute[Index].DEF * 4;
			break;
		case 3:
			Power = (int) (_attribute[Index].POW * PowerLevel*0.5f);
			Miss = _attribute[Index].DEX * 6;
			Armoured = _attribute[Index].DEF * 2;
			break;
		case 4:
			Power = (int) (_attribute[Index].POW * PowerLevel*0.5f);
			Miss = _attribute[Index].DEX * 6;
			Armoured = _attribute[Index].DEF * 2;
			break;
		case 5:
			Power = (int) (_attribute[Index].POW *PowerLevel*0.5f);
			Miss = _attribute[Index].DEX * 6;
			Armoured = _attribute[Index].DEF * 2;
			break;
		}
	}

	public static int getDamage() {
		return _attribute[Index].DAMAGE;
	}

	public static int getPrimeAttribute() {
		// Returns DEX for plane 0, POW for 1, DEF for 2 and 3, and 0 for any other index.
		switch(Index) {
		case 0:
			return _attribute[Index].DEX;
		case 1:
			return _attribute[Index].POW;
		case 2:
			return _attribute[Index].DEF;
		case 3:
			return _attribute[Index].DEF;
		case 4:
			return 0;
		case 5:
			return 0;
		case 6:
			return 0;
		default:
			return 0;
		}
	}

	//购买属性或者道具 money -
	public static void DownMoney(int _money) {
		money -= _money;
	}
	
	
	//属性是否满级
	public static bool AttributePOWIsFull() {
		// An attribute is full at attributeMaxLevel (5) or above.
		if(_attribute[Index].POW>=attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	
	public static bool AttributeDEXIsFull() {
		if(_attribute[Index].DEX>=attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	
	public static bool AttributeDEFIsFull() {
		if(_attribute[Index].DEF>=attributeMaxLevel) {
			return true;
		}
		return false;
	}
	
	//增加属性  价格随着等级提升
	public static void AddAttributePOW() {
		// The level rises before the charge, so the price is for the new level: POW 2 to 3 costs
		// 600*3 = 1800, the amount isBuyCount checks. Cap and balance checks are left to the
		// caller.
		_attribute[Index].POW++;
		money -= attributePrice[0]*_attribute[Index].POW;
	}
	
	public static void AddAttributeDEX() {
		_attribute[Index].DEX++;
		money -= attributePrice[1]*_attribute[Index].DEX;
	}
	
	public static void AddAttributeDEF() {
		_attribute[Index].DEF++;
		money -= attributePrice[2]*_attribute[Index].DEF;
	}
	
	public static Attribute GetAttribute() {
		return _attribute[Index];
	}

	public static bool PowerUp() {
		if(PowerLevel<fullPower) {
			PowerLevel++;
			// Going from level 1 to 2 charges 800 + 1*200 = 1000, which matches isBuyCount's
			// propPrice[0] + PowerLevel*200 before the increment.
			money -= propPrice[0] + (PowerLevel-1)*200;
			CalculateAttribute();
			return true;
		}
		return false;
	}
	
	public static bool PowerDown() {
		// Stops at level 1 and returns false there.
		if(PowerLevel > 1) {
			PowerLevel--;
			return true;
		}
		return false; 
	}
	
	
	public static bool PowerLevelIsFull() {
		if(PowerLevel >= fullPower) {
			return true;
		}
		return false;
	}
	
	
	/// <summary>
	/// Raises PowerLevel to fullPower for fullPowerDuration seconds, then restores the saved level.
	/// A pickup during a running full-power period keeps the level saved by the first.
	/// </summary>
	public void PowerLevelFullPower() {
		if(!IsInvoking("FullPowerTimer")) {
			realPowerLevel = PowerLevel;
		}
		PowerLevel = fullPower;
		CalculateAttribute();
		// Each pickup schedules another timer, and FullPowerTimer cancels any still pending.
		// Overlapping pickups therefore end when the earliest timer fires, fullPowerDuration after
		// the first pickup.
		Invoke("FullPowerTimer",fullPowerDuration);
	}
	
	
	private void FullPowerTimer() {
		CancelInvoke("FullPowerTimer");
		PowerLevel = realPowerLevel;
		CalculateAttribute();
	}
	
	
	
	
	
	public static bool LifeIsFull() {
		// Five lives is the cap, matching LifeUp and the starting value set in NewPlayerData.
		if(Life >= 5) {
			return true;
		}
		return false;
	}
	
	
	
	
	public static bool LifeUp() {
		if(Life<5) {
			Life++;
			money -= propPrice[1];
			return true;
		}
		return false;
	}
	
	public static bool LifeDown() {
		// Returns false only when no lives were left, and PlaneCtrl uses that to choose between
		// respawn and game over.
		if(Life>0) {			
			Life--;
			return true;
		}
		return false;
	}
	
	
	
	
	public static bool ApplyDamage(int damage) {
		
		// Damage lands only in PlaneWar; fly-in, invincible, shield and dead states ignore it.
		if(planeState != PlaneState.PlaneWar) {
			return false;
		}
		
		if(_playerTransform == null) {
			_playerTransform = GameObject.FindWithTag("Player").transform;
		}
		
		int missRan = Random.Range(0,100);
		
		// A roll above Miss is a hit: with Miss 6, rolls 7 to 99 hit, which is 93%.
		if(missRan > Miss) {
			if(_playerMaterialFlash == null) {
				_playerMaterialFlash = _playerTransform.GetComponent<MaterialFlash>();
			}
			_playerMaterialFlash.Flash();
			if(Health > 0) {
				// Armour reduces damage, but never below 20% of the raw value, truncated. 10
				// damage against armour 4 deals 6; against armour 9 the result of 1 is under the
				// floor of 2, so 2 is dealt.
				if(damage - Armoured>(int)(damage*0.2f)) {
					Health -= damage - Armoured;
				}else {
					Health -= (int)(damage*0.2f);
				}
				
				// At zero health the state becomes PlaneDead, which makes PlaneCtrl run the crash
				// sequence; the caches are cleared so the next plane is looked up afresh.
				if(Health<=0) {
					Health = 0;
					planeState = PlaneState.PlaneDead;
					_playerTransform = null;
					_playerMaterialFlash = null;
				}
			}
		}else {
			if(_playerMaterialFlash == null) {
			_playerMaterialFlash = _playerTransform.GetComponent<MaterialFlash>();
			}
			_playerMaterialFlash.MissFlash();
			// A dodge spawns the miss prefab 3 units in front of Player.
			Instantiate(miss,Player.transform.position+Player.transform.forward.normalized*3,Quaternion.identity);
		}
		return false;
	}
	
	public static float HealthRatio() {
		// The float cast avoids integer division: 50 health gives 0.5.
		return (float)Health/MAXHEALTH;
	}
	
	public static void HealthMax() {
		Health = MAXHEALTH;
	}
	
	
	public static bool UpHealth(int val) {
		if(Health<MAXHEALTH) {
			// Heals only when below max, then clamps the result: 95 + 10 gives 100.
			Health +=val;
			if(Health>MAXHEALTH) {
				Health = MAXHEALTH;
			}
			return true;
		}
		return false;
	}
	
	
	public static bool InspectState() {
		if(planeState == PlaneState.PlaneInvincible ||planeState == PlaneState.PlaneWar) {
			return true;
		}
		return false;
	}
	
	
	public static void PlaneBirth() {
		GameObject control = GameObject.Find("Control");
		// Spawns the model 30 units below and 10 behind Control in Control's rotated frame. It is
		// parented to Control so it moves with it, and IntoScreen then flies it forward.
		Player = (GameObject)Instantiate(plane[Index],control.transform.position-(control.transform.rotation*new Vector3(0,30f,10)),control.transform.rotation);
		Player.transform.parent = control.transform;
		PlaneMaster.planeState = PlaneState.PlaneIntoScreen;
		CalculateAttribute();
	}
	
	public void AddGoldCoin(int num) {
		//金币
		money += num;
		
		// Coins cap at 99999; AddScores caps scores at 9999999 the same way.
		if(money>99999) {
			money =99999;
		}
	}
	
	public static void AddScores (int num) {
		totalScores += num;
		if(totalScores>9999999) {
			totalScores = 9999999;
		}
	}
	
	
	
	/************************技能**************************
	 * 死亡召唤
	 * 强力电磁干扰
	 * 核能裂变
	 * 自动修复
	 * 能量光罩
	 * 
	 * *********************************************/
	
	public static int SkillDeathWarrant;//死亡召唤(0关闭,1开启)
	public static int SkillElectronicInterference;//强力电磁干扰(0关闭,1开启)
	public static int SkillFission;//核能裂变(0关闭,1开启)
	public static int SkillSelfHealing;//自动修复(0关闭,1开启)
	public static int SkillShield;//能量光罩(0关闭,1开启)
	
	/// <summary>
	/// Each skill has a level from 0 to 5, where 0 means not owned, a price of 800 plus 200 per
	/// owned level, and a cooldown for each level.
	/// </summary>
	public static int BuySkillDeathWarrantMoney = 800;
	public static int SkillDeathWarrantCD1 = 20;
	public static int SkillDeathWarrantCD2 = 20;
	public static int SkillDeathWarrantCD3 = 20;
	public static int SkillDeathWarrantCD4 = 18;
	public static int SkillDeathWarrantCD5 = 15;
	
	public static int BuySkillElectronicInterferenceMoney = 800;
	public static int SkillElectronicInterferenceCD1 = 20;
	public static int SkillElectronicInterferenceCD2 = 20;
	public static int SkillElectronicInterferenceCD3 = 20;
	public static int SkillElectronicInterferenceCD4 = 18;
	public static int SkillElectronicInterferenceCD5 = 15;
	
	public static int BuySkillFissionMoney = 800;
	public static int SkillFissionCD1 = 20;
	public static int SkillFissionCD2 = 20;
	public static int SkillFissionCD3 = 20;
	public static int SkillFissionCD4 = 20;
	public static int SkillFissionCD5 = 20;
	
	public static int BuySkillSelfHealingMoney = 800;
	public static int SkillSelfHealingCD1 = 30;
	public static int SkillSelfHealingCD2 = 30;
	public static int SkillSelfHealingCD3 = 30;
	public static int SkillSelfHealingCD4 = 25;
	public static int SkillSelfHealingCD5 = 20;
	
	public static int BuySkillShieldMoney = 800;
	public static int SkillShieldCD1 = 20;
	public static int SkillShieldCD2 = 20;
	public static int SkillShieldCD3 = 20;
	public static int SkillShieldCD4 = 20;
	public static int SkillShieldCD5 = 20;

	//get CD
	public static int getSkillDeathWarrantCD() {
		// Level 0 or any value outside 1 to 5 gives a cooldown of 0.
		switch(SkillDeathWarrant) {
		case 1:
			return SkillDeathWarrantCD1;
		case 2:
			return SkillDeathWarrantCD2;
		case 3:
			return SkillDeathWarrantCD3;
		case 4:
			return SkillDeathWarrantCD4;
		case 5:
			return SkillDeathWarrantCD5;
		default:
			return 0;
		}
	}
	

	//判断是否买得起
	public static bool IsBuySkillDeathWarrant() {
		//判断钱是否够买技能 和是否已满级
        if(money < BuySkillDeathWarrantMoney + SkillDeathWarrant * 200) {
			return false;
		}
		
		// Level 5 is the cap, even when money would cover another level.
		if(SkillDeathWarrant >= 5) {
			return false;
		}
		return true;
	}
	

	
	//购买技能
	public static void UpSkillDeathWarrant() {
		// The price uses the level before the increment: 2 to 3 costs 800 + 2*200 = 1200, the same
		// amount IsBuySkillDeathWarrant checks.
		money -= BuySkillDeathWarrantMoney + SkillDeathWarrant * 200;
		SkillDeathWarrant ++;
	}
	
	
	//死亡召唤 技能使用
	public static void DeathWarrant() {
		// Needs a spawned Player that carries a PlaneSkill component.
		Player.GetComponent<PlaneSkill>().SkillDeathWarrant();
	}
	
	
	
	
	
	//get CD
	public static int getSkillElectronicInterferenceCD() {
		switch(SkillElectronicInterference) {
		case 1:
			return SkillElectronicInterferenceCD1;
		case 2:
			return SkillElectronicInterferenceCD2;
		case 3:
			return SkillElectronicInterferenceCD3;
		case 4:
			return SkillElectronicInterferenceCD4;
		case 5:
			return SkillElectronicInterferenceCD5;
		default:
			return 0;
		}
	}
	
	
	//判断是否买得起
	public static bool IsBuySkillElectronicInterference() {
		//判断钱是否够买技能 和是否已满级
        if(money < BuySkillElectronicInterferenceMoney + SkillElectronicInterference * 200) {
			return false;
		}
		if(SkillElectronicInterference >= 5) {
			return false;
		}
		return true;
	}
	
	
	//购买技能
	public static void UpSkillElectronicInterference() {
		money -= BuySkillElectronicInterferenceMoney + SkillElectronicInterference * 200;
		SkillElectronicInterference ++;
	}
	
	
	//强力电磁干扰 技能使用
	public static void ElectronicInterference() {
		Player.GetComponent<PlaneSkill>().SkillElectronicInterference();
	}
	
	
	
	
	
	//get CD
	public static int getSkillFissionCD() {
		switch(SkillFission) {
		case 1:
			return SkillFissionCD1;
		case 2:
			return SkillFissionCD2;
		case 3:
			return SkillFissionCD3;
		case 4:
			return SkillFissionCD4;
		case 5:
			return SkillFissionCD5;
		default:
			return 0;
		}
	}
	
	//判断是否买得起
	public static bool IsBuySkillFission() {
		//判断钱是否够买技能 和是否已满级
        if(money < BuySkillFissionMoney + SkillFission * 200) {
			return false;
		}
		if(SkillFission >= 5) {
			return false;
		}
		return true;
	}
	
	
	//购买技能
	public static void UpSkillFission() {
		money -= BuySkillFissionMoney + SkillFission * 200;
		SkillFission ++;
	}
	
	
	//核能裂变 技能使用
	public static void Fission() {
		Player.GetComponent<PlaneSkill>().SkillFission();
	}
	
	
	
	
	
	//get CD
	public static int getSkillSelfHealingCD() {
		switch(SkillSelfHealing) {
		case 1:
			return SkillSelfHealingCD1;
		case 2:
			return SkillSelfHealingCD2;
		case 3:
			return SkillSelfHealingCD3;
		case 4:
			return SkillSelfHealingCD4;
		case 5:
			return SkillSelfHealingCD5;
		default:
			return 0;
		}
	}
	
	//判断是否买得起
	public static bool IsBuySkillSelfHealing() {
		//判断钱是否够买技能 和是否已满级
        if(money < BuySkillSelfHealingMoney + SkillSelfHealing * 200) {
			return false;
		}
		if(SkillSelfHealing >= 5) {
			return false;
		}
		return true;
	}
	
	
	//购买技能
	public static void UpSkillSelfHealing() {
		money -= BuySkillSelfHealingMoney + SkillSelfHealing * 200;
		SkillSelfHealing ++;
	}
	
	
	//自动修复 技能使用
	public static void SelfHealing() {
		Player.GetComponent<PlaneSkill>().SkillSelfHealing();
	}
	
	
	
	
	//get CD
	public static int getSkillShieldCD() {
		switch(SkillShield) {
		case 1:
			return SkillShieldCD1;
		case 2:
			return SkillShieldCD2;
		case 3:
			return SkillShieldCD3;
		case 4:
			return SkillShieldCD4;
		case 5:
			return SkillShieldCD5;
		default:
			return 0;
		}
	}
	
	//判断是否买得起
	public static bool IsBuySkillShield() {
		//判断钱是否够买技能 和是否已满级
        if(money < BuySkillShieldMoney + SkillShield * 200) {
			return false;
		}
		if(SkillShield >= 5) {
			return false;
		}
		return true;
	}
	
	
	//购买技能
	public static void UpSkillShield() {
		money -= BuySkillShieldMoney +  SkillShield * 200;
		SkillShield ++;
	}
	
	
	//能量光罩 技能使用
	public static void Shield() {
		Player.GetComponent<PlaneSkill>().SkillShield();
	}
	
	
	
	/***********************************************************/
	
	//是否有可购买属性总数
	public static int isBuyCount() {
		// Counts the upgrades affordable right now, using the same price formulas as the purchase
		// methods: four skills, three attributes, power and life, so the result is between 0 and
		// 9.
		int count = 0;
		if(IsBuySkillShield()) {
			count ++;
		}
		if(IsBuySkillElectronicInterference()) {
			count ++;
		}
		if(IsBuySkillFission()) {
			count ++;
		}
		if(IsBuySkillSelfHealing()) {
			count ++;
		}
		if(money >= attributePrice[0]*(_attribute[Index].POW+1) && !AttributePOWIsFull()) {
			count ++;
		}
		if(money >= attributePrice[1]*(_attribute[Index].DEX+1) && !AttributeDEXIsFull()) {
			count ++;
		}
		if(money >= attributePrice[2]*(_attribute[Index].DEF+1) && !AttributeDEFIsFull()) {
			count ++;
		}
		if(!PowerLevelIsFull() && money >= propPrice[0]+PowerLevel*200) {
			count ++;
		}
		if(!LifeIsFull() && money >= propPrice[1]) {
			count ++;
		}
		return count;
	}
}

/// <summary>
/// Stats for one plane. Being a struct, it is copied on assignment, so edits must go through the
/// _attribute array element.
/// </summary>
public struct Attribute{
	public int POW ;//力量
	public int DEX ;//敏捷
	public int DEF ;//护甲
	public int DAMAGE ;//基本伤害
	
	public Attribute(int pow , int dex , int def , int damage) {
		POW = pow;
		DEX = dex;
		DEF = def;
		DAMAGE = damage;
	}
}
