/*
 * Builds a ring of plane clones around a point 4.5 units below this object. The clones are spaced
 * 360/n degrees apart and 7.5 units out, and each one spins about its own axis every frame.
 * RightRotate and LeftRotate turn this object by one slot step in 35 increments, one every 0.03
 * seconds. At the end of a step the rotation snaps to the exact step and the matching UIManager
 * arrow flag is set. SelfDestruction destroys every clone and then this object.
 */
using UnityEngine;

public class SelectPlaneCameraRenderTexture : MonoBehaviour
{
    
    private Transform _thisTransform;

    public  Transform[] planes;
    private Transform[] _instancePlanes;

    private int _planeNum;
    private float _angle;
    private float _turned;

    public float rotateSpeed = 10;
    void Start()
    {
        _thisTransform = transform;
        _planeNum = planes.Length;

        // For example, 6 planes give 60 degrees per slot.
        _angle = 360f / _planeNum;
        _instancePlanes = new Transform[_planeNum];
        

        for (int a = 0; a < _planeNum; a++)
        {
            _instancePlanes[a] = Instantiate(planes[a],_thisTransform.position - new Vector3(0,4.5f,0), Quaternion.identity) as Transform;
            // Rotating first points the clone's forward along its slot angle, so the world-space
            // Translate below places clone a at that angle, 7.5 units out.
            _instancePlanes[a].Rotate(Vector3.up,a * _angle);
            _instancePlanes[a].Translate(_instancePlanes[a].forward * 7.5f, Space.World);
        }
		selectPlaneIndex();
    }

    // Update is called once per frame
    void Update()
    {
        for (int a = 0; a < _planeNum; a++)
        {
            if (_instancePlanes[a]!=null)
            {
                _instancePlanes[a].Rotate(Vector3.up, Time.deltaTime  * rotateSpeed);
            }
        }
    }
    void RightRotate()
    {
        InvokeRepeating("RotateRight", 0,0.03f);
    }

    void RotateRight()
    {
        // With 60 degrees, each tick adds about 1.714. Because float sums can overshoot, the else
        // branch rotates back by the excess so the net turn is exactly _angle.
        if (_turned < _angle)
        {
            _thisTransform.Rotate(Vector3.up, _angle / 35);
            _turned += _angle / 35;
        }
        else
        {
            _thisTransform.Rotate(Vector3.up, -(_turned - _angle));
            _turned = 0;
            // The arrow flag is set to true only after the full step has finished.
            UIManager.rightArrowEnable = true;
            CancelInvoke("RotateRight");
        }
    }

    void LeftRotate()
    {
        InvokeRepeating("RotateLeft", 0,0.03f);
    }

    void RotateLeft()
    {
        if (_turned > -_angle)
        {
            _thisTransform.Rotate(Vector3.up, -_angle / 35);
            _turned -= _angle / 35;
        }
        else
        {
            // This mirrors the right turn and rotates forward by the overshoot past -_angle.
            _thisTransform.Rotate(Vector3.up, Mathf.Abs(-_angle - _turned));
            _turned = 0;
            UIManager.leftArrowEnable = true;
            CancelInvoke("RotateLeft");
        }
    }

    public void selectPlaneIndex()
    {
        // This turns 60 degrees per selected index, which matches the slot step only when there
        // are six planes.
        _thisTransform.Rotate(Vector3.up, GameObject.FindWithTag("Manager").GetComponent<UIManager>()._selectPlaneIndex * 60);
    }

    void SelfDestruction()
    {
        for (int a = 0; a < _instancePlanes.Length; a++)
        {
            DestroyObject(_instancePlanes[a].gameObject);
        }

        DestroyObject(gameObject);
    }
}
