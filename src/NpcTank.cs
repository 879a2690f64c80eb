using UnityEngine;

/// <summary>
/// One ground tank: waits, follows its path, shoots while on screen, and on death scores, drops an
/// award and fades out.
/// </summary>
public class NpcTank : MonoBehaviour {

	public enum TankState
	{
		Init , Shoot , OutScreen , Dead , Down
	}
	public float moveSpeed = 3;							//the move speed
	public float screenOutSpeed = 10;					//the move speed out of camera
	public float screenInSpeed = 5;						//the move speed in the camera
	public Transform[] path;							//the tank move path
	private Vector3[] _tankPath;							//inherit the position of  path
	private int _index;									//the number of array path
	private int _pathLength;								//the length of path
	//quaternion rotate = look tankPath Rotation
	private Quaternion _lookRotation;
	
	public bool destroy = true;						//whether should destroy if out of camera
    public int maxBlood = 30;								//tank blood
    public int scores = 10;								//kill it can get scores  can edit in inspector     
    private float _destroyWaitTime = 1;					//the time of waiting to destroy tank
    public bool isEnemy = true;							//whether it is enemy
    private float _alpha = 1;								// play with alpha
    private Transform _pathPos;							//the path is the position of bridge rather than a transform array
	public Transform ruinsPrefab;						//ruins prefab
	public GameObject explodePrefab;						// tank explode prefab
	public Transform smokingParticle;					//smoking Particle when tank is destroyed
	public Transform[] brokenBody;						//npc tank broken body style
	public GameObject explodeSoundEffect;					//tank is destroyed, there will appear explode SFX
	//----------------- privates
	public bool BossEnemy;
	public bool _isAttack;								//whether it is attack
	private bool _isMove;									// tank wheter start move
	public TankState _tankState = TankState.Init;				//set tank state
	private float _startActivity;							//the time of the tank activity/waiting to activity at the beginning
	//tank shoot delay
	public float _shootWaitTime;
	
	private GameObject _award;							//the award tank can get
	
	private Transform _thisTransform;
	private MaterialFlash flash;							//flash effect
	private Attack attackScript;							// tank attack script
	private float DropTime ;								//Drop Time 
	private bool CancelShoot;							//set shoot one time not any more
	private bool _execute ;								//just execute one time
    private float scale = 1;								//the scale of tank if it is broken
	
	#region ===========================  Unity API  ==============================	
	/// <summary>
	/// Start this instance.                           //start initial some components
	/// </summary>
	void Start () {
		_thisTransform = transform;
		attackScript = _thisTransform.GetComponent<Attack>();
		flash = _thisTransform.GetComponent<MaterialFlash>();
		
		if (path.Length > 0) {
			_pathLength = path.Length;
			_tankPath = new Vector3[_pathLength];
			for (int i = 0; i < _pathLength; i++) {
				_tankPath[i] = path[i].position;
			}
			_isMove = true;
		}
		// Master.facilityValue scales health once at start; 30 with a factor of 1.5 gives 45.
		maxBlood = (int)(Master.facilityValue * maxBlood);
	}
	
	/// <summary>
	/// Applies the damage.  //message manager
	/// </summary>
	/// <param name='damage'>
	/// Damage.
	/// </param>
	void ApplyDamage (int damage) {
		maxBlood -= damage;
		flash.Flash();
		if (maxBlood <= 0) {
			// Stops the flash coroutine so the wreck keeps its darkened colour.
			flash.StopCoroutine("FlashChange");
			Instantiate(explodeSoundEffect , _thisTransform.position , Quaternion.identity);
			_tankState = TankState.Dead;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
        if (Master.gameState != GameState.Running) return;
		switch (_tankState)
		{
		case TankState.Init:
			// Update is switched off right after, so Move runs once after _startActivity seconds
			// and turns it back on.
			Invoke("Move" , _startActivity);  			// invoke method to concretize the start activity time 
			enabled = false;
			break;
		case TankState.Shoot:
			if (_isMove) {
				TankMove();		
			}
			break;
		case TankState.Dead:
			// The tag check makes the death handling run once, and only for a tank that was tagged
			// "Enemy" on screen.
			if(_thisTransform.tag == "Enemy") {
				_thisTransform.tag = "Dead";
				TankDead();
				// Fading starts after _destroyWaitTime and steps every 0.05 s; at 0.03 alpha per
				// step it takes about 34 steps to vanish.
				InvokeRepeating("DestroyTank" , _destroyWaitTime , 0.05f);
				CancelInvoke("CheckOnePos");
				attackScript.enabled = false;
                if (isEnemy)
                {
                    // Only enemies add score and kill count.
                    PlaneMaster.AddScores(scores);
                    UIManager.AddDestroyCount();
                }
			}
			enabled = false;
			break;
		case TankState.Down:
			if(_thisTransform.tag == "Enemy") {
				_thisTransform.tag = "Dead";
				attackScript.enabled = false;
				CancelInvoke("Shoot");
                PlaneMaster.AddScores(scores);
                UIManager.AddDestroyCount();
				// The last brokenBody entry is hidden for the falling tank; TankDead leaves that
				// entry out of its tint for the same reason.
				brokenBody[brokenBody.Length-1].renderer.enabled = false;
			}
			// Runs every frame while Down, since Update stays on.
			TankCrash();
				break;
		}	
	}

	void TankCrash ()
	{
		// Falls faster over time: after 1 s it moves at 13 units per second.
		DropTime += Time.deltaTime;
		_thisTransform.Translate(Vector3.down *Time.deltaTime *(10* DropTime+3) , Space.World);
		_thisTransform.Rotate(-Vector3.left * Time.deltaTime * 40);
		if(DropTime <= 1.5){
			// The scale factor drops and is multiplied in each frame, so the tank keeps shrinking
			// for the first 1.5 s.
			scale -= Time.deltaTime *0.01f;
			_thisTransform.localScale = new Vector3(_thisTransform.localScale.x *scale, _thisTransform.localScale.y *scale, _thisTransform.localScale.z *scale);
		}
	}
	#endregion

	#region  ===========================  Private Methods  ==============================

	#region	void Function
	void DestroyTank ()
	{
		_alpha -= 0.03f;
		// Destroy happens at the end of the frame, so the loop below still runs this call.
		if(_alpha <= 0){ 
			Destroy(gameObject);
		}
		for(int i =0 ; i < brokenBody.Length;i++){
			// Switches to a transparent shader so the alpha in _Color shows.
			brokenBody[i].renderer.material.shader = Shader.Find("Transparent/VertexLit");
			brokenBody[i].renderer.material.SetColor("_Color" , new Color(0.3f, 0.3f, 0.3f,_alpha));
		}
		if (smokingParticle != null) {
			smokingParticle.particleEmitter.emit = false;
		}
        
	}
	void Move ()                        //move and set tag to start attack
	{
		
		_tankState = TankState.Shoot;
		// The on-screen check runs twice a second rather than every frame.
		InvokeRepeating("CheckOnePos" ,0f, 0.5f);
		enabled = true;
	}
	
	/// <summary>
	/// Invoked after _shootWaitTime; skipped if Update was switched off by then, for example after
	/// death.
	/// </summary>
	void Shoot ()               //start attack
	{
		if(enabled){
			attackScript.enabled = true;
		}
	}
	
	void TankMove ()
	{
		//-- sequence length  captured
		if (_pathLength > _index) {
			_lookRotation = Quaternion.LookRotation(_tankPath[_index] - _thisTransform.position);		
			// A point counts as reached within moveSpeed units, so faster tanks switch points
			// earlier.
			if (Vector3.Distance(_thisTransform.position, _tankPath[_index]) <= moveSpeed) {
				_index++;
				// Boss tanks get the "Enemy" tag only once they reach a path point.
				if(BossEnemy){
					_thisTransform.tag = "Enemy";
				}
			}
			_thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, _lookRotation.eulerAngles.y, 0), Time.deltaTime * 1.5f);
			// A boss tank leaves track marks from the SkidManager pool.
			if(BossEnemy){
				SkidManager.CreateBossSkid(_thisTransform.position, _thisTransform.rotation);
			}
		} else if (_pathPos!=null) {										// then if path is bridge to move
			_lookRotation = Quaternion.LookRotation(_pathPos.position - _thisTransform.position);
			_thisTransform.Translate(Vector3.forward * moveSpeed * Time.deltaTime);
			// Following a bridge target turns faster (5 instead of 1.5) than following the path.
			_thisTransform.rotation = Quaternion.Lerp(_thisTransform.rotation, Quaternion.Euler(0, _lookRotation.eulerAngles.y, 0), Time.deltaTime * 5f);
		} else {
			_isMove = false;
		}
		// With destroy false, reaching the end of the path with no bridge to follow removes the
		// tank here; with destroy true it is removed when it leaves the screen.
		if (_index >= _pathLength && _pathPos == null) {
			if (!destroy) {
				Destroy(gameObject);
			}
		}
	}
	
	/// <summary>
	/// Sets speed, enemy tag and shooting depending on whether the tank is within the screen
	/// bounds.
	/// </summary>
	void CheckOnePos ()			//check ont pos take a guess if it still in camera when retreat or it still will be destroyed
	{
		Vector3 CapturedPos = Camera.main.WorldToScreenPoint(_thisTransform.position);
		//--- CapturedPos in the camera
		if (CapturedPos.x > 0 && CapturedPos.x < Screen.width && CapturedPos.y > 0 && CapturedPos.y < Screen.height) {
			// Eases toward screenInSpeed; off screen the speed jumps straight to screenOutSpeed.
			moveSpeed  = Mathf.Lerp(moveSpeed, screenInSpeed  , Time.deltaTime);
			// The tag and enemy count are set only on the first visible check.
			if(isEnemy && !_execute){
				_execute =  true;
				_thisTransform.tag = "Enemy";
				UIManager.AddEnemyCount();
			}
			// Schedules at most one shot start per on-screen stay; leaving the screen clears
			// CancelShoot so it can be scheduled again.
			if(_isAttack && !CancelShoot){
				CancelShoot = true;
				Invoke("Shoot" , _shootWaitTime);
			}
		} else {
			CancelShoot = false;
			CancelInvoke("Shoot");
			attackScript.enabled = false;
			moveSpeed = screenOutSpeed;
		}
		//--- CapturedPos out of the camera
		if (CapturedPos.y <= -Screen.height) {
			if (destroy) {
				CancelInvoke("CheckOnePos");
				Destroy(gameObject);
			}
		}
	}
	
	
	
	void TankDead ()		// create expode effect smoke mahjor gun
	{
		if(explodePrefab){			
			Instantiate(explodePrefab , _thisTransform.position , _thisTransform.rotation);
		}
		if (smokingParticle != null) {
			smokingParticle.particleEmitter.emit  =  true;
		}
		for (int i = 0; i < brokenBody.Length-1; i++) {
			brokenBody[i].renderer.material.SetColor("_Color", new Color(0.3f, 0.3f, 0.3f));
		}
		//---get the award 
		if(_award){
			// The award drops at the position Attack.CountTarget gives for the tank.
			Instantiate(_award , Attack.CountTarget(_thisTransform.position, true),Quaternion.identity);
		}
	}
	/// <summary>
	/// Sets the variable.
	/// </summary>
	/// <param name='tankPathArr'>
	/// The path points.
	/// </param>
	/// <param name='tankPath'>
	/// The bridge to follow once the path ends.
	/// </param>
	/// <param name='activity'>
	/// Activity.
	/// </param>
	/// <param name='shootWaitTime'>
	/// This tank shoot wait time.
	/// </param>
	/// <param name='isAttack'>
	/// Is this tank attack.
	/// </param>
	/// <param name='createNpcTankScript'>
	/// Create npc tank script.
	/// </param>
	/// <param name='award'>
	/// Award.
	/// </param>
	public void SetVariable (GameObject award , Transform[] tankPathArr , Transform tankPath,float activity , float shootWaitTime = 0 , bool isAttack = true, CreateNpcTank createNpcTankScript=null) {
		_isAttack = isAttack;
		_startActivity = activity;
		_shootWaitTime = shootWaitTime;
		_award = award;
		_pathPos = tankPath;
		// Path positions are copied now, so later changes to the path transforms are not followed.
		_pathLength = tankPathArr.Length;										// set _pathPos to enable if it is bridge
		if (_pathPos!=null || _pathLength != 0) {
			if(_pathLength != 0 ){
				_tankPath = new Vector3[_pathLength];
				for (int i = 0; i < _pathLength; i++) {
					_tankPath[i] = tankPathArr[i].position;
				}
			}
			
			_isMove = true;
		}else{
			_isMove = false;
		}
	}
	
	#endregion

	#endregion
}
