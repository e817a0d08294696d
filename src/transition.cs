using UnityEngine;
using UnityEngine.UI;

//this script needs to be attached to an object in the scene called "object_viewblocker"
public class transition : MonoBehaviour
{
    /// <summary>
    /// Only one fade runs at a time, because each public method below clears the other flags before
    /// it sets its own.
    /// </summary>
    public RawImage viewblocker;

    //fade to black variables
    public Color color;
    public float transitionSpeed;
    public float transitionSpeed_white;
    private bool fadeToBlack;
    private bool fadeToOpaque;
    private bool fadeToOpaqueFromWhite;
    private bool fadeToWhite;

    // Update is called once per frame
    void Update()
    {
        //apply a new alpha value to color.a
        viewblocker.color = color;

        //color will retain the alpha value until the script is called again to change the value
        if (fadeToBlack && color.a < 1)
        {
            FadingToBlack();
        }

        if (fadeToOpaque && color.a > 0)
        {
            FadingToOpaque();
        }
    }

    //behaviors for the transitions are below
    public void FadeToBlack()
    {
        fadeToWhite = false;
        fadeToOpaque = false;
        fadeToOpaqueFromWhite = false;
        fadeToBlack = true;
    }
    public void FadeToOpaque()
    {
        fadeToWhite = false;
        fadeToBlack = false;
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = true;
    }
    public void FadeToOpaqueFromWhite()
    {
        fadeToWhite = false;
        fadeToBlack = false;
        fadeToOpaqueFromWhite = true;
        // Update only reads fadeToOpaque; fadeToOpaqueFromWhite just picks the white branch inside
        // FadingToOpaque.
        fadeToOpaque = true;
    }
    public void FadeToWhite()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        fadeToBlack = true;
        // Update only drives FadingToBlack through fadeToBlack; fadeToWhite picks the white branch
        // there.
        fadeToWhite = true;
    }
    public void CutAway()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        fadeToBlack = false;
        fadeToWhite = false;
        // This shows on screen at the next Update, since Update pushes color before it steps the
        // fade.
        color.a = 0; //change alpha value to 0, leave color variables alone
    }

    public void CutToBlack()
    {
        fadeToOpaqueFromWhite = false;
        fadeToOpaque = false;
        fadeToBlack = false;
        fadeToWhite = false;
        color.a = 1; //change alpha value to 1, leave color variables alone
    }

    //math for fading to black is here
    private void FadingToBlack()
    {
        if (!fadeToWhite)//if I don't want to fade to white
        {
            // The check comes before the add, so alpha can end up to one step past 1: 0.95 plus a
            // 0.1 step gives 1.05.
            if (color.a < 1) //if color.a is less than 1
            {
                //set the color to BLACK
                color.r  = 0;
                color.g  = 0;
                color.b  = 0;

                //change the alpha value at speed = transitionSpeed
                color.a += Time.deltaTime * transitionSpeed;
            }
        }
        else //if I DO want to fade to white
        {
            if (color.a < 1) //if color.a is less than 1
            {
                //set the color to white
                color.r  = 255;
                color.g  = 255;
                color.b  = 255;

                //change the alpha value at speed = transitionSpeed_white
                color.a += Time.deltaTime * transitionSpeed_white;
            }
        }
    }

    private void FadingToOpaque()
    {
        if (!fadeToOpaqueFromWhite)//if fading to black instead of white
        {
            //fade (from black) to the original color determined at the start of the object's runtime
            if (color.a > 0) //if color.a is greater than 0
            {
                //change the alpha value at speed = transitionSpeed * -1
                color.a += Time.deltaTime * transitionSpeed * -1;
            }
        }
        else //if fading to opaque from white
        {
            //fade (from white) to the original color determined at the start of the object's runtime
            if (color.a > 0) //if color.a is greater than 0
            {
                //set color to white
                color.r  = 255;
                color.g  = 255;
                color.b  = 255;

                //change the alpha value at speed = transitionSpeed_white * -1
                color.a += Time.deltaTime * transitionSpeed_white * -1;
            }
        }
    }
}
