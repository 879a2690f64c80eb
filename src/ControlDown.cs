/*
 * A trigger that waits until its object appears on screen, then tells the object tagged "Control"
 * to start a dip. It clears PlaneMaster.powerType for 4 s, restores the saved type and then
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class ControlDown : MonoBehaviour
{
    Transform thisTransform;
    PowerType savedType;
    void Start()
    {
        thisTransform = transform;
        // Checks visibility twice a second, starting after half a second.
        InvokeRepeating("isScreen", 0.5f, 0.5f);
    }
    void isScreen()
    {
        Vector3 point = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
        if (point.y > 0 && point.y < Screen.height)
        {
            GameObject.FindWithTag("Control").SendMessage("ControlDown");
            CancelInvoke("isScreen");
            StartCoroutine("powerChange");
        }
    }
    IEnumerator powerChange()
    {
        savedType = PlaneMaster.powerType;
        PlaneMaster.powerType = PowerType.NULL;
        yield return new WaitForSeconds(4);
        // A trigger that started during another's wait found the type cleared; the other puts it
        // back.
        if (savedType != PowerType.NULL)
            PlaneMaster.powerType = savedType;
        Destroy(gameObject);
    }
}
