/*
 * Carries out the player's active skills, with each strength read from a PlaneMaster skill level.
 * SkillFission spawns two clones, SkillSelfHealing restores a share of MAXHEALTH,
 * SkillElectronicInterference clears enemy bullets over timed ticks and starts a missile barrage,
 * and SkillShield changes the plane state and animates a second material. The public methods start
 * each effect. DestroyEnemyBullet then runs through InvokeRepeating, the barrage runs as a
 * coroutine, and the shield is timed down in Update while the game is running. Levels outside 1..5
 * leave the previous scale, tick count or duration unchanged.
 */
using UnityEngine;
using System.Collections;

public class PlaneSkill : MonoBehaviour {

	public Transform skillMissile;						//导弹
	public GameObject bulletFlash;                    //子弹爆炸	
	
	public GameObject skillShieldBody;
	private Material _shieldBodyMat;
	/// <summary>
	/// Seconds of shield left; ShieldTexMove counts it down.
	/// </summary>
	private float _shieldTimes;
	public Material mat1, mat2;
	private bool _isStartShield = false;
	public static float coolDown = 30;							//冷却时间
	private Transform thisTransform;
	public Transform cube;
	
	public GameObject skillFission;
	private Vector3 PlayerScreenPoint;

	private float _selfHealingScale;
	public GameObject Health;

	
	/// <summary>
	/// Remaining bullet-clearing ticks for DestroyEnemyBullet.
	/// </summary>
	private int _destroyEnemyBullet;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	public void SkillDeathWarrant()
	{
	}
	
	IEnumerator creartSkillDeathWarrant()
	{
		// At level 0 the coroutine ends without spawning anything.
		if(PlaneMaster.SkillElectronicInterference != 0)
		{
			switch(PlaneMaster.SkillElectronicInterference)
			{
			case 1:
				// Level 1 fires a single row of 10 missiles 3 units apart, from camera x - 15 to
				// camera x + 12, placed 10 units behind the parent in z.
				for(int i = 0; i < 10; i++)
				{
					Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * i, thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
				}
				break;
			case 2:
				// Level 2 fires 7 missiles at camera x - 15 to + 15 in 5-unit steps, pauses 0.2 s
				// after the seventh, then fires 8 more at 5 * (15 - i), from camera x + 25 back
				// down to camera x - 10.
				for(int i = 0; i < 15; i++)
				{
					if( i < 7)
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 5 * i , thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
						if(i == 6)
						{
							yield return new WaitForSeconds(0.2f);
						}
					}
					else
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 5 * (15 - i), thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
					}
				}
				break;
			case 3:
				// Levels 3 to 5 use the same pattern: 10 missiles from camera x - 15 to + 12 in
				// 3-unit steps, a 0.2 s pause, then 10 from camera x + 15 back down to camera x -
				// 12.
				for(int i = 0; i < 20; i++)
				{
					if( i < 10)
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * i, thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
						if(i == 9)
						{
							yield return new WaitForSeconds(0.2f);
						}
					}
					else
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * (20 - i), thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
					}
				}
				break;
			case 4:
				for(int i = 0; i < 20; i++)
				{
					if( i < 10)
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * i, thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
						if(i == 9)
						{
							yield return new WaitForSeconds(0.2f);
						}
					}
					else
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * (20 - i), thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
					}
				}
				break;
			case 5:
				for(int i = 0; i < 20; i++)
				{
					if( i < 10)
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * i, thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
						if(i == 9)
						{
							yield return new WaitForSeconds(0.2f);
						}
					}
					else
					{
						Instantiate(skillMissile, new Vector3(Camera.mainCamera.transform.position.x - 15.0f + 3 * (20 - i), thisTransform.position.y, thisTransform.parent.position.z -10), thisTransform.rotation);
					}
				}
				break;
			}
			// Waits one more frame before the coroutine finishes.
			yield return 0;
		}
	}


	public void SkillFission()
	{
		// Two clones are made with opposite left_or_right values, and SkillFissionScript uses that
		// flag to pick each clone's side. Both are parented under the object named Control.
		GameObject _fissionObj = (GameObject)Instantiate(skillFission, thisTransform.position, thisTransform.rotation);
		_fissionObj.transform.parent = GameObject.Find("Control").transform;
		SkillFissionScript _ss = _fissionObj.GetComponent<SkillFissionScript>();
		_ss.left_or_right = true;
		_fissionObj = (GameObject)Instantiate(skillFission, thisTransform.position, thisTransform.rotation);
		_fissionObj.transform.parent = GameObject.Find("Control").transform;
		_ss = _fissionObj.GetComponent<SkillFissionScript>();
		_ss.left_or_right = false;	
	}

	
	

	public void SkillSelfHealing()
	{
		// Level 1 heals 20%, level 2 40%, and levels 3 to 5 heal 60% of MAXHEALTH.
		switch(PlaneMaster.SkillSelfHealing)
		{
		case 1:
			_selfHealingScale = 0.2f;
			break;
		case 2:
			_selfHealingScale = 0.4f;
			break;
		case 3:
			_selfHealingScale = 0.6f;
			break;
		case 4:
			_selfHealingScale = 0.6f;
			break;
		case 5:
			_selfHealingScale = 0.6f;
			break;
		}
		PerSecondSelfHealing();
	}
	
	void PerSecondSelfHealing()
	{
		// Example: with MAXHEALTH 1000 at level 2, 400 is added and Health is then clamped to
		// 1000. The Health prefab is spawned at the plane as a visual.
		PlaneMaster.UpHealth((int)(PlaneMaster.MAXHEALTH * _selfHealingScale));
		if(PlaneMaster.Health > PlaneMaster.MAXHEALTH)
			PlaneMaster.Health = PlaneMaster.MAXHEALTH;
		Instantiate(Health, thisTransform.position, Quaternion.identity);
	}
	
	/// <summary>
	/// 电子干扰技能，炸掉敌方的子弹
	/// </summary>
	public void SkillElectronicInterference()
	{
		// Level 1 gives one clearing tick, level 2 gives two, and levels 3 to 5 give three.
		switch(PlaneMaster.SkillElectronicInterference)
		{
		case 1:
			_destroyEnemyBullet = 1;
			break;
		case 2:
			_destroyEnemyBullet = 2;
			break;
		case 3:
			_destroyEnemyBullet = 3;
			break;
		case 4:
			_destroyEnemyBullet = 3;
			break;
		case 5:
			_destroyEnemyBullet = 3;
			break;
		}
		// The first tick runs after 0.1 s and the next ones each second. At level 2, ticks at 0.1
		// s and 1.1 s clear bullets and the tick at 2.1 s cancels the repeat.
		InvokeRepeating("DestroyEnemyBullet", 0.1f, 1f);
		StartCoroutine("creartSkillDeathWarrant");	
	}
	
	void DestroyEnemyBullet()
	{
		if(_destroyEnemyBullet > 0)
		{
			// Each tick spawns cube at the parent's x and z on y = 0, triggers the ScreenFlash,
			// and replaces every object tagged EnemyBullet with a bulletFlash.
			Instantiate(cube, new Vector3(thisTransform.parent.position.x, 0, thisTransform.parent.position.z), Quaternion.identity);
			GameObject.FindWithTag("ScreenFlash").GetComponent<ScreenFlash>().Flash();
			GameObject[] EnemyBullet = GameObject.FindGameObjectsWithTag("EnemyBullet");
			for(int i = 0; i < EnemyBullet.Length; i++)
			{
				if(EnemyBullet[i] != null)
				{
					Instantiate(bulletFlash,EnemyBullet[i].transform.position,Quaternion.identity);
					Destroy(EnemyBullet[i]);
				}
			}
			_destroyEnemyBullet--;
		}
		else
		{
			CancelInvoke("DestroyEnemyBullet");
		}
	}
	
	
	public void SkillShield()
	{
		// The shield lasts 5 seconds at level 1, plus one second per level, up to 9.
		switch(PlaneMaster.SkillShield)
		{
		case 1:
			_shieldTimes = 5;
			break;
		case 2:
			_shieldTimes = 6;
			break;
		case 3:
			_shieldTimes = 7;
			break;
		case 4:
			_shieldTimes = 8;
			break;
		case 5:
			_shieldTimes = 9;
			break;
		}
		PlaneMaster.planeState = PlaneState.PlaneShield;
		// _shieldBodyMat is read back from the renderer after the assignment, so offset changes
		// reach the material that is actually drawn.
		skillShieldBody.renderer.materials = new Material[2]{mat1,mat2};
		_shieldBodyMat = skillShieldBody.renderer.materials[1];
		skillShieldBody.renderer.enabled = true;
		_isStartShield = true;
	}

	void ShieldTexMove()
	{
		if(_shieldTimes > 0)
		{
			
			// The offset steps 0.005 per frame on both axes, so its speed depends on frame rate,
			// and it wraps to zero once x passes 0.9.
			if(_shieldBodyMat.mainTextureOffset.x > 0.9f)
			{
				_shieldBodyMat.mainTextureOffset = Vector2.zero;
			}
			_shieldBodyMat.mainTextureOffset += new Vector2(0.005f, 0.005f);
			// Update calls this only while the game is Running, so a pause also stops the shield
			// countdown.
			_shieldTimes -= Time.deltaTime;
		}
		else
		{
			// On expiry the plane goes back to PlaneWar and only mat1 is kept, while the renderer
			// stays enabled.
			PlaneMaster.planeState = PlaneState.PlaneWar;
			
			_isStartShield = false;
			skillShieldBody.renderer.materials = new Material[1]{mat1};
		}		
	}
	
	void Update () {
		switch(Master.gameState)
		{
		case GameState.Pause:
			break;
		case GameState.Running:
			if(_isStartShield)
				ShieldTexMove();
			break;
		}
	}
}
