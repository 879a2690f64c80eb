using UnityEngine;

/// <summary>
/// Spawn point for NPC tanks; creatWay picks direct spawn (way1), spawn from a bridge or house that
/// stops once it is destroyed (way2), or timed spawning (way3).
/// </summary>
public class CreateNpcTank : MonoBehaviour {
	
	public float scaleValue =1 ;
	public int tankBlood = 10;							//the blood of npc tank
	public float screenOutSpeed = 10f , screenInSpeed = 5f;		//the speed outof screen and in screen
	public bool isAttack = true;						//is attack
	public bool isEnemy = true;
	public bool destroy = true;
	public float intervalCreat = 2f;					//creat another tank interval
	/// <summary>
	/// Counts down as tanks are spawned in way2 and way3; also sizes ruinsArr in way2.
	/// </summary>
	public int TankNum = 1 ;							//the tank has created number
	public int bridgeBlood = 100;						//the blood of bridge 
	public enum CreatWay{
		way1 , way2 , way3
	}
	public CreatWay creatWay;							// creat type
	public Transform tankPrefab;						// tank prefab
	public Transform[] tankPathPos;						//the path of tanks moving

	public GameObject awardPrefab;						// tank award prefab /for example pill
	public float startActivity ;						//the start execute Activity
	public float setEnemyWaitTime;						//set tag 'enemy' delay
	public float shootWaitTime;							//tank shoot delay
	public Transform tankPos;							//tank creat position
	public Transform[] bridge;  
	public Transform[] houseBody ;						//before crack and after crack house
	public Texture brokenHouse ;
	public GameObject explodeSoundEffect;  	 			//when bridge is attack,there will appear sound effect
	public GameObject explodeEffect;					//when bridge is attack ,there will appear effect
	public Transform[] explodePos;						//the position of explode
	
	//----------------- privates
	private Transform[] ruinsArr ;						//save tank ruins param 
	private Transform _tank;								// the instantiated tank
	private NpcTank npcTankScript;						//the instantiated tank script  in order to set new param 
	private MaterialFlash flash;						//flash effect
	
	private Transform _thisTransform;					//transform

	#region ===========================  Unity API  ==============================
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		_thisTransform = transform;
		switch (creatWay)
		{
			// way1 spawns once and destroys this spawner right away, so later calls never happen.
			case CreatWay.way1:								//直接生成，一出bridge坦克就出，bridge消失就回消失
				InitTank();
				break;
			case CreatWay.way2:								//bridge爆炸后才出坦克，再遇到bridge时就不再出现，continue when reach bridge , there will appear tank								
				// Sized from TankNum at start, before spawning counts TankNum down.
				ruinsArr =  new Transform[TankNum];
				flash = _thisTransform.GetComponent<MaterialFlash>();
				// The structure only takes the "Enemy" tag after setEnemyWaitTime seconds, so it
				// is ignored as a target until then.
				Invoke("SetTag" , setEnemyWaitTime);
				if(destroy){
					 // Checks once a second, starting after two seconds, whether the spawner has
					 // dropped far below the screen.
					 InvokeRepeating("DestroyOneSelf" , 2 , 1);
				}
				break;
			case CreatWay.way3:								//直接生成，并能设置时间间隔
				// First tank after startActivity seconds, then one every intervalCreat seconds
				// until TankNum reaches zero.
				InvokeRepeating("InitTank" , startActivity ,intervalCreat);
				if(destroy){
					 InvokeRepeating("DestroyOneSelf" , 2 , 1);
				}
				break;
		}
		
	}
	/// <summary>
	/// Invoked only by way2.
	/// </summary>
	void SetTag()
	{
		_thisTransform.tag = "Enemy";
	}
	/// <summary>
	/// Applies the damage.
	/// </summary>
	/// <param name='damage'>
	/// Damage.
	/// </param>
	void ApplyDamage (int damage) {
		bridgeBlood -= damage;
		flash.Flash();
		if(bridgeBlood <=0){
			// The "Dead" tag stops further spawning in Update and sends the current tank into its
			// Down state.
			_thisTransform.tag = "Dead";
			// Expects at least three entries when non-empty: the first two are hidden and the
			// third is shown as the wrecked version.
			if(bridge.Length>0){
				bridge[0].renderer.enabled = false;
				bridge[1].renderer.enabled = false ;
				bridge[2].renderer.enabled = true;
			}
			if(brokenHouse){
				for(int i=0;i<houseBody.Length;i++){
					houseBody[i].renderer.material.mainTexture = brokenHouse;	
				}
			}
			for(int j =0; j<explodePos.Length;j++){
				Instantiate(explodeEffect,explodePos[j].position,explodePos[j].rotation);
			}
			// With no explode positions set, one effect plays at the spawner itself.
			if(explodePos.Length == 0){
				Instantiate(explodeEffect,_thisTransform.position,_thisTransform.rotation);	
			}
			Instantiate(explodeSoundEffect,_thisTransform.position,_thisTransform.rotation);
		}
	}

	// Update is called once per frame
	void Update () {
        if (Master.gameState !=  GameState.Running) return;
		// Only way2 polls each frame; the other modes rely on Invoke timers.
		if(creatWay !=  CreatWay.way2) {
			return;
		}
		if(_thisTransform.tag == "Dead")			
		{
			// A live tank on a destroyed bridge falls with it; only when bridge entries exist.
			if(_tank!=null && bridge.Length>0){
				npcTankScript._tankState = NpcTank.TankState.Down;
			}
		}
		else {				
			// InitTank guards itself, so calling it every frame only spawns when no tank is alive.
			InitTank();
		}

	}
	#endregion

	#region ===========================  Public Methods  ==============================
	/// <summary>
	/// Inits the tank.
	/// </summary>
	void InitTank ()
	{
		switch (creatWay)
		{
			case CreatWay.way1:
				// The tank faces its first path point at spawn, so tankPathPos must hold at least
				// one entry.
				Quaternion tankRotate =  Quaternion.LookRotation(tankPathPos[0].position-_thisTransform.position);
				_tank = (Transform)Instantiate(tankPrefab , _thisTransform.position , tankRotate);
				// Scales the prefab's own scale uniformly; scaleValue 2 on a scale of (1,1,1)
				// gives (2,2,2).
				_tank.localScale = new Vector3(_tank.localScale.x *scaleValue, _tank.localScale.y *scaleValue, _tank.localScale.z *scaleValue);
				npcTankScript = _tank.GetComponent<NpcTank>();
				npcTankScript.maxBlood = tankBlood;
				npcTankScript.screenInSpeed = screenInSpeed;
				npcTankScript.screenOutSpeed = screenOutSpeed;
				npcTankScript.isEnemy = isEnemy;
				npcTankScript.destroy = destroy;
				npcTankScript.SetVariable(awardPrefab , tankPathPos ,null ,startActivity ,shootWaitTime , isAttack ,null);
				Destroy(gameObject);
				break;
			case CreatWay.way2:
				// _tank becomes null when the spawned tank is destroyed, letting the next one
				// spawn while the structure stands and TankNum remains.
				if(_tank == null && bridgeBlood >0 && TankNum >0)
				{
					tankRotate =  Quaternion.LookRotation(tankPathPos[0].position-tankPos.position);
					_tank = (Transform)Instantiate(tankPrefab , tankPos.position , tankRotate);
					_tank.localScale = new Vector3(_tank.localScale.x *scaleValue, _tank.localScale.y *scaleValue, _tank.localScale.z *scaleValue);
					npcTankScript = _tank.GetComponent<NpcTank>();
					npcTankScript.maxBlood = tankBlood;
					npcTankScript.screenInSpeed = screenInSpeed;
					npcTankScript.screenOutSpeed = screenOutSpeed;
					npcTankScript.isEnemy = isEnemy;					
					npcTankScript.destroy = destroy;
					npcTankScript.SetVariable(awardPrefab , tankPathPos ,null ,startActivity ,shootWaitTime , isAttack , null);
					TankNum --;
					// Only the first tank waits startActivity; later ones start moving at once.
					startActivity = 0;
				}
            
				break;
			case CreatWay.way3: 
				tankRotate =  Quaternion.LookRotation(tankPathPos[0].position-tankPos.position);
				_tank = (Transform)Instantiate(tankPrefab , tankPos.position , tankRotate);
				_tank.localScale = new Vector3(_tank.localScale.x *scaleValue, _tank.localScale.y *scaleValue, _tank.localScale.z *scaleValue);
				// Cleared before SetVariable, so every way3 tank starts with no extra delay; the
				// initial delay comes from the InvokeRepeating start time.
				startActivity = 0;
			
				npcTankScript = _tank.GetComponent<NpcTank>();
				npcTankScript.maxBlood = tankBlood;
				npcTankScript.screenInSpeed = screenInSpeed;
				npcTankScript.screenOutSpeed = screenOutSpeed;
				npcTankScript.isEnemy = isEnemy;
				npcTankScript.destroy = destroy;
				npcTankScript.SetVariable(awardPrefab , tankPathPos ,null ,startActivity ,shootWaitTime , isAttack , null);
				TankNum--;		
				// Stops the timer and removes the spawner after the last tank.
				if(TankNum<=0){
					CancelInvoke("InitTank");
					Destroy(gameObject);
				}
				break;
		}

	}

	/// <summary>
	/// Adds the ruins.                          // save ruins transform
	/// </summary>
	/// <param name='ruin'>
	/// Ruin.
	/// </param>
	public void AddRuins (Transform ruin)
	{
		for(int i = 0 ; i < ruinsArr.Length ; i++){
			if(ruinsArr[i] == null){
				ruinsArr[i] = ruin;
				break;
			}
		}
	}

	
	/// <summary>
	/// Destroies the one self.     // destroy this object when far below the screen
	/// </summary>
	void DestroyOneSelf ()
	{
		// Two screen heights below the bottom edge counts as far enough to remove.
		if(Camera.main.WorldToScreenPoint(_thisTransform.position).y <= -Screen.height*2){
			CancelInvoke("DestroyOneSelf");
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other)
	{
		// Entering a "Trigger" collider turns Update on again.
		if(other.gameObject.tag == "Trigger")
		{
			enabled = true;
		}
	}
	#endregion 
	
}
