using UnityEngine;

public class TextrueMove : MonoBehaviour {
	//时间
	public float t;
	//运动速度
	public float u = -0.002f;
	public float v = -0.005f;
	
	//平铺范围
	public float scale = 1;
	
	//材质偏移
	Vector2 os = new Vector2(0f, 0f);
	
	void Update () 
	{
        if (Master.gameState != GameState.Running) return;
		//need to update UV mapping on object much faster to keep seemless
		t += Time.deltaTime;
		// Offsets only advance on frames where t exceeds 0.01 seconds, by all the time gathered in t.
		if (t > 0.01)
		{
			//update offsets
			os = new Vector2(os.x + (u * scale * t) * 60f, os.y + (v * scale * t) * 60f);
			renderer.material.SetTextureOffset("_MainTex", os);
			//reset timer
			t = 0;
		}
	}
}
