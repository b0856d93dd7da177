/*
 * Gives global sound access through a static instance set in Awake, plays one of three effect
 * sources by name, and mutes or unmutes the effects together with the main loop.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public static SoundManager instance_;

    public AudioSource jumpSFx;
    public AudioSource platformChangeSFx;
    public AudioSource deathSFx;
    public AudioSource mainLoop;

    public bool mute_;
    void Awake()
    {
        instance_ = this;
    }
    void Update()
    {

    }

    public void PlayOneShot(string Fx_)
    {
        // Names other than jump, change and death do nothing; muting only stops new plays, since
        // the effect sources themselves are not muted and one already playing continues.
        if (mute_ == false)
        {
            if (Fx_ == "jump")
            {
                jumpSFx.Play();
            }
            else if (Fx_ == "change")
            {
                platformChangeSFx.Play();
            }
            else if (Fx_ == "death")
            {
                deathSFx.Play();
            }
        }
        else { return; }
    }

    public void SoundSwitch(bool _play)
    {
        if (_play)
        {
            mute_ = false;
            mainLoop.mute = false;
        }
        else
        {
            mute_ = true;
            mainLoop.mute = true;
        }

    }


}
