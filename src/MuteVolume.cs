/*
 * Keeps the volume button's icon in step with BGSound. Start reads the current sound state, and
 * func_ModifyVolume flips the local flag, swaps the sprite and turns BGSound off or on.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteVolume : MonoBehaviour
{
    public Image btn_volume;
    public Sprite VolumeOn;
    public Sprite VolumeOff;
    bool SoundState = true;
    // Use this for initialization
    void Start()
    {
        if (BGSound.instance != null)
        {
            if (BGSound.instance.StateOfSound())
            {
                SoundState = true;
                btn_volume.sprite = VolumeOn;
            }
            else
            {
                SoundState = false;
                btn_volume.sprite = VolumeOff;
            }
        }
    }

    public void func_ModifyVolume()
    {
        // Without a BGSound instance the button keeps its default sprite and clicks do nothing.
        if (BGSound.instance != null)
        {
            if (SoundState)
            {
                SoundState = false;
                btn_volume.sprite = VolumeOff;
                BGSound.instance.VolumeOff();
            }
            else
            {
                SoundState = true;
                btn_volume.sprite = VolumeOn;
                BGSound.instance.VolumeOn();
            }
        }
    }
}
