/*
 * Player bullet that, in each physics step while running, first tests for a hit, then moves
 * forward and is handed back to BulletMaster once it leaves the view. A hit is found by a ray from
 * the main camera through the bullet, so a hit depends on what the bullet covers on screen, not on
 * collider contact.
 */
using UnityEngine;

public class SectorBullet : MonoBehaviour {
	Vector3 viewportPoint;

	/// <summary>
	/// The damage.
	/// 当前子弹威力
	/// </summary>
	public int damage = 2;
	/// <summary>
	/// The speed.
	/// 子弹速度
	/// </summary>
	public float speed = 80.0f;
	private Transform thisTransform;
	
	public Transform ParticleFlash;
	private Transform _camera;
	public float speedUp;
	private RaycastHit hit;


	// Use this for initialization
	void Start () {
		thisTransform = transform;
		_camera = Camera.mainCamera.transform;
	}
	void FixedUpdate(){
		switch(Master.gameState)
		{
		case GameState.Pause:
			break;
		case GameState.Running:
			if(_camera == null)
				_camera = Camera.mainCamera.transform;
			rayTest();
			
			// From PowerLevel 4 the speed becomes speed * (1 + speedUp); for example 80 with
			// speedUp 0.5 gives 120 units per second.
			if(PlaneMaster.PowerLevel >= 4)
			{
				thisTransform.Translate(thisTransform.forward * (speed + speed * speedUp) * Time.deltaTime, Space.World);
			}
			else
			{
				thisTransform.Translate(thisTransform.forward * speed * Time.deltaTime, Space.World);
			}
			viewportPoint = Camera.mainCamera.WorldToViewportPoint(thisTransform.position);
			// The bullet is removed above 0.9 of the viewport height, below its bottom edge, or
			// more than 0.1 past either side.
			if(viewportPoint.y   > 0.9f || viewportPoint.y < 0 ||
			   viewportPoint.x < -0.1f || viewportPoint.x >  1.1f)
			{
				BulletMaster.DestroyBullet(this.gameObject);			//摧毁自己
			}
			break;
		}
		
	}
	

	
	void rayTest()
	{

			// The mask 1 << 8 tests only layer 8, up to 1000 units; only the first hit counts, and
			// only if it is tagged Enemy.
			if (Physics.Raycast(_camera.position, thisTransform.position -_camera.position, out hit, 1000, 1 << 8))
			{
				if(hit.collider.tag == "Enemy")
				{
					// The amount sent is PlaneMaster.getDamage() plus PlaneMaster.Power at the
					// moment of the hit.
					hit.transform.gameObject.SendMessage("ApplyDamage", PlaneMaster.getDamage() + PlaneMaster.Power);
					if (ParticleFlash) 
					{
						Instantiate(ParticleFlash, hit.point, Quaternion.identity);
					}
					BulletMaster.DestroyBullet(this.gameObject);			//摧毁自己	
				}
			}

		
	}
	
}
