/*
 * In Awake, activates managerCN when the system language is Chinese and managerEN otherwise;
 * neither object is deactivated.
 */
using UnityEngine;

public class Language : MonoBehaviour
{
	public GameObject managerCN;
	public GameObject managerEN;

	void Awake()
	{
		if (Application.systemLanguage.ToString() == "Chinese")
		{

		    managerCN.active = true;
		}
		else
		{
		    managerEN.active = true;
		}
	}

}
