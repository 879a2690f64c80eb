/*
 * When the player enters the trigger, spawns flashLighting at the player and deals 2% of
 * PlaneMaster.MAXHEALTH, truncated to int, so a MAXHEALTH of 1000 costs 20.
 */
using UnityEngine;

public class Linghting : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public GameObject flashLighting;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			Instantiate(flashLighting, other.transform.position, Quaternion.identity);
			
			PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH * 0.02f));
		}
	}
}
