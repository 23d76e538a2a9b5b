/*
 * Plays the vehicle's sounds on request. The drive sound starts one frame after Start, the slide
 * sound can be switched on and off and have its volume set, and jump, land and skid each play once
 * when chosen by number.
 */
using System;

[Serializable]
public class SoundScript : UnityEngine.MonoBehaviour
{
    public UnityEngine.AudioSource DriveSound;

    public UnityEngine.AudioSource SlideSound;

    public UnityEngine.AudioSource JumpSound;

    public UnityEngine.AudioSource LandSound;

    public UnityEngine.AudioSource SkidSound;

    private bool PausedSlide;

    public virtual System.Collections.IEnumerator Start()
    {
        yield return null;

        this.DriveSound.Play();
    }

    /// <summary>
    /// Pausing records in PausedSlide whether the slide sound was playing, so unpausing restarts it
    /// only in that case. The drive sound is always stopped and restarted.
    /// </summary>
    public virtual void GamePaused(bool paused)
    {
        if (paused)
        {
            if (this.SlideSound.isPlaying)
            {
                this.SlideSound.Stop();
                this.PausedSlide = true;
            }

            this.DriveSound.Stop();
        }
        else
        {
            this.DriveSound.Play();
            if (this.PausedSlide)
                this.SlideSound.Play();

            // Clearing the flag on unpause means a second unpause without a pause in between does
            // not restart the slide sound.
            this.PausedSlide = false;
        }
    }

    public virtual void DriveSoundVol(float i)
    {
        this.DriveSound.volume = i;
    }

    public virtual void SlideSoundVol(float i)
    {
        this.SlideSound.volume = i;
    }

    public virtual void SlideLoop(bool val)
    {
        if (val)
            this.SlideSound.Play();
        else
            this.SlideSound.Pause();
    }

    /// <summary>
    /// 0 plays jump, 1 plays land and 2 plays skid; any other value plays nothing.
    /// </summary>
    public virtual void OneSound(int i)
    {
        if (i == 0)
            this.JumpSound.Play();

        if (i == 1)
            this.LandSound.Play();

        if (i == 2)
            this.SkidSound.Play();
    }

    public virtual void Main()
    {
    }
}
