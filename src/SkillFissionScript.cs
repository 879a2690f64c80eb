/*
 * Clone of the player made by the fission skill, kept on the side chosen by left_or_right.
 * TimeCount drives three phases. In the first second the clone moves out sideways and backward
 * from the player. Until lastTime it holds a fixed offset and fires three-way volleys. For one
 * more second it draws back in, and then it is destroyed. Its position is rebuilt from the
 * player's transform every frame, so it follows the player and copies its rotation. A dead plane
 * destroys it with an explosion, and a pause stops any pending volley.
 */
using UnityEngine;
using System.Collections;

public class SkillFissionScript : MonoBehaviour {
	private float TimeCount = 0;
	public bool left_or_right;
	private GameObject player;
	private Transform thisTransform;
	private float lastTime;
	private float range;
	private float speed = 3f;
	public GameObject Bullet, Bullet1;
	public Transform[] Fire_point;
	public GameObject exploed;
	// Use this for initialization
	private bool _isStart= false;
	void Start () {
		TimeCount = 0;
		player = GameObject.FindWithTag("Player");
		thisTransform = transform;
		range = 0;
		// Example: at SkillFission level 2 the clone fires from 1 s to 7 s, returns until 8 s, and
		// is then removed.
		lastTime = 5 + PlaneMaster.SkillFission;
	}

	// Update is called once per frame
	void Update () {
		switch(Master.gameState)
		{
		case GameState.Running:
			TimeCount += Time.deltaTime;
			
			
			thisUpdate();
			if(PlaneMaster.planeState == PlaneState.PlaneDead)
			{
				// Destroy takes effect at the end of the frame, so the explosion can still use
				// this position.
				Destroy(this.gameObject);
				Instantiate(exploed, thisTransform.position, Quaternion.identity);	
			}
			break;
		case GameState.Pause:
			if(_isStart == true)
			{
				// A pending volley is dropped and _isStart is cleared, so firing starts again on
				// resume.
				StopAllCoroutines();
				_isStart = false;
			}
			break;
		}
	}
	
	void thisUpdate()
	{
		if(TimeCount <= 1)
		{
			// range grows at 3 per second to about 3 after one second, which matches the fixed
			// offset of speed = 3 in the holding phase, so the clone does not jump.
			range += speed * Time.deltaTime;
			if(left_or_right)
			{
				// The offset uses only the player's pitch and yaw, with roll set to zero.
				// Vector3.right turned this way points to the player's right; the other branch
				// negates it.
				thisTransform.position = Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (range) + player.transform.position;
		
				thisTransform.position += -player.transform.forward * range;

				thisTransform.rotation = player.transform.rotation;	
			}
			else
			{
				thisTransform.position = -(Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (range)) + player.transform.position;
				thisTransform.position += -player.transform.forward * range;					
				thisTransform.rotation = player.transform.rotation;
			}
		}
		else if(TimeCount < lastTime)
		{
			if(left_or_right)
			{
				// The holding offset is 3 units to the side and 3 behind the player.
				thisTransform.position = Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (speed) + player.transform.position;
				thisTransform.position += -player.transform.forward * speed;		
				thisTransform.rotation = player.transform.rotation;	
			}
			else
			{
				thisTransform.position = -(Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (speed)) + player.transform.position;
				thisTransform.position += -player.transform.forward * speed;								
				thisTransform.rotation = player.transform.rotation;
			}
			PlaneFire();
		}
		else if(TimeCount < lastTime + 1)
		{
			// range shrinks back from about 3 toward 0 at the same rate.
			range -= speed * Time.deltaTime;
			if(left_or_right)
			{
				// On the way back each clone keeps the side it flew out to.
				thisTransform.position = Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (range) + player.transform.position;
				thisTransform.position -= player.transform.forward * range;												
				thisTransform.rotation = player.transform.rotation;	
			}
			else
			{
				thisTransform.position = -(Quaternion.Euler(player.transform.rotation.eulerAngles.x, player.transform.rotation.eulerAngles.y, 0) * Vector3.right * (range)) + player.transform.position;
				thisTransform.position -= player.transform.forward * range;								
				thisTransform.rotation = player.transform.rotation;	
			}
		}
		else
		{
			Destroy(this.gameObject);
		}
	}
	
	void PlaneFire()
	{
		// Only one volley coroutine runs at a time; it clears _isStart after firing, so volleys
		// come about every 0.2 s.
		if(_isStart == false)
		{
			StartCoroutine("CreateSectorBullet1");
			_isStart = true;
		}
	}
	
	public IEnumerator CreateSectorBullet1()
	{
		yield return new WaitForSeconds(0.2f);
		
		// Fire_point needs at least three entries. The bullets fly along the clone's yaw and at
		// +120 and -120 degrees from it, with pitch and roll dropped.
		BulletMaster.Instantiate(Fire_point[0].position, Quaternion.Euler(0, thisTransform.rotation.eulerAngles.y , 0));
		BulletMaster.Instantiate(Fire_point[1].position, Quaternion.Euler(0, thisTransform.rotation.eulerAngles.y, 0) *Quaternion.Euler(0,120.0f, 0));
		BulletMaster.Instantiate(Fire_point[2].position, Quaternion.Euler(0, thisTransform.rotation.eulerAngles.y, 0) * Quaternion.Euler(0 ,-120.0f, 0));
		_isStart = false;
	}
}
