/*
 * Shows one tile of a sprite-sheet texture chosen by index, and turns the given transform to face
 * the main camera every frame.
 */
using UnityEngine;

public class LightPlan : MonoBehaviour {
    public int index;
    public Transform _thisTransform;
    public int uvAnimationTileX = 4;//列数
    public int uvAnimationTileY = 1;//行数
    void Start()
    {
        Vector2 size = new Vector2(1.0f / uvAnimationTileX, 1.0f / uvAnimationTileY);
        int col = index % uvAnimationTileX;
        int row = index / uvAnimationTileX;
        // Example with 4 by 1 tiles and index 2: size is (0.25, 1), col is 2, row is 0, and the
        // offset is (0.5, 0).
        Vector2 offset = new Vector2(col * size.x, 1.0f - size.y - row * size.y);
        renderer.material.SetTextureOffset("_MainTex", offset);
        renderer.material.SetTextureScale("_MainTex", size);
    }
    void Update()
    {
        _thisTransform.LookAt(Camera.main.transform.position);
    }
}
