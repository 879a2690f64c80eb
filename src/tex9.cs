using UnityEngine;

public class tex9 : MonoBehaviour 
{
	Material mat;
	int index;
	float t;
	
	//材质贴图
	void Start()
	{
		mat = renderer.material;
		// Each frame takes a ninth of the texture as a 3x3 grid.
		mat.mainTextureScale = new Vector2(0.333f, 0.333f);
	}
	
	void Update()
	{
		if (Master.gameState != GameState.Running) return;
		t += Time.deltaTime;
		if (t > 0.05f)
		{
			index ++;
			if (index > 8)
			{
				index = 0;
			}
			t = 0;
		}
		
		// Column is index % 3 and row is index / 3 from the top, so index 4 gives offset (0.333, 0.333).
		mat.mainTextureOffset = new Vector2(index % 3 * 0.333f, 0.666f - (index / 3 * 0.333f));
	}
}
