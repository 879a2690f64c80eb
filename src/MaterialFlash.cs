/*
 * Tints the first material of each body's renderer red (Flash) or yellow (MissFlash) for 0.1
 * seconds, then sets it back to white. Both share the _isFlash flag, so only one tint runs at a
 * time and a call made during a tint is ignored. The flag clears only when the coroutine restores
 * white.
 */
using UnityEngine;
using System.Collections;

public class MaterialFlash : MonoBehaviour
{
	

	public Transform[] body;
	Renderer[] myRenderer;

	private bool _isFlash;

	// Use this for initialization
	void Start () 
	{
		// body must be filled in the inspector before Start, since renderers are cached only once
		// here.
		myRenderer = new Renderer[body.Length];
		
		for(int a = 0; a < body.Length;a++)
		{
			myRenderer[a] = body[a].renderer;
		}
		
		_isFlash = false;
	}
	
	public void Flash()
	{
		if(!_isFlash)
		{
		    _isFlash = true;
            
		    StartCoroutine("FlashChange");
		}
	}

	IEnumerator FlashChange()
	{
		for (int a = 0; a < myRenderer.Length; a++)
		{
			// Reading materials gives this renderer its own material instances, so other objects
			// that share the material keep their colour.
			myRenderer[a].materials[0].SetColor("_Color",Color.red);
		}
		
		// WaitForSeconds uses scaled time, so while timeScale is 0 the tint stays until the game
		// resumes.
		yield return new WaitForSeconds(0.1f);
		
		for(int a = 0; a < myRenderer.Length; a++)
		{
			myRenderer[a].materials[0].SetColor("_Color",Color.white);
		}

		_isFlash = false;
	}

	public void MissFlash()
	{
		if (!_isFlash)
		{
		    _isFlash = true;

			StartCoroutine("MissFlashYellow");
		}
	}

	IEnumerator MissFlashYellow()
	{
		for (int a = 0; a < myRenderer.Length; a++)
		{
			myRenderer[a].materials[0].SetColor("_Color",Color.yellow);
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for (int a = 0; a < myRenderer.Length; a++)
		{
			myRenderer[a].materials[0].SetColor("_Color",Color.white);
		}

		_isFlash = false;
	}
}
