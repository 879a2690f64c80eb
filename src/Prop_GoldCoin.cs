/*
 * Gold coin pickup that, while the player stays inside its trigger, follows the player and
 * collects itself within 3 units. On collection it spawns GoldGUINum carrying the amount, sends
 * AddGoldCoin with that amount to the object tagged Manager, and destroys itself. The first coin
 * ever collected also switches the UI to Freshman and pauses the game, before the coin is
 * credited. A check every 3 seconds removes coins that have been outside the screen.
 */
using UnityEngine;
using System.Collections;


public class Prop_GoldCoin : MonoBehaviour {

	private Transform thisTransform;
	public GameObject GoldGUINum;
	private Rect r;
	private Transform _planeTransform = null;
	/// <summary>
	/// The enum's integer value is the number of coins credited.
	/// </summary>
	public GoldValue Num = GoldValue.Value10;			//金币数量
	public float moveSpeed = 15;
	private bool hasTarget = false;
	// Use this for initialization
	void Start () {
		_planeTransform = null;
		r = new Rect(0, 0, Screen.width, Screen.height);
		thisTransform = transform;
		thisTransform.Rotate(Vector3.right, 70);
		InvokeRepeating("OutScreenDestroy", 0, 3);
	}
	
	// Update is called once per frame
	void Update () {
		switch(Master.gameState)
		{
		case GameState.Pause:
			break;
		case GameState.Running:
			if(_planeTransform != null)
			{
				// x and z close in by at most moveSpeed * deltaTime each, while y is snapped to
				// the plane.
				thisTransform.position = new Vector3(Mathf.MoveTowards(thisTransform.position.x, _planeTransform.position.x, moveSpeed * Time.deltaTime), _planeTransform.position.y, 
				                                     Mathf.MoveTowards(thisTransform.position.z, _planeTransform.position.z, moveSpeed * Time.deltaTime));
				
				if(Mathf.Abs((_planeTransform.position - thisTransform.position).magnitude) < 3)
				{
					//增加金币
					if(UIManager.firstGetGoldCoin == true)
					{
						UIManager.UIStated = UIState.Freshman;
						Master.gameState = GameState.Pause;
						UIManager.firstGetGoldCoin = false;
					}
					GameObject g = Instantiate(GoldGUINum, Vector3.zero, Quaternion.identity) as GameObject;
					g.GetComponent<PropGUIGoldNum>().Num = (int)Num;
					GameObject.FindWithTag("Manager").SendMessage("AddGoldCoin", (int)Num);
					Destroy(this.gameObject);
				}
			}
			else
			{
				// With no target, hasTarget is reset so that OnTriggerStay can capture the player
				// again.
				hasTarget = false;
			}
		break;
		}
	}
	
	IEnumerator OutScreenDestroy()
	{
		Vector3 v = Camera.main.WorldToScreenPoint(thisTransform.position);
		// Rect.Contains with a Vector3 tests only x and y, so depth in front of or behind the
		// camera is ignored.
		if(!r.Contains(v))
		{
			yield return new WaitForSeconds(15);
			CancelInvoke("OutScreenDestroy");
			DestroyObject(this.gameObject);
		}
	}
	
	
	void OnTriggerStay(Collider other) {
		// hasTarget stops repeated stay events from re-capturing the player every physics step.
		if(other.tag == "Player" && hasTarget == false)
		{
			_planeTransform = other.transform;
			hasTarget = true;
		}
	}
}
