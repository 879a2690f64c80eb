/*
 * A ground turret that plays its open animation, starts attacking five seconds after spawning, and
 * goes inactive once it drops below the middle of the screen or its health runs out. Death hides
 * the intact body, spawns explosion sound and particles, and scatters award prefabs near the point
 * Attack.CountTarget gives. Only the first Attack component is ever switched on or off, and the
 * "Enemy" and "Dead" tags mark whether it counts as a live target.
 */
using UnityEngine;

public class Building : MonoBehaviour
{
    public int maxBlood = 200;
    Attack[] _attackScript;
    public Transform animaBuilding;
    Animation _Anima;
    public Transform[] brokenBody;
    public GameObject explodeParticles, explodeSoundEffect;
    public Transform[] awardPrefab;
    public Texture brokenTex;
    MaterialFlash flash;
    bool _animaStop;
    Transform _thisTransform;
    void Start()
    {
        _thisTransform = transform;
        UIManager.AddEnemyCount();
        _Anima = animaBuilding.GetComponentInChildren<Animation>();
        this._attackScript = _thisTransform.GetComponents<Attack>();
        flash = _thisTransform.GetComponent<MaterialFlash>();//闪烁组件
        _Anima.Play("open");
        Invoke("Shoot", 5);
        // Despite its name, the repeating Destroy check never removes the object; it only closes
        // and disables the turret.
        InvokeRepeating("Destroy", 5, 0.5f);
    }
    void ApplyDamage(int damage)
    {
        // maxBlood serves as current health, so the inspector value is the starting amount.
        this.maxBlood -= damage;
        flash.Flash();
        if (this.maxBlood <= 0)
        {
            _thisTransform.tag = "Dead";
            // A building shot down before it opens fire never does.
            CancelInvoke("Shoot");
            brokenBody[0].renderer.enabled = false;
            if (!_animaStop)//播放伤害动画
            {
                // _animaStop keeps the close animation from restarting when both the death path
                // and the screen check reach it.
                _animaStop = true;
                _Anima.Play("close");
            }
            _attackScript[0].enabled = false;
            Instantiate(explodeSoundEffect, _thisTransform.position, Quaternion.identity);
            Instantiate(explodeParticles, _thisTransform.position, _thisTransform.rotation);
            InsAward();
        }
    }
    void Destroy()
    {
        float height = Camera.main.WorldToScreenPoint(_thisTransform.position).y;
        if (height > -5)
        {
            
            if (height < Screen.height * 0.5f)//播放关闭动画
            {
                if (!_animaStop)
                {
                    _animaStop = true;
                    _Anima.Play("close");
                }
                _thisTransform.tag = "Dead";
                _attackScript[0].enabled = false;
            }
        }
    }
    void Shoot()
    {
        _thisTransform.tag = "Enemy";
        _attackScript[0].enabled = true;
    }
    void InsAward()
    {
        Vector3 point = Attack.CountTarget(_thisTransform.position, true);
        for (int i = 0; i < awardPrefab.Length; i++)
        {
            // Each award lands within 4 units of the point on x and on z.
            Instantiate(awardPrefab[i], point + new Vector3(Random.Range(-4f, 4f), 0, Random.Range(-4f, 4f)), awardPrefab[i].rotation);
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Trigger")
        {
            enabled = true;
        }
    }
}
