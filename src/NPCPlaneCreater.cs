using UnityEngine;

/// <summary>
/// Enemy plane spawner; changeBlood sets the health of the planes it makes.
/// </summary>
public class NPCPlaneCreater : MonoBehaviour
{
	public int blood;
}
