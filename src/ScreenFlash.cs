/*
 * Full-screen flash effect. Flash only raises a flag; Update then shows the renderer, grows it
 * from a 0.01 scale, and hides and resets it once more than 0.9 seconds have passed.
 */
using UnityEngine;

public class ScreenFlash : MonoBehaviour {
	private Renderer render;

	private bool _isFlash = false;
	private float _time = 0;
	private Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
		render = renderer;
		render.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(_isFlash)
		{
			if(render.enabled == false)
			{
				render.enabled = true;
				thisTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
			}
			// Growth is proportional to the current scale, so it speeds up; over about 0.9 s the
			// scale ends near 81.
			thisTransform.localScale += thisTransform.localScale * Time.deltaTime * 10;
			_time += Time.deltaTime;
			if(_time > 0.9f)
			{
				_isFlash = false;
				_time = 0;
				thisTransform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
				render.enabled = false;
			}
		}
	}
	
	public void Flash()
	{
		// Calling this again during a flash neither restarts the timer nor the scale.
		_isFlash = true;
	}
}
