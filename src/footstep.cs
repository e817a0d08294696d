using UnityEngine;

/// <summary>
/// Plays the footstep sound while footsteps are enabled and a movement axis is held; permissions
/// turns it off while the player is frozen.
/// </summary>
public class footstep : MonoBehaviour
{
    public AudioSource speaker_footstep;
    public bool footstepsEnabled = true;

    void Update()
    {
        bool walking = Input.GetAxis("Horizontal") != 0 || Input.GetAxis("Vertical") != 0;
        if (footstepsEnabled && walking)
        {
            // Not restarted while it plays.
            if (!speaker_footstep.isPlaying)
            {
                speaker_footstep.Play();
            }
        }
        else
        {
            speaker_footstep.Stop();
        }
    }
}
