/*
 * Plays sound effects and looping background music through three AudioSources that Awake adds to
 * this GameObject, and exposes itself through the static Instance set there. PlayMusic loads the
 * clip for the requested SoundType from Resources on every call and does nothing while sound is
 * off. Turning sound off stops all three sources; turning it back on restarts the background
 * track.
 */
using UnityEngine;

public enum SoundType
{
    SoundType_cell,
    SoundType_btn,
    SoundType_bgm,
    SoundType_refresh,
}
public class MusicManager : MonoBehaviour {
    /// <summary>
    /// Holds the last instance to run Awake, and is null before that.
    /// </summary>
    public static MusicManager Instance;

    private AudioSource cellSource;
    private AudioSource btnSource;
    private AudioSource bgmSource;

    private bool isPlaySound = true;

    public bool IsPlaySound
    {
        get
        {
            return isPlaySound;
        }
        set
        {
            isPlaySound = value;

            if (!isPlaySound)
            {
                cellSource.Stop();
                btnSource.Stop();
                bgmSource.Stop();
            }
            else
            {
                // isPlaySound is already true here, so PlayMusic passes its guard and starts the
                // background track.
                PlayMusic(SoundType.SoundType_bgm);
            }
        }
    }

    void Awake()
    {
        Instance = this;

        cellSource = gameObject.AddComponent<AudioSource>();
        btnSource = gameObject.AddComponent<AudioSource>();
        bgmSource = gameObject.AddComponent<AudioSource>();
        // Only the background source loops; the effect sources play once.
        bgmSource.loop = true;
    }

    public void PlayMusic(SoundType type)
    {
        if (!isPlaySound)
        {
            return;
        }
        switch (type)
        {
            case SoundType.SoundType_cell:
                {
                    AudioClip audioclip = Resources.Load<AudioClip>("sound/cell_click");
                    cellSource.clip = audioclip;
                    cellSource.Play();
                    break;
                }
            case SoundType.SoundType_btn:
                {
                    AudioClip audioclip = Resources.Load<AudioClip>("sound/btn_click_2");
                    btnSource.clip = audioclip;
                    btnSource.Play();
                    break;
                }
            case SoundType.SoundType_refresh:
                {
                    AudioClip audioclip = Resources.Load<AudioClip>("sound/refresh");
                    // The refresh sound shares btnSource, so it cuts off a button click that is
                    // still playing, and the reverse.
                    btnSource.clip = audioclip;
                    btnSource.Play();
                    break;
                }
            case SoundType.SoundType_bgm:
                {
                    // Skipped while the track is playing, so repeated calls do not restart it.
                    if (!bgmSource.isPlaying)
                    {
                        AudioClip audioclip = Resources.Load<AudioClip>("sound/bgm_1");
                        bgmSource.clip = audioclip;
                        bgmSource.Play();
                    }

                    break;
                }

        }

    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
