/*
 * Each frame, sets Time.timeScale from the static gameState: 0 while paused or while Ready during
 * loading, and 1 otherwise. Awake copies the inspector prefabs into static fields here and in
 * PlaneMaster, and resets the plane state. accum and frames are counted per frame and cleared
 * every 4.5 seconds.
 */
using UnityEngine;

public class Master : MonoBehaviour
{
	
	public static GameState gameState;
    public static GameLevel gamelevel;
   
	public static GameObject exploed;
	public static GameObject exploedSound;

	public GameObject exploed1;
	public GameObject exploedSound1;

	public GameObject[] p;
    public GameObject miss;

    public static float facilityValue = 1;

    private float accum = 0.0f;
	private float timeleft;

    float frames = 0;
	void Awake () 
	{
        // Static copies let other classes reach these objects without a reference to this
        // component.
        exploed = exploed1;
		exploedSound = exploedSound1;
		
		PlaneMaster.plane = p;
        PlaneMaster.miss = miss;
        PlaneMaster.planeState = PlaneState.PlaneNull;
	}
	
	void Update () 
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// timeleft starts at 0, so the first frame already resets the window to 4.5 seconds.
		if( timeleft <= 0.0 )
		{
			timeleft = 4.5f;
			accum = 0.0f;
			frames = 0;
		}
		
		// Any other state leaves timeScale unchanged from the previous frame.
		switch (gameState) 
		{
		
			case GameState.Ready:
			                    
				if(UIManager.UIStated == UIState.Loading)
				{
					Time.timeScale = 0;
				}
				else
				{
					Time.timeScale = 1;	
				}
				
				break;
		
			case GameState.Running:
				
				Time.timeScale = 1;
				
				break;
			
			case GameState.Pause:
				
				Time.timeScale = 0;
				
				break;
		}
	}
}
