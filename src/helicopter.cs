/*
 * An enemy helicopter that waits until it is in the lower 80% of the screen. It then climbs and
 * backs away for 4 s, and from 4 s to 6 s it slows, raises its plane material's alpha and gets the
 * Enemy tag. After 6 s it stops moving. Damage flashes the material, and once health reaches zero
 * the helicopter is removed with an explosion.
 */
using UnityEngine;

public class helicopter : MonoBehaviour
{
    public int blood = 50;//血量
    public GameObject plane, explode;//材质，爆炸
    Material mat;//材质
    Transform thisTransform;//变换组件
    /// <summary>
    /// Set once by isscreen and never cleared, it starts the flight timer in Update.
    /// </summary>
    bool isScreen;
    float countTime;
    float riseSpeed;
    float backSpeed, aphla;
    MaterialFlash matF;//材质闪烁组件实例
    void Start()
    {
        thisTransform = transform;
        InvokeRepeating("isscreen", 0.1f, 0.5f);
        mat = plane.renderer.material;
        matF=GetComponent<MaterialFlash>();
    }
    void Update()
    {
        switch (Master.gameState)
        {
            case GameState.Ready:
                break;
            case GameState.Running:
                if (isScreen)
                {
                    countTime += Time.deltaTime;
                    // During the first 4 s riseSpeed climbs by 30 per second until it passes 30,
                    // about one second of ramp, while moving back at a fixed 25.
                    if (countTime > 0 && countTime < 4)
                    {
                        if (riseSpeed < 30)
                        {
                            riseSpeed += Time.deltaTime * 30;
                            backSpeed = 25;
                        }

                       
                        thisTransform.Translate(thisTransform.up * riseSpeed * Time.deltaTime);
                        thisTransform.Translate(thisTransform.forward * -25 * Time.deltaTime);
                    }
                    if (countTime >= 4 && countTime < 6)
                    {
                        if (riseSpeed > 0)
                        {
                            // Rise speed falls by 25 per second from about 30 and stops near zero
                            // around 5.2 s; back speed falls by 15 per second from 25 and stops
                            // near zero around 5.7 s.
                            riseSpeed -= Time.deltaTime * 25;
                        }
                        if (backSpeed > 0)
                        {
                            backSpeed -= Time.deltaTime * 15;
                        }
                        // Alpha grows by 0.5 per second from zero, reaching about 1 by 6 s.
                        aphla += Time.deltaTime*0.5f;
                        mat.SetColor("_Color", new Color(1, 1, 1, aphla));
                        thisTransform.Translate(thisTransform.up * riseSpeed * Time.deltaTime);
                        thisTransform.Translate(thisTransform.forward * -backSpeed * Time.deltaTime);
                        if (tag != "Enemy")//计时器倒计时时添加伤害属性
                        {
                            tag = "Enemy";
                        }
                    }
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
    void isscreen()//判断物体是否在屏幕内
    {
        Vector3 point = Camera.mainCamera.WorldToScreenPoint(thisTransform.position);
        if (point.y > 0 && point.y < Screen.height*0.8f)
        {
            CancelInvoke("isscreen");
            isScreen = true;
        }
    }
    void ApplyDamage(int damage)
    {
        blood -= damage;//血量递减
        matF.Flash();//闪烁
        if (blood <= 0)
        {
            Destroy(gameObject);
            // Destroy is deferred to the end of the frame, so thisTransform is still usable for
            // placing the explosion.
            Instantiate(explode, thisTransform.position, Quaternion.identity);
        }

    }
}
