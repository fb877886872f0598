using UnityEngine;

public class SoundManager : MonoBehaviour {

    // Volume sound, 0 to 100; the audio source takes it as 0 to 1
    private int volume;

    /// <summary>
    /// Only one SoundManager lives across scene loads, and the saved volume is read once.
    /// </summary>
    private static bool created = false;

	void Start () {
        if (!created)
        {
            // this is the first instance - make it persist
            DontDestroyOnLoad(this.gameObject);
            created = true;
            // The default is 100 when nothing has been saved yet.
            volume = PlayerPrefs.GetInt("volume", 100);
            audio.volume = volume / 100.0f;
        }
        else
        {
            // this must be a duplicate from a scene reload - DESTROY!
            Destroy(this.gameObject);
        }
	}

    public int getVolume() {
        return volume;
    }

    public void setVolume(int vol) {
        audio.volume = vol / 100.0f;
        volume = vol;
        PlayerPrefs.SetInt("volume", vol);
    }

	// Update is called once per frame
	void Update () {
	}
}
