/*
 * Works like the dip trigger but sends ControlUp: once on screen it starts a climb on the object
 * tagged "Control". It holds PlaneMaster.powerType at NULL for 4 s, puts the saved type back and
 * removes itself.
 */
using UnityEngine;
using System.Collections;

public class ControlUp : MonoBehaviour
{
    Transform thisTransform;
    PowerType savedType;
    void Start()
    {
        thisTransform = transform;
        InvokeRepeating("isScreen", 0.5f, 0.5f);
    }
    void isScreen()
    {
        Vector3 point = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
        // On screen means a vertical screen position strictly between 0 and the screen height.
        if (point.y > 0 && point.y < Screen.height)
        {
            GameObject.FindWithTag("Control").SendMessage("ControlUp");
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
