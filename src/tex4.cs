/*
 * Animates a 2x2 texture sheet during play, moving one cell every 0.1 seconds and wrapping after
 * four.
 */
using UnityEngine;

public class tex4 : MonoBehaviour 
{
	Material mat;
	int index;
	float t;
	
	//材质贴图
	void Start()
	{
		mat = renderer.material;
		mat.mainTextureScale = new Vector2 (0.5f, 0.5f);
	}
	
	void Update()
	{
		if (Master.gameState != GameState.Running) return;
		t += Time.deltaTime;
		if (t > 0.1f)
		{
			index ++;
			if (index > 3)
			{
				index = 0;
			}
			t = 0;
		}
		
		// Index 0 to 3 gives offsets (0,0.5), (0.5,0.5), (0,0) and (0.5,0), so the top row plays
		// before the bottom.
		mat.mainTextureOffset = new Vector2(index % 2 * 0.5f, 0.5f - ((index / 2) * 0.5f));
	}
}
