/*
 * Projectile that moves 60 units per second along its local forward every frame, whatever the game
 * state, and is destroyed above the top of the screen. It sends ApplyDamage of 10 per
 * electronic-interference level (30 at level 3) to each Enemy it enters, and it stays alive after
 * hitting.
 */
using UnityEngine;

public class Skilldaodan : MonoBehaviour {

	private Transform thisTransform;	
	private int damage;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		damage = PlaneMaster.SkillElectronicInterference * 10;
	}
	
	// Update is called once per frame
	void Update () {
		thisTransform.Translate(Vector3.forward * Time.deltaTime * 60.0f);
		if(Camera.mainCamera.WorldToScreenPoint(thisTransform.position).y > Screen.height)
		{
			Destroy(this.gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Enemy")
		{
			other.SendMessage("ApplyDamage", damage);		//发送信息给被撞物体，调用被撞物体掉血的方法，方法体由被撞物体的脚本实现，此处调用
		}
	}
}
