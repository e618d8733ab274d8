/*
 * Plays the game's sounds through separate AudioSources and exposes a singleton so that gameplay
 * scripts can trigger effects. Update restarts the theme and crowd loops whenever either has
 * stopped. stopCrowd and playCrowd trade volume between those two, and the mute methods act on all
 * six sources and store the choice in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// Class for setting music for the game
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class soundManager : MonoBehaviour {

	public static soundManager instance
	{
		get;
		private set;
	}

	void Awake () 
	{
        instance = this;
    }

    public AudioClip impact;
    public AudioClip crowd;
    public AudioClip whistle;
    public AudioClip goal;
    public AudioClip Theme;
    public AudioSource audioKick;
    public AudioSource audioCrowd;
    public AudioSource whistleSource;
    public AudioSource goalSource;
    public AudioSource ThemeSource;
    public AudioSource missGoal;
    float time;


    public int soundOnOff;
    public bool themeVsCrowd;

  
    // Use this for initialization
    void Start () {

        audioCrowd.clip = crowd;
        ThemeSource.clip = Theme;
    }
	
	// Update is called once per frame
	void Update () {

        // Restarting when not playing keeps both tracks looping. A paused or stopped source is
        // started again on the next frame.
        if (!ThemeSource.isPlaying)
        {
            ThemeSource.clip = Theme;
            ThemeSource.Play();
        }

        if (!audioCrowd.isPlaying)
        {
            audioCrowd.clip = crowd;
            audioCrowd.Play();      
        }
    }

    /// <summary>
    /// Lowers the crowd to 0.1 and raises the theme to full; playCrowd is the mirror image.
    /// </summary>
    public void stopCrowd() {
        audioCrowd.volume = 0.1f;
        ThemeSource.volume = 1f;
    }

    public void playCrowd() {
        audioCrowd.volume = 1f;
        ThemeSource.volume = 0.1f;

    }

    public void playTheme()
    {
        // Plays an extra copy of the theme at 0.1 volume alongside whatever ThemeSource is already
        // playing.
        ThemeSource.PlayOneShot(Theme, 0.1f);
    }

    public void play() {
        audioKick.PlayOneShot(impact);
    }

    public void goalPlay()
    {
        goalSource.PlayOneShot(goal);
    }

    public void whistlePlay() {
        whistleSource.PlayOneShot(whistle);
    }

    public void iwhistlePlay()
    {
        // Uses the whistle clip but sends it through the missGoal source, so its volume and mute
        // setting follow that source.
        missGoal.PlayOneShot(whistle);
    }

    public void muteAudio() {
        audioKick.mute = true;
        audioCrowd.mute = true;
        whistleSource.mute = true;
        goalSource.mute = true;
        ThemeSource.mute = true;
        missGoal.mute = true;
        soundOnOff = 0;
        // Saving 0 or 1 under soundOnOff keeps the sound choice across sessions.
        PlayerPrefs.SetInt("soundOnOff", 0);
    }

    public void unmuteAudio()
    {
        audioKick.mute = false;
        audioCrowd.mute = false;
        whistleSource.mute = false;
        goalSource.mute = false;
        ThemeSource.mute = false;
        missGoal.mute = false;
        soundOnOff = 1;
        PlayerPrefs.SetInt("soundOnOff", 1);
    }
    
}
