/*
 * Mutes at once by zeroing the volume, or unmutes by fading in. Each Update adds the frame's
 * seconds until the volume reaches 1, i.e. after one second. The static mMuteOff is true while
 * muted.
 */
using UnityEngine;

public class MuteMusic : MonoBehaviour {

    public AudioSource audioSrc;
    public static bool mMuteOff;
    bool fadingIn;

    void Update()
    {
        if (fadingIn == true)
        {
            audioSrc.volume += Time.deltaTime;
            if (audioSrc.volume >= 1)
            {
                audioSrc.volume = 1;
                fadingIn = false;
            }
        }
    }

    public void MusicMuteOn()
    {
        audioSrc.volume = 0;
        fadingIn = false;
        mMuteOff = true;
    }

    public void MusicMuteOff()
    {
        fadingIn = true;
        mMuteOff = false;
    }
}
