/*
 * Plays an explosion clip once at 0.6 volume when its object is created, only if the global sound
 * switch is on. Every three seconds it checks the source and destroys the object once nothing is
 * playing.
 */
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
    /// <summary>
    /// /死亡爆炸音效
    /// </summary>
    public AudioClip explodeSoundEffect;

    private AudioSource audioSource;

    void Awake()
    {
        if (audioSource == null && audio != null)
        {
            audioSource = audio;
        }
        audioSource.volume = 0.6f;
        audioSource.loop = false;
        audioSource.clip = explodeSoundEffect;
        // With sound off nothing plays, so the first check at three seconds destroys the object.
        if (UIManager.volumeSwitch)
        {
            audioSource.Play();
        }
        //启动定时器
        InvokeRepeating("DestroySelf", 3, 3);
    }

    /// <summary>
    /// 播放完毕后，销毁自身
    /// </summary>
    private void DestroySelf()
    {
        if (!audioSource.isPlaying)
        {
            CancelInvoke("DestroySelf");
            DestroyObject(gameObject);
        }
    }

   
}
