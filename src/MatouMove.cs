/*
 * An enemy pair of cubes that, once in the lower 90% of the screen, split apart for 2 s, drift
 * backward while both spin, and explode after 10 s. countTime is both the start flag and the
 * timer: it stays zero until isScreen seeds it, and only after that does Update advance it. The
 * object also removes itself once it is below the screen, and on removal it destroys the lightning
 * object held by connectLinghting on the same GameObject.
 */
using UnityEngine;
public class MatouMove : MonoBehaviour
{
	public Transform[] cube;
	public GameObject explode;
	Transform thisTransform;
    float countTime;
    float speed;
    public float s=13;
    void Start()
    {
        thisTransform=transform;
        
        InvokeRepeating("isScreen", 0.1f, 0.5f);
        InvokeRepeating("DestroyObj", 5, 1);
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
                if (countTime != 0) { countTime += Time.deltaTime; }
                else { break; }
                    if (countTime != 0 && countTime < 2)
                    {
                        if (countTime < 0.5f)
                        {
                            // With s = 13, speed climbs to about 6.5 by 0.5 s, holds, then drops
                            // back to about zero between 1.5 s and 2 s; the two cubes move in
                            // opposite directions.
                            speed += Time.deltaTime * s;
                        }
                        if (countTime > 1.5f && countTime < 2)
                        {
                            speed -= Time.deltaTime * s;
                        }
                        cube[0].Translate(thisTransform.right * Time.deltaTime * speed);
                        cube[1].Translate(thisTransform.right * Time.deltaTime * -speed);
                    }
                    thisTransform.Translate(thisTransform.forward * -Time.deltaTime * 3);

                    cube[0].Rotate(thisTransform.right * -50 * Time.deltaTime);
                    cube[1].Rotate(thisTransform.right * -50 * Time.deltaTime);
                    if (countTime > 10) { destroyThis(); }
                break;
            case GameState.Pause:
                break;
            case GameState.LevelOver:
                break;
            case GameState.GameOver:
                break;
        }
        
	}
    void isScreen()
    {
        Vector3 point = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
        if (point.y > 0 && point.y < Screen.height * 0.9f)
        {
            CancelInvoke("isScreen");
            // Adding this frame's deltaTime is enough to make countTime nonzero, which starts
            // Update's timer.
            countTime += Time.deltaTime;
        }
    }
    public void destroyThis()
    {
        Destroy(gameObject);
        // Destroy is deferred to the end of the frame, so GetComponent still finds
        // connectLinghting here.
        Destroy(GetComponent<connectLinghting>().linghting);
        Instantiate(explode, cube[0].position, Quaternion.identity);
        Instantiate(explode, cube[1].position, Quaternion.identity);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Trigger1")
        {
            enabled = true;
        }
    }
}
