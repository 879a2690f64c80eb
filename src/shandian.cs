/*
 * Blinks its renderer during play: visible for renderTime seconds, then hidden for noRenderTime
 * seconds. While it is visible, a player entering its trigger spawns flashLighting and loses a
 * fifth of PlaneMaster.MAXHEALTH.
 */
using UnityEngine;

public class shandian : MonoBehaviour 
{
    public float countTime;
    public GameObject flashLighting;
   
    
    
    public float renderTime = 1f, noRenderTime = 1f;
    bool render = true;

    // Update is called once per frame
    void Update()
	{
        if (Master.gameState != GameState.Running) return;

        // countTime starts from its inspector value, so the first visible phase lasts that long.
        countTime -= Time.deltaTime;

        if (render)
        {            
            if (countTime < 0f)
            {
                countTime = noRenderTime;
                render = false;
                renderer.enabled = false;
            }
        }
        else
        {
            if (countTime < 0f)
            {
                countTime = renderTime;
                render = true;
                renderer.enabled = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" && render)
        {
            Instantiate(flashLighting, other.transform.position, Quaternion.identity);
            // For example, MAXHEALTH 100 deals 20 damage, and the int cast drops any fraction.
            PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH * 0.2f));
        }
    }
}
