/*
 * A floating number label that appears near the player's screen position, drifts up and to the
 * right, and removes itself after DestroyTimes seconds of GameRun time. Its position is sampled
 * once with a random jitter of up to 20 pixels and then only moved by Update. OnGUI flips y
 * because GUI coordinates start at the top of the screen.
 */
using UnityEngine;

public class PropGUIGoldNum : MonoBehaviour
{
    private float delta;
    private	Vector3 point;
    private Transform player;
    public int Num;
    public float DestroyTimes = 1f;
    public Font font;
    private GUIStyle _fontStyle;
	// Use this for initialization
	void Start ()
    {
        this._fontStyle = new GUIStyle();
        this._fontStyle.font = font;
        this._fontStyle.normal.textColor = Color.yellow;
        // A negative y marks the position as not yet sampled, so the first GameRun OnGUI call
        // reads the player's position; a sample that lands below the screen is taken again.
        point = new Vector3(0, -1, 0);
        player = GameObject.FindWithTag("Player").transform;
	}
    void OnGUI()
    {
        switch (UIManager.UIStated)
        {
            case UIState.GameRun:
                if (this.player != null)
                {
                    if (point.y < 0)
                    {
                        point = Camera.mainCamera.WorldToScreenPoint(this.player.position);
                        point = new Vector3(point.x + Random.Range(-20f, 20f), point.y + Random.Range(-20f, 20f), 0);
                    }
                    GUI.Label(new Rect(point.x, Screen.height - point.y, Screen.width * 0.1f, Screen.height * 0.1f),
                        Num.ToString(), this._fontStyle);
                }
                else {
                    GUI.Label(new Rect(Screen.width * 0.5f, Screen.height * 0.5f, Screen.width * 0.1f, Screen.height * 0.1f),
                        Num.ToString(), this._fontStyle);
                }
                break;
            case UIState.Freshman:
                break;
            case UIState.GameOver:
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        switch (UIManager.UIStated)
        {
            case UIState.GameRun:
                // The timer only runs in GameRun, so other UI states keep the label alive.
                delta += Time.deltaTime;
                point = new Vector3(point.x + Time.deltaTime * 10f, point.y + Time.deltaTime * 10f, 0);
                if (delta > this.DestroyTimes)
                {
                    DestroyObject(gameObject);
                }
                break;
            case UIState.Freshman:
                break;
            case UIState.GameOver:
                break;
        }
	
	}
}
