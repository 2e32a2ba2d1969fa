/*
 * Keeps one persistent sound manager that plays background music and short effects, with music
 * gated by the "Music" preference and effects by "Sound". Effects map an enum value to a clip and
 * go to the first idle AudioSource in a pool that grows on demand.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class ManagerSound : MonoBehaviour {

    public static ManagerSound Instance;
    public List<AudioSource>Sources;

    public AudioSource Backgound;
    public AudioClip eat;
    public AudioClip eatKL;
    public AudioClip fire;
    public AudioClip hit;
    public AudioClip jump;
	void Awake () {
        // A later copy destroys itself before touching the music, so the first instance keeps
        // playing across scenes.
        if(Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        if(PlayerPrefs.GetInt("Music",1)!=0)
        {
           Backgound.Play();
        }
        else
        {
            Backgound.Stop();
        }    
        DontDestroyOnLoad(transform.gameObject);
        Instance = this;
    }
	
	public void PlaySoundEffect(Sounds sound)
    {
        // Effects play only when "Sound" is exactly 1, while music plays for any nonzero "Music".
        if (PlayerPrefs.GetInt("Sound", 1) != 1)
            return;
        switch (sound)
        {
            case Sounds.eat:
                Play(eat);
                break;         
            case Sounds.eatKl:
                Play(eatKL);
                break;         
            case Sounds.fire:
                Play(fire);
                break;         
            case Sounds.hit:
                Play(hit);
                break;         
            case Sounds.jump:
                Play(jump);
                break;
        }
    }
    
    /// <summary>
    /// Resets each checked source to volume 0.5; when all are busy a new AudioSource is added and
    /// kept, so the pool grows with overlapping effects and never shrinks.
    /// </summary>
    void Play(AudioClip clip)
    {
        foreach(AudioSource source in Sources)
        {
            source.volume = 0.5f;
            if (source.isPlaying)
                continue;
            source.clip = clip;
            source.Play();
            return;
        }    
        AudioSource NewSource= gameObject.AddComponent<AudioSource>();
        NewSource.clip = clip;
        NewSource.volume = 0.5f;
        NewSource.Play();
        Sources.Add(NewSource);
    }    
}
