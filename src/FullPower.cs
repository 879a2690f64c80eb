/*
 * Pickup that, once the player enters its trigger, slides toward the player and applies one effect
 * chosen by the value of t when it comes within 3 units. OnTriggerEnter only records the target;
 * Update moves the pickup and applies the effect, and isStart makes sure the effect is applied
 * just once. The maxpower branch acts and destroys the object at once. The other branches store
 * the current skill level, set it to 5, and start a coroutine that calls the matching PlaneMaster
 * method, waits, puts the level back and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class FullPower : MonoBehaviour {

	private Transform thisTransform;
	private Rect r;
	private Transform _planeTransform = null;	//飞机的位置
	public type t;
	private int savedLevel;
	private bool isStart = false;
	
	public float moveSpeed = 15;
	
	
	// Use this for initialization
	void Start () {
		_planeTransform = null;
		r = new Rect(0, 0, Screen.width, Screen.height);
		thisTransform = transform;
		thisTransform.Rotate(Vector3.right, 70);
		// Starts at once and repeats every 3 seconds; r holds the screen rectangle captured in
		// Start.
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
				// Only x and z move toward the plane, each by at most moveSpeed * deltaTime (15 *
				// 0.02 = 0.3 units in a 0.02 s frame), while y is snapped to the plane's height.
				thisTransform.position = new Vector3(Mathf.MoveTowards(thisTransform.position.x, _planeTransform.position.x, moveSpeed * Time.deltaTime), _planeTransform.position.y, 
				                                     Mathf.MoveTowards(thisTransform.position.z, _planeTransform.position.z, moveSpeed * Time.deltaTime));

				if(Mathf.Abs((_planeTransform.position - thisTransform.position).magnitude) < 3 && !isStart)
				{
					switch(t)
					{
					case type.maxpower:
						GameObject.FindWithTag("Manager").GetComponent<PlaneMaster>().PowerLevelFullPower();
						UIManager.showMaxPower = true;
						Destroy(this.gameObject);
						break;
					case type.fensheng:
						savedLevel = SavedLevel(PlaneMaster.SkillFission);
						PlaneMaster.SkillFission = 5;
						
						StartCoroutine("fensheng");
						UIManager.showFensheng = true;
						break;
					case type.daodan:
						savedLevel = SavedLevel(PlaneMaster.SkillElectronicInterference);
						PlaneMaster.SkillElectronicInterference = 5;
						StartCoroutine("daodan");
						UIManager.showDaodan = true;
					break;
					case type.wudi:
						savedLevel = SavedLevel(PlaneMaster.SkillShield);
						PlaneMaster.SkillShield = 5;
						StartCoroutine("wudi");
						UIManager.showWudi = true;
						break;
					}
					
					// Set after any branch so later frames inside the 3-unit range do not apply
					// the effect again while the coroutine is still waiting.
					isStart = true;
				}	

				// A dead plane stops the pursuit; a later trigger entry can set the target again.
				if(PlaneMaster.planeState == PlaneState.PlaneDead)
					_planeTransform = null;
			}
			break;
		}
	}
	
	/// <summary>
	/// The level to put back: a pickup of the same type that is still running has raised it
	/// already, so the level that pickup saved is taken.
	/// </summary>
	int SavedLevel(int level)
	{
		// Example: SkillFission is 2 and pickup A saves 2 and sets 5. Pickup B arrives before A
		// restores, reads 5, but takes A's saved 2, so both restore 2.
		foreach(FullPower other in FindObjectsOfType<FullPower>())
		{
			if(other != this && other.t == t && other.isStart)
				return other.savedLevel;
		}
		return level;
	}
	
	IEnumerator fensheng()
	{
		PlaneMaster.Fission();
		yield return new WaitForSeconds(0.1f);
		PlaneMaster.SkillFission = savedLevel;		//重置为原指
		Destroy(this.gameObject);
	}
	
	IEnumerator daodan()
	{
		PlaneMaster.ElectronicInterference();
		yield return new WaitForSeconds(1.1f);
		PlaneMaster.SkillElectronicInterference = savedLevel;		//重置为原指
		Destroy(this.gameObject);
	}
	
	IEnumerator wudi()
	{
		PlaneMaster.Shield();
		yield return new WaitForSeconds(0.1f);
		PlaneMaster.SkillShield = savedLevel;
		Destroy(this.gameObject);
	}
	
	IEnumerator OutScreenDestroy()
	{
		Vector3 v = Camera.main.WorldToScreenPoint(thisTransform.position);
		if(!r.Contains(v))
		{
			yield return new WaitForSeconds(15);
			CancelInvoke("OutScreenDestroy");
			DestroyObject(this.gameObject);
		}
	}
	
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			_planeTransform = other.transform;
		}
	}
}
