/*
 * Drives the camera rig during the Running state. It moves the rig forward every frame and shifts
 * it sideways to keep the player away from the screen edges, and it can also orbit a point or run
 * a four-second dip or climb. The movement commands only set flags and timers, and LateUpdate
 * reads them in order, so edge-following, orbit, dip and climb can overlap in one frame. The
 * player is looked up by tag, and nothing after the forward move runs until it is found.
 */
using UnityEngine;

/// <summary>
/// 控制系统
/// </summary>
public class Control : MonoBehaviour
{
    Transform thisTransform;
    public float ForwardSpeed = 3;
    /// <summary>
    /// Keeps the inspector ForwardSpeed from Start so that ControlRun can restore it after
    /// ControlStop or ControlRotate set it to zero.
    /// </summary>
    float forwardSpeed;
    GameObject _player;
    Transform _camera;
    /// <summary>
    /// Running total of sideways drift, used to keep edge-following within about 5 units either
    /// way.
    /// </summary>
    float _translate;
    bool  isRotate;
    Vector3 RotatePoint;
    float countTime;
    bool down;
    float downTime;
    float downSpeed;
    bool up;
    float upTime,upSpeed;
    void Start()
    {
        thisTransform = transform;
        forwardSpeed = ForwardSpeed;
        // _camera is the same transform as thisTransform, so sideways shifts move the whole rig.
        _camera = transform;
        isRotate = false;
    }
    void LateUpdate()
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                thisTransform.Translate(thisTransform.forward * Time.deltaTime * ForwardSpeed, Space.World);
                if (!this._player)
                {
                    _player = GameObject.FindGameObjectWithTag("Player");
                    return;
                }
                if (_player)
                {
                    Vector3 point = Camera.mainCamera.WorldToScreenPoint(_player.transform.position);
                    // The player counts as near an edge when it is inside the outer 15% of the
                    // screen width on either side; each such frame shifts the rig toward that edge
                    // at 15 units per second.
                    if (point.x < Screen.width * 0.15f)
                    {
                        if (this._translate > -5)
                        {
                            _translate -= Time.deltaTime * 15;
                            _camera.Translate(-thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);
                        }
                    }
                    if (point.x > Screen.width * 0.85f)
                    {
                        if (this._translate < 5)
                        {
                            _translate += Time.deltaTime * 15;
                            _camera.Translate(thisTransform.right.normalized * 15 * Time.deltaTime, Space.World);
                        }
                    }
                  
                }
                else return;
                if (isRotate)
                {
                    thisTransform.RotateAround(this.RotatePoint, Vector3.up, Time.deltaTime * 10);
                    if (Time.time - countTime < 4)
                    {
                        // For the first 4 s of an orbit the rig also closes 10% of its remaining
                        // distance to the point per second.
                        thisTransform.Translate((-thisTransform.position + this.RotatePoint) * Time.deltaTime * 0.1f, Space.World);
                    }
                }
                if (down)
                {
                    downTime += Time.deltaTime;
                    if (downTime < 1)
                    {
                        // Dip profile: speed grows by 20 per second for the first second, to about
                        // 20, holds until 3 s, falls back to about zero by 4 s, and after 4 s the
                        // dip ends with its state cleared.
                        downSpeed += Time.deltaTime * 20;
                    }
                    if (downTime >= 3 && downTime < 4)
                    {
                        downSpeed -= Time.deltaTime * 20;
                    }
                    if (downTime > 4)
                    {
                        down = false;
                        downSpeed = 0;
                        downTime = 0;
                    }
                    // The downward move is in local space and the forward move in world space.
                    thisTransform.Translate(Vector3.up * -downSpeed * Time.deltaTime);
                    thisTransform.Translate(thisTransform.forward * downSpeed * Time.deltaTime, Space.World);
                }
                if (up)
                {
                    upTime += Time.deltaTime;
                    if (upTime < 1)
                    {
                        upSpeed += Time.deltaTime * 20;
                    }
                    if (upTime >= 3 && upTime < 4)
                    {
                        upSpeed -= Time.deltaTime * 20;
                    }
                    if (upTime > 4)
                    {
                        up = false;
                        upSpeed = 0;
                        upTime = 0;
                    }
                    thisTransform.Translate(Vector3.up * upSpeed * Time.deltaTime);
                    thisTransform.Translate(thisTransform.forward * upSpeed * Time.deltaTime, Space.World);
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
    void ControlStop()//移动停止
    {
        this.ForwardSpeed = 0;
    }
    void ControlRun()
    {
        this.ForwardSpeed = this.forwardSpeed;
    }
    void ControlRotate(Vector3 point)
    {
        this.ForwardSpeed = 0;
        isRotate = true;
        RotatePoint = point;
        countTime = Time.time;
    }
    public void ControlDown()
    {
        down = true;
        downTime = 0;
    }
    public void ControlUp()
    {
        up = true;
        upTime = 0;
    }
}
