/*
 * Keeps a single audio object across scene loads and plays the click, level-complete and
 * level-fail clips as one-shots on its own AudioSource.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public static SoundManager instance = null;
    public AudioSource BgSound;
    public AudioClip ButtonClickedSound;
    public AudioClip LevelCOmpleteSound;
    public AudioClip LevelFailSound;
    void Awake()
    {
        // The first instance survives loads, and later copies destroy themselves, so several
        // scenes can each contain one.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        // Background music starts only when this runs in SplashScene.
        if (Application.loadedLevelName == "SplashScene")
        {

            BgSound.Play();
        }
    }
    void OnLevelWasLoaded(int level)
    {
    }
    public void OnButtonPressedSound()
    {
        GetComponent<AudioSource>().PlayOneShot(ButtonClickedSound);
    }
    public void OnLevelComplete()
    {
        GetComponent<AudioSource>().PlayOneShot(LevelCOmpleteSound);
    }
    public void OnLevelFail()
    {
        GetComponent<AudioSource>().PlayOneShot(LevelFailSound);
    }
}
