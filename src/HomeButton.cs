/*
 * Keeps a sound toggle and a music toggle in step with the PlayerPrefs keys "Sound" and "Music".
 * Start reads each key (default 1, meaning on), shows the matching sprite, starts or stops
 * ManagerSound's Backgound source for music, then hooks up the click handlers. Each handler flips
 * its flag, stores 1 or 0 and swaps the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeButton : MonoBehaviour
{

    public Button BtnSound, BtnMusic;
    
    public Sprite soundon, soundoff, musicon, musicoff;
    /// <summary>
    /// Mirror the stored settings. Start sets them before hooking up the listeners, so every click
    /// flips a value that was read from PlayerPrefs.
    /// </summary>
    private bool Music, Sound;
    public Image sound, music;

    // Start is called before the first frame update
    void Start()
    {
        // Overwrites any Image set in the Inspector with the buttons' own Image components.
        sound = BtnSound.GetComponent<Image>();
        music = BtnMusic.GetComponent<Image>();
        if (PlayerPrefs.GetInt("Sound", 1) != 0)
        {
            Sound = true;
            sound.sprite = soundon;
        }
        else
        {
            Sound = false;
            sound.sprite = soundoff;
        }

        if (PlayerPrefs.GetInt("Music", 1) != 0)
        {
            Music = true;
            music.sprite = musicon;
            ManagerSound.Instance.Backgound.Play();
        }
        else
        {
            Music = false;
            music.sprite = musicoff;
            ManagerSound.Instance.Backgound.Stop();
        }

        BtnSound.onClick.AddListener(ActionBtnSoundClick);
        BtnMusic.onClick.AddListener(ActionBtnMusicClick);
    }

    public void ActionBtnMusicClick()
    {
        if (Music)
        {
            Music = false;
            PlayerPrefs.SetInt("Music", 0);
            music.sprite = musicoff;
            ManagerSound.Instance.Backgound.Stop();
        }
        else
        {
            Music = true;
            PlayerPrefs.SetInt("Music", 1);
            music.sprite = musicon;
            ManagerSound.Instance.Backgound.Play();

        }
    }

    /// <summary>
    /// Only the stored value and the sprite change here; no audio source is started or stopped,
    /// unlike the music toggle.
    /// </summary>
    public void ActionBtnSoundClick()
    {
        if (Sound)
        {
            Sound = false;
            PlayerPrefs.SetInt("Sound", 0);
            sound.sprite = soundoff;
        }
        else
        {
            Sound = true;
            PlayerPrefs.SetInt("Sound", 1);
            sound.sprite = soundon;
        }
    }
}
