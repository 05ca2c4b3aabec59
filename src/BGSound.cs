/*
 * Keeps one persistent object that stores a sound on/off flag in PlayerPrefs and applies it to the
 * global AudioListener volume. Awake seeds the flag and mirrors it to the volume. VolumeOn and
 * VolumeOff change the volume and the flag together, and StateOfSound reads the flag back.
 */
using UnityEngine;

public class BGSound : MonoBehaviour
{
    public static BGSound instance;
    public AudioSource BG;
    public const string SoundState = "SoundState";

    private void Awake()
    {
        MakeInstance();

        // A missing key is seeded as 1, so sound starts on for a new device.
        if (!PlayerPrefs.HasKey(SoundState))
        {
            PlayerPrefs.SetInt(SoundState, 1);
        }

        if(PlayerPrefs.GetInt(SoundState) == 1)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        BG = GetComponent<AudioSource>();
    }

    void MakeInstance()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public bool StateOfSound()
    {
        if (PlayerPrefs.GetInt(SoundState) == 1)
        {
            return true;
        }
        return false;
    }

    public void VolumeOn()
    {
        AudioListener.volume = 1;
        PlayerPrefs.SetInt(SoundState, 1);
    }

    public void VolumeOff()
    {
        AudioListener.volume = 0;
        PlayerPrefs.SetInt(SoundState, 0);
    }
}
