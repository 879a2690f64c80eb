/*
 * A spinning box enemy that takes hits until its health drops below zero, then explodes and leaves
 * an award. It also damages the player on contact and removes itself once it is more than 20
 * pixels below the screen.
 */
using UnityEngine;

public class cube : MonoBehaviour
{
    public int blood = 40;
    public GameObject awardPrefab;//奖品
    public GameObject explode;
    Transform thisTransform;
    MaterialFlash matF;
    void Start()
    {
        thisTransform=transform;
        matF = gameObject.GetComponent<MaterialFlash>();
        thisTransform.tag = "Enemy";
        thisTransform.GetChild(0).renderer.enabled = true;
        InvokeRepeating("DestroyObj", 5, 1);
        // Health is scaled by Master.facilityValue and truncated; for example, 40 times 1.5 gives
        // 60.
        blood = (int)(Master.facilityValue * blood);
    }
    void DestroyObj()//销毁游离物体
    {
        if (Camera.mainCamera.WorldToScreenPoint(thisTransform.position).y < -20)
        {
            Destroy(gameObject);
        }
    }
	void Update ()
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                thisTransform.Rotate(Vector3.up * Time.deltaTime*30);
                break;
            case GameState.Pause:
                break;
            case GameState.LevelOver:
                break;
            case GameState.GameOver:
                break;
        }
	}
    void ApplyDamage(int damage)
    {
        blood -= damage;
        matF.Flash();
        // The test is strictly below zero: with 40 health, a 40-point hit leaves 0 and the cube
        // survives until the next hit.
        if (blood < 0)
        {
            Destroy(gameObject);
            Instantiate(explode, thisTransform.position, Quaternion.identity);
            Instantiate(awardPrefab, thisTransform.position, Quaternion.identity);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            // Two percent of maximum health, truncated; for example, 1000 gives 20.
            PlaneMaster.ApplyDamage((int)(PlaneMaster.MAXHEALTH * 0.02f));//受到伤害
            Instantiate(explode, thisTransform.position, Quaternion.identity);
            Destroy(gameObject);
        }
        if (other.tag == "Trigger1")
        {
            enabled = true;
        }
    }
}
