/*
 * Moves the player's plane each frame according to the global game state and
 * PlaneMaster.planeState, steering it toward a screen-space target point taken from mouse or touch
 * input. During fly-in and invincibility the body blinks, and after a set time each phase moves
 * the state on: fly-in becomes invincible after 1.5 s, and invincible becomes war after 3 s. On
 * death the plane falls and rolls for half a second, explodes, destroys itself, and then either
 * respawns through PlaneMaster or ends the game.
 */
using UnityEngine;

public class PlaneCtrl : MonoBehaviour {

	private Transform thisTransform;
	private float _rotateSpeed;
	private float _angle;
	private float _lastAngle;
	public GameObject body;
	public GameObject explodeParticle;
	
	/// <summary>
	/// Pixel position the plane steers toward; starts at mid-width and 20% height, and only Ctrl
	/// changes it afterwards.
	/// </summary>
	private Vector2 _targetPoint;
	/// <summary>
	/// Set once a press lands in the steering band (above 10% of height and below 88% of height
	/// minus 75 px); cleared on release.
	/// </summary>
	private bool firstPress = false;
	/// <summary>
	/// While set, input doesn't move the target; a press whose first contact is in the bottom tenth
	/// sets it, and dragging back into the band clears it.
	/// </summary>
	private bool stopTouch = false;
	/// <summary>
	/// Once the mouse has been seen down, frames without a moving touch no longer reset the press
	/// flags, which leaves release handling to the mouse branch.
	/// </summary>
	private bool windows = false;
	private Touch touch;
	public float moveSpeed = 30;
	/// <summary>
	/// Seconds spent in the current timed phase; shared by IntoScreen, Invincible and PlaneDead,
	/// and reset at each hand-off.
	/// </summary>
	private float _countTime;
	/// <summary>
	/// Frame counter driving the blink cycle.
	/// </summary>
	private int _enabledTime;
	private float _planeAngle;

	// Use this for initialization
	void Start () {
		thisTransform = transform;
		_rotateSpeed = 0.04f;
		_targetPoint.x = Screen.width * 0.5f;
		_targetPoint.y = Screen.height * 0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		switch(Master.gameState) {
		
		case GameState.Ready:
			break;
		
		case GameState.Running:
			switch(PlaneMaster.planeState) {
			
			case PlaneState.PlaneIntoScreen:
				IntoScreen();
				break;
			
			case PlaneState.PlaneInvincible:
				Ctrl();
				Invincible();
				break;
			
			case PlaneState.PlaneWar:
				Ctrl();
				break;
			
			case PlaneState.PlaneShield:
				Ctrl();
				break;
			
			case PlaneState.PlaneDead:
				PlaneDead();
				break;
			}
			break;
			
		case GameState.Pause:
			break;
			
		case GameState.LevelOver:
			break;
			
		case GameState.GameOver:
			break;
		}
	
	
	
	}
	
	private void Ctrl() {
		
		// Steering freezes while the UI is paused, leaving position and bank as they are.
		if(UIManager.UIStated==UIState.GamePause) {
			return;
		}
		
		if(Input.GetMouseButton(0)) {
			windows = true;
			if(Input.mousePosition.y>Screen.height*0.0f) {
				// The top strip is ignored; on a 1080 px screen, input counts only below
				// 1080*0.88-75 = 875.4 px.
				if(Input.mousePosition.y<Screen.height*0.88f-75) {
					if(Input.mousePosition.y>Screen.height*0.1f) {
						if(Input.mousePosition.y<Screen.height*0.88f-75) {
							stopTouch = false;
						}
					}
					if(!firstPress) {
						if(Input.mousePosition.y>Screen.height*0.1f) {
							if(Input.mousePosition.y<Screen.height*0.88f-75) {
								firstPress = true;
							}
						}
						if(Input.mousePosition.y<Screen.height*0.1f) {
							stopTouch = true;
						}
						
					}
					if(!stopTouch) {
						_targetPoint.x = Input.mousePosition.x;
						// Low presses aim 10% of the height above the finger so the plane isn't
						// hidden under it. With height 1000, a press at 300 targets 400, while one
						// at 700 (not below 675) targets 700.
						if(Input.mousePosition.y < Screen.height*0.75f-75) {
							_targetPoint.y = Input.mousePosition.y + Screen.height*0.1f;
						}else {
							_targetPoint.y = Input.mousePosition.y;
						}
					}
				}
			}
		}else {
			firstPress = false;
			stopTouch = false;
		}
		
		// Touch is read only on Moved frames, so a finger that stays still keeps the previous
		// target.
		if(Input.touchCount>0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
			touch = Input.GetTouch(0);
			if(touch.position.y>Screen.height*0.0f) {
				if(touch.position.y<Screen.height*0.88f-75) {
					if(touch.position.y>Screen.height*0.1f)	{
						if(touch.position.y<Screen.height*0.88f-75) {
							stopTouch = false;
						}
					}
					if(!firstPress) {
						if(touch.position.y>Screen.height*0.1f) {
							if(touch.position.y<Screen.height*0.88f-75) {
									firstPress = true;
							}
						}
						if(touch.position.y<Screen.height*0.1f) {
							stopTouch = true;
						}
						
					}
					if(!stopTouch) {
						_targetPoint.x = touch.position.x;
						if(touch.position.y < Screen.height*0.75f-75) {
							_targetPoint.y = touch.position.y + Screen.height*0.1f;
						}else {
							_targetPoint.y = touch.position.y;
						}
						if(_targetPoint.y > Screen.height) {
							_targetPoint.y = Screen.height;
						}
					}
				}
			}
		}else {
			if(!windows) {
				firstPress = false;
				stopTouch = false;
			}
		}
		
		Vector3 planeS = Camera.mainCamera.WorldToScreenPoint(this.transform.position);

		Vector3 forceVector = new Vector3();
		// Offsets are fractions of screen size times _rotateSpeed. For example, a target 200 px
		// right of the plane on an 800 px wide screen gives z = -0.04*0.25 = -0.01.
		forceVector.x = _rotateSpeed * ((_targetPoint.y-planeS.y)/Screen.height);
		forceVector.z = -_rotateSpeed * ((_targetPoint.x-planeS.x)/Screen.width);
		forceVector.y = 0;

		// The bank angle is the horizontal offset fraction times 200 degrees. For example, 0.25 of
		// the width gives 50 degrees, and the value is capped at 80 either way.
		_angle = (_targetPoint.x-planeS.x)/Screen.width*50*4;
		
		if(_angle>80) {
			_angle = 80;
		}
		if(_angle<-80) {
			_angle = -80;
		}
		
		// Rolling into a larger bank slerps at rate 20, and easing back toward level uses 10, so
		// the plane banks faster than it levels out.
		if(Mathf.Abs(_angle)>Mathf.Abs(_lastAngle)) {
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,Quaternion.Euler(thisTransform.rotation.eulerAngles.x,thisTransform.rotation.eulerAngles.y,-_angle),Time.deltaTime*20);
		}else {
			thisTransform.rotation = Quaternion.Slerp(thisTransform.rotation,Quaternion.Euler(thisTransform.rotation.eulerAngles.x,thisTransform.rotation.eulerAngles.y,-_angle),Time.deltaTime*10);
		}
		
		// Sideways motion uses the parent's right axis, so the bank doesn't tilt it. The *60
		// scales speed to a 60 fps baseline: a quarter-screen offset at moveSpeed 30 moves
		// 0.01*30*60 = 18 units per second.
		thisTransform.position += -thisTransform.parent.right * forceVector.z*moveSpeed*Time.deltaTime*60 ;
		thisTransform.position += thisTransform.forward * forceVector.x*moveSpeed*Time.deltaTime*60 ;
		
		// Lets the next frame tell whether the bank is growing; PlaneDead also reads the sign of
		// _angle to pick its roll side.
		_lastAngle = _angle;
		
	}
	
	/// <summary>
	/// Flies forward at 15 units per second while blinking: the counter runs 1 to 8, and the body
	/// is hidden on counts 6 and 7. When accumulated time passes 1.5 s, the body is shown and both
	/// counters reset before the invincible phase.
	/// </summary>
	public void IntoScreen() {
		_countTime += Time.deltaTime;
		_enabledTime++;
		
		thisTransform.Translate(thisTransform.forward*Time.deltaTime*15,Space.World);
		
		if(_enabledTime > 5)
		{
			body.renderer.enabled = false;
		}
		
		if(_enabledTime > 7)
		{
			body.renderer.enabled = true;
			_enabledTime = 0;
		}
		
		if(_countTime > 1.5f) {
			PlaneMaster.planeState = PlaneState.PlaneInvincible;
			body.renderer.enabled = true;
			_countTime = 0;
			_enabledTime = 0;
		}	
	}

	/// <summary>
	/// Runs alongside Ctrl, so the plane can steer while blinking; after 3 s it switches to
	/// PlaneWar, the only state in which ApplyDamage lowers health.
	/// </summary>
	public void Invincible() {
		_countTime += Time.deltaTime;
		_enabledTime++;
		
		if(_enabledTime > 5)
		{
			body.renderer.enabled = false;
		}
		
		if(_enabledTime > 7)
		{
			body.renderer.enabled = true;
			_enabledTime = 0;
		}
		
		if(_countTime > 3) {
			PlaneMaster.planeState = PlaneState.PlaneWar;
			body.renderer.enabled = true;
			_countTime = 0;
			_enabledTime = 0;
		}	
	}
	
	/// <summary>
	/// Rolls toward a 90-degree bank on the side of the last _angle, sinks at 20 units per second
	/// and drifts along the parent's forward at 10. After 0.5 s it explodes; Destroy takes effect
	/// at the end of the frame, so the respawn or game-over steps below still run.
	/// </summary>
	public void PlaneDead() {
		_countTime += Time.deltaTime;
		if(_planeAngle < 90) {
			_planeAngle += Time.deltaTime*30;
		}
		
		if(_angle <0) {
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(60,0,90),Time.deltaTime);
		}else {
			thisTransform.rotation = Quaternion.Lerp(thisTransform.rotation,Quaternion.Euler(60,0,-90),Time.deltaTime);
		}
		
		thisTransform.Translate(-Vector3.up * Time.deltaTime * 20,Space.World);
		thisTransform.Translate(thisTransform.parent.forward * Time.deltaTime * 10,Space.World);
		
		if(_countTime > 0.5f) {
			Instantiate(this.explodeParticle,thisTransform.position,Quaternion.identity);
			Destroy(gameObject);
			PlaneMaster.planeState = PlaneState.PlaneDeadNull;
			// With the starting five lives, deaths one to five respawn with full health and zero
			// cooldown, and the sixth finds Life at 0 and loads the game-over scene.
			if(PlaneMaster.LifeDown()) {
				PlaneMaster.Health = PlaneMaster.MAXHEALTH;
				PlaneSkill.coolDown = 0;
				PlaneMaster.PlaneBirth();
			}else {
				UIManager.UIStated = UIState.GameOver;
				Master.gameState = GameState.GameOver;
				Application.LoadLevel ("LevelNull");
			}
		}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Enemy") {
			// Deals 10 damage at the default MAXHEALTH of 100; outside PlaneWar, ApplyDamage
			// ignores it.
			PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH*0.1f));
		}
		
		
	}
}
