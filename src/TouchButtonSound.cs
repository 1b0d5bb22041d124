/*
 * Shared click-sound player kept across scene loads; Awake takes the AudioSource on the same
 * object and Start applies the saved soundVolume, 0.5 by default.
 */
using UnityEngine;

public class TouchButtonSound : MonoBehaviour {
    public static TouchButtonSound instance;
    AudioSource audioSource;

	void Awake () {
        instance = this;
        audioSource = GetComponent<AudioSource>();
        DontDestroyOnLoad(gameObject);
    }
    void Start() {
        SetVolume(PlayerPrefs.GetFloat(Global.PlayerPrefsName.soundVolume, 0.5f));
    }

    public void SetVolume(float value) {
        audioSource.volume = value;
    }

    public void Play() {
        audioSource.Play();
    }
}
