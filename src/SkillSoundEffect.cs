/*
 * Plays one skill clip as soon as its object is created, polls every three seconds, and destroys
 * the object once the clip has stopped.
 */
using UnityEngine;

public class SkillSoundEffect : MonoBehaviour {
    /// <summary>
    /// /技能音效
    /// </summary>
    public AudioClip skillSoundEffect;

    private AudioSource audioSource;

    void Awake()
    {
        if (audioSource == null && audio != null)
        {
            audioSource = audio;
        }
        // The clip always plays; with sound off it runs silently at volume 0.
        if (UIManager.volumeSwitch)
        {
            audioSource.volume = 1;
        }
        else
        {
            audioSource.volume = 0;
        }
        audioSource.loop = false;
        audioSource.clip = skillSoundEffect;
        audioSource.Play();
        // The first check comes three seconds after creation, so the object lives at least that
        // long.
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
