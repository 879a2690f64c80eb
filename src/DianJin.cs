/*
 * Shows a full-screen ad panel whenever UIManager.UIStated is UIState.ad, with a points result
 * drawn below it. SetWallStateOpen opens the panel: it remembers the current UI state, clears the
 * result and switches to the ad state. The close button returns to the remembered state. balance
 * and display are static, so other code can set them to choose the success or failure message, and
 * the install button hides the message again.
 */
using UnityEngine;

public class DianJin : MonoBehaviour
{
	/// <summary>
	/// Points last received: 0 after opening and -1 after either button is pressed; only a value
	/// above 0 draws the success texture and amount.
	/// </summary>
	public static int balance;

	public GUIStyle  _scoreFont;
	public Texture adView1;
	
	public Texture getSucceed;
	public Texture getFailed;

	public GUIStyle closeStyle;
	public GUIStyle installAppStyle;

	/// <summary>
	/// The result area is drawn only while this is true; nothing in this class sets it to true.
	/// </summary>
	public static bool display;
	/// <summary>
	/// Wall界面打开之前的界面状态 
	/// </summary>
	public static UIState wallOpen = UIState.GameStore;

	void Start () 
	{
	}
    
	void OnGUI()
	{ 
		if(UIManager.UIStated == UIState.ad)
		{
		    DisplayView1();	
		}
	}
	void DisplayView1()
	{
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), adView1);

		// Rectangles are screen fractions, e.g. on a 1000x600 screen the close button sits at
		// (826, 96) with size 95x33.6.
		if (GUI.Button(new Rect(Screen.width * 0.826f , Screen.height * 0.16f, Screen.width*0.095f, Screen.height * 0.056f),string.Empty,closeStyle))
		{	
            
            UIManager.UIStated = wallOpen;
			balance = -1;
		}

		if (GUI.Button(new Rect(Screen.width * 0.25f , Screen.height * 0.43f, Screen.width * 0.5f, Screen.height * 0.1f),string.Empty, installAppStyle))
		{
			
			balance = -1;
			display = false;
		}

		if(display)
		{
			// Zero and -1 both fall to the failure texture and message.
			if (balance > 0)
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.08f), getSucceed);
				GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.67f, Screen.width * 0.7f, Screen.height * 0.05f), " 刚刚获取了 " + balance + " 分 ", _scoreFont);
			}
			else
			{
				GUI.DrawTexture(new Rect(Screen.width * 0.3f, Screen.height * 0.55f, Screen.width * 0.4f, Screen.height * 0.08f), getFailed);
				GUI.Label(new Rect(Screen.width * 0.25f, Screen.height * 0.67f, Screen.width * 0.7f, Screen.height * 0.05f), " 请检查网络原因 ", _scoreFont);
			}
			
		}
	}
	
	public static void SetWallStateOpen()
	{
		// This must run before the state is set to ad below; otherwise wallOpen would hold ad and
		// closing would never leave the panel.
		wallOpen = UIManager.UIStated;
		display = false;
		balance = 0;
        UIManager.UIStated = UIState.ad;
	}
	
	void Update () 
	{

	}
}
