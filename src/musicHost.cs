/*
 * Holds a main music track and three stage layers. Each FadeIn call sets a flag, and Update then
 * raises that layer's volume by Time.deltaTime times fadeSpeed each frame until it reaches its
 * maximum. For example, with fadeSpeed 0.5 at 60 frames per second, volume rises about 0.008 per
 * frame and goes from 0 to 0.5 in about one second. The last step can go slightly past the
 * maximum, and nothing in this class clears a flag.
 */
using UnityEngine;

public class musicHost : MonoBehaviour
{
    public AudioSource main;
    public AudioSource stage1;
    public AudioSource stage2;
    public AudioSource stage3;

    public float volMax_main;
    public float volMax_stage1;
    public float volMax_stage2;
    public float volMax_stage3;

    public float fadeSpeed;

    bool fadingIN_stage1;
    bool fadingIN_stage2;
    bool fadingIN_stage3;

    void Update()
    {
        FadingIn_stage1();
        FadingIn_stage2();
        FadingIn_stage3();
    }

    public void PlayMain()
    {
        main.Play();
    }

    public void StopMain()
    {
        main.Stop();
    }

    public void FadeIn_stage1()
    {
        fadingIN_stage1 = true;
    }

    public void FadeIn_stage2()
    {
        fadingIN_stage2 = true;
    }

    public void FadeIn_stage3()
    {
        fadingIN_stage3 = true;
    }

    /// <summary>
    /// Volume only rises here; the starting volume comes from the AudioSource itself.
    /// </summary>
    void FadingIn_stage1()
    {
        if(fadingIN_stage1)
        {
            if(stage1.volume < volMax_stage1)
            {
                stage1.volume += Time.deltaTime * fadeSpeed;
            }
            
        }
    }

    void FadingIn_stage2()
    {
        if (fadingIN_stage2)
        {
            if (stage2.volume < volMax_stage2)
            {
                stage2.volume += Time.deltaTime * fadeSpeed;
            }

        }
    }

    void FadingIn_stage3()
    {
        if (fadingIN_stage3)
        {
            if (stage3.volume < volMax_stage3)
            {
                stage3.volume += Time.deltaTime * fadeSpeed;
            }

        }
    }
}
