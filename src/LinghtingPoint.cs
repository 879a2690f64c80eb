using UnityEngine;

public class LinghtingPoint : MonoBehaviour {

	// Use this for initialization
	public GameObject awardPrefab;
	private Transform thisTransform;
	public int blood = 20;
	
	private MaterialFlash matF;
	void Start () {
		thisTransform = transform;
		matF = gameObject.GetComponent<MaterialFlash>();
		thisTransform.GetChild(0).renderer.enabled = true;
		// The tag is set to "Enemy" so that player bullets and missiles treat it as a target.
		thisTransform.tag = "Enemy";
	}

	void DestroyObj()
	{
		if(Camera.mainCamera.WorldToScreenPoint(thisTransform.position).y < -20)
		{
			Destroy(this.gameObject);
		}
	}
	
	void ApplyDamage(int damage)
	{
		blood -= damage;
		
		matF.Flash();
		// Strictly below zero: a hit that lands exactly on 0 does not destroy it. Only the hit that
		// takes it below zero counts. The reward spawns after the parent chain is told to destroy
		// itself.
		if(blood < 0 && blood + damage >= 0)
		{
			transform.parent.gameObject.GetComponent<MatouMove>().destroyThis();	//销毁马头队列
			Instantiate(awardPrefab, thisTransform.position, Quaternion.identity);

		}
	}
	
	//从始至终都监听着碰撞事件
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Trigger1")
		{
			enabled = true;
		}
	}
}
