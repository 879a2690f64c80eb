/*
 * Builds a separate "Linghting" object whose mesh is a bolt stretched between two points, and
 * keeps its mesh and collider following those points while Running. The bolt is two crossed
 * strips, one widened along z and one along y. Each strip lists its triangles in both windings so
 * it shows from either side. Start also adds propeller and Linghting components and hands the
 * explode prefab to Linghting.flashLighting.
 */
using UnityEngine;

public class connectLinghting : MonoBehaviour
{
    
    public Transform[] linghtingPoint;
    public Material mat;
    public GameObject explode,linghting;//闪电
    void Start()
    {
       
        linghting = new GameObject("Linghting");
        // The new object sits at the origin, unrotated and unscaled, so world positions taken from
        // the points can serve directly as vertices.
        linghting.transform.position = Vector3.zero;
        linghting.AddComponent<MeshRenderer>();
        linghting.AddComponent<MeshFilter>();
        linghting.AddComponent<MeshCollider>();
        linghting.AddComponent<propeller>();
        linghting.AddComponent<Linghting>();
        Mesh mesh = new Mesh();
        Vector3[] vertices = new Vector3[8];
        vertices[0] = linghtingPoint[0].position + new Vector3(0, 0, 1);
        vertices[1] = linghtingPoint[0].position + new Vector3(0, 0, -1);
        vertices[2] = linghtingPoint[1].position + new Vector3(0, 0, 1);
        vertices[3] = linghtingPoint[1].position + new Vector3(0, 0, -1);
        vertices[4] = linghtingPoint[0].position + new Vector3(0, 1, 0);
        vertices[5] = linghtingPoint[0].position + new Vector3(0, -1, 0);
        vertices[6] = linghtingPoint[1].position + new Vector3(0, 1, 0);
        vertices[7] = linghtingPoint[1].position + new Vector3(0, -1, 0);
        mesh.vertices = vertices;
        Vector2[] uvVertices = new Vector2[8];
        // u runs across the strip and v along it, from 0 at the first point to 1 at the second.
        uvVertices[0] = new Vector2(1, 0);
        uvVertices[1] = new Vector2(0, 0);
        uvVertices[2] = new Vector2(1, 1);
        // The Vector3 converts implicitly to a Vector2, dropping z.
        uvVertices[3] = new Vector3(0, 1);
        uvVertices[4] = new Vector2(1, 0);
        uvVertices[5] = new Vector2(0, 0);
        uvVertices[6] = new Vector2(1, 1);
        uvVertices[7] = new Vector3(0, 1);
        mesh.uv = uvVertices;
        mesh.triangles = new int[] { 0,2,1,1,2,3,  0,1,2,1,3,2,  4,6,5,5,6,7,  4,5,6,5,7,6 };
        linghting.GetComponent<MeshFilter>().mesh = mesh;
        linghting.GetComponent<MeshRenderer>().material = mat;
        linghting.GetComponent<MeshCollider>().sharedMesh = mesh;
        linghting.GetComponent<Linghting>().flashLighting = explode;
    }
	
	// Update is called once per frame
    void Update()
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                Mesh mesh = linghting.GetComponent<MeshFilter>().mesh;
                Vector3[] vertices = new Vector3[8];
                // While Running, the z strip is half as wide as at Start: plus or minus 0.5
                // instead of 1.
                vertices[0] = linghtingPoint[0].position + new Vector3(0, 0, 0.5f);
                vertices[1] = linghtingPoint[0].position + new Vector3(0, 0, -0.5f);
                vertices[2] = linghtingPoint[1].position + new Vector3(0, 0, 0.5f);
                vertices[3] = linghtingPoint[1].position + new Vector3(0, 0, -0.5f);
                vertices[4] = linghtingPoint[0].position + new Vector3(0, 1, 0);
                vertices[5] = linghtingPoint[0].position + new Vector3(0, -1, 0);
                vertices[6] = linghtingPoint[1].position + new Vector3(0, 1, 0);
                vertices[7] = linghtingPoint[1].position + new Vector3(0, -1, 0);
                mesh.vertices = vertices;
                // The collider is replaced and pointed at the updated mesh each frame so that hits
                // follow the moving endpoints.
                DestroyImmediate(linghting.GetComponent<MeshCollider>());
                linghting.AddComponent<MeshCollider>();
                linghting.GetComponent<MeshCollider>().sharedMesh = mesh;
                break;
            case GameState.Pause:
                break;
            case GameState.LevelOver:
                break;
            case GameState.GameOver:
                break;
        }
	}
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Trigger1")
        {
            enabled=true;
        }
    }
}
