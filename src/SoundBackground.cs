/*
 * Picks and plays background music every frame from the global UI state. Menu-type screens get the
 * main theme, play gets a randomly chosen level track, and while a boss fight flag set through
 * BossWarBegin and BossWarEnd is on, the boss track plays. Clips are told apart by name, so the
 * asset names of bgMain, the level clips and bgBoss decide when a switch happens.
 */
using UnityEngine;

public class SoundBackground : MonoBehaviour {
    public AudioClip bgMain;
    public AudioClip bgBoss;
    public AudioClip[] bgLevel;

    private AudioSource audioSource;
    private bool _bgPlay = false;
    private bool _bossWar = false;

    void Awake()
    {
        if (audioSource == null && audio != null)
        {
            audioSource = audio;
        }
        audioSource.clip = bgMain;
        audioSource.loop = false;
        audioSource.volume = 1;
        _bgPlay = false;
        _bossWar = false;
    }

    void Update()
    {
        if (UIManager.volumeSwitch == true)
        {
            audioSource.volume = 1;
            AudioListener.pause = false;
        }
        else
        {
            audioSource.volume = 0;
        }
        switch (UIManager.UIStated)
        {
            case UIState.MainMenu:
            case UIState.SelectLevel:
            case UIState.SelectPlane:
            case UIState.Loading:
            case UIState.ScoreStatistics:
            case UIState.HighScore:
            case UIState.Info:
                // This compares against the literal name "bgMain", so if the assigned asset has
                // another name the clip is reassigned on every frame.
                if (audioSource.clip.name != "bgMain")
                {
                    audioSource.clip = bgMain;
                    // Clearing _bgPlay makes the GameRun case pick a fresh level track the next
                    // time play starts.
                    _bgPlay = false;
                }

                // Loop is off, so the main theme restarts each time it ends, unless the listener
                // is paused.
                if (!audioSource.isPlaying && AudioListener.pause == false)
                {
                    audioSource.Play();
                }
                break;

            case UIState.GameRun:
                if (_bossWar == false)
                {
                    // _bgPlay becomes true once the current clip matches any level clip by name.
                    // Only the menu case sets it back to false.
                    foreach (AudioClip bg in bgLevel)
                    {
                        if (bg.name == audioSource.clip.name)
                        {
                            _bgPlay = true;
                            break;
                        }
                    }
                    // Random.Range with ints excludes the upper bound, so with three level clips
                    // the index is 0, 1 or 2.
                    if (!_bgPlay)
                    {
                        audioSource.clip = bgLevel[Random.Range(0, bgLevel.Length)];
                        audioSource.Play();
                    }
                    // When a level track ends, another is drawn at random, possibly the same one.
                    if (!audioSource.isPlaying && AudioListener.pause == false)
                    {
                        audioSource.clip = bgLevel[Random.Range(0, bgLevel.Length)];
                        audioSource.Play();
                    }
                }
                else
                {
                    // The boss clip replaces the level track here; it only starts once the
                    // isPlaying check below finds the source idle.
                    if (audioSource.clip.name != bgBoss.name)
                    {
                        audioSource.clip = bgBoss;
                    }
                    if (!audioSource.isPlaying && AudioListener.pause == false)
                    {
                        audioSource.Play();
                    }                    
                }
                break;
            case UIState.Freshman:
                break;
            case UIState.GameStore:
                // Pauses all audio. The volume check at the top of Update undoes this once the state
                // changes, if sound is on.
                AudioListener.pause = true;               
                break;
            case UIState.GamePause:
                // Mutes only this frame, overriding the volume set at the top of Update.
                audioSource.volume = 0;
                break;
            case UIState.GameOver:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Sets the flag read by the GameRun case. This returns true every time, and BossWarEnd returns
    /// false every time.
    /// </summary>
    public bool BossWarBegin()
    {
        _bossWar = true;
        return _bossWar;
    }

    /// <summary>
    /// After the fight, _bgPlay is still true from the earlier level track, so the boss clip plays
    /// on until it ends, and then a random level track follows.
    /// </summary>
    public bool BossWarEnd()
    {
        _bossWar = false;
        return _bossWar;
    }
}
