/*
 * Missile that moves forward each physics step while running and is removed once it rises above
 * the top of the view. Its damage is fixed in Start as 20 plus 15 per
 * PlaneMaster.SkillDeathWarrant level, so level 2 gives 50.
 */
using UnityEngine;

/// <summary>
/// 主角子弹控制
/// </summary>
public class SkillMissile : MonoBehaviour {
	Vector3 viewportPoint;
	public Transform ParticleFlash;

	/// <summary>
	/// The damage.
	/// 当前子弹威力
	/// </summary>
	int damage = 20;
	/// <summary>
	/// The speed.
	/// 子弹速度
	/// </summary>
	float speed = 30.0f;
	Transform thisTransform;
	
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		damage = PlaneMaster.SkillDeathWarrant * 15 + damage;
	}

	void FixedUpdate(){
		switch(Master.gameState)
		{
		case GameState.Pause:
			break;
		case GameState.Running:
			rayTest();
			thisTransform.Translate(thisTransform.forward * speed * Time.deltaTime, Space.World);
			viewportPoint = Camera.mainCamera.WorldToViewportPoint(thisTransform.position);
			// Only the top edge of the view is checked.
			if(viewportPoint.y > 1)
			{
				Destroy(this.gameObject);			//摧毁自己
			}
			break;
		}
		
	}
	
	void rayTest()
	{
		// RaycastAll returns every layer-8 collider along the camera ray. Destroy is deferred, so
		// every Enemy on the ray is damaged in the same step.
		RaycastHit[] hits = Physics.RaycastAll(Camera.mainCamera.transform.position, thisTransform.position - Camera.mainCamera.transform.position, 1000, 1 << 8);
		for (int i = 0; i < hits.Length ; i++)
		{	
			if(hits[i].collider.tag == "Enemy")
			{
				hits[i].transform.gameObject.SendMessage("ApplyDamage", damage);
				if (ParticleFlash) //射线测试，射中目标
				{
					Instantiate(ParticleFlash, hits[i].point, Quaternion.identity);
				}
				Destroy(thisTransform.gameObject);			

			}
		}
	}
}
