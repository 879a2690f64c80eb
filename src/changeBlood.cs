/*
 * Copies a into blood on every NPCPlaneCreater found on objects tagged "npcCreate", and b into
 * tankBlood on every CreateNpcTank tagged "npcCreate1".
 */
using UnityEngine;

public class changeBlood : MonoBehaviour 
{
	//修改的血量 值
	public int a,b;
	
	/// <summary>
	/// FindGameObjectsWithTag returns only active objects, so creators spawned later keep their own
	/// values.
	/// </summary>
	void Awake()
	{
		GameObject[] obj = GameObject.FindGameObjectsWithTag("npcCreate");
		
		for (int i = 0; i < obj.Length; i++)
		{
			NPCPlaneCreater script = obj[i].GetComponent<NPCPlaneCreater>();
			// Tagged objects without the component are skipped.
			if (script)
			{
				script.blood = a;
			}			
		}
		
		obj = GameObject.FindGameObjectsWithTag("npcCreate1");
		
		for (int i = 0; i < obj.Length; i++)
		{
			CreateNpcTank script = obj[i].GetComponent<CreateNpcTank>();
			if (script)
			{
				script.tankBlood = b;
			}			
		}
	}
}
