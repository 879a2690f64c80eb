/*
 * From 40 seconds after Start, checks every 2 seconds whether this object has come below the
 * screen's top edge, then stops and tells the Manager object once.
 */
using UnityEngine;

public class LevelOver : MonoBehaviour {

	private Transform thisTransform;
	
	void Start ()
	{
		thisTransform = transform;
		
		InvokeRepeating("InScreen",40,2);
	}
	
	void  InScreen ()
	{
		// The y value is in pixels from the bottom, so anything under Screen.height, including
		// below the screen, counts.
		if( Camera.main.WorldToScreenPoint(thisTransform.position).y < Screen.height)
		{
			CancelInvoke("InScreen");
			GameObject.FindWithTag("Manager").SendMessage("LevelOver");
		}
	}
}
