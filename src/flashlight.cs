using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads F each frame; a press toggles the light only while playerCanUseFlashlight is true, and
/// each toggle then locks F for one second.
/// </summary>
public class flashlight : MonoBehaviour
{
    //this script should be attached to an object in the scene called "player_flashlight"
    
    public GameObject flashlightObject;
    public AudioSource speaker_flashlight;
    public AudioClip sound_flashlightOn;
    public AudioClip sound_flashlightOff;
    public bool playerCanUseFlashlight;
    public bool flashlightEnabled;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        //Turn flashlight on
        if (Input.GetKeyDown("f") && playerCanUseFlashlight && !flashlightEnabled)
        {
            flashlightEnabled = true;
            flashlightObject.SetActive(true);
            speaker_flashlight.PlayOneShot(sound_flashlightOn);
            // StartCoroutine runs flashlightDelay up to its first yield right away, clearing
            // playerCanUseFlashlight, so the turn-off check below fails this frame and one press
            // never toggles twice.
            StartCoroutine(flashlightDelay());
        }
        //Turn flashlight off
        if (Input.GetKeyDown("f") && playerCanUseFlashlight && flashlightEnabled)
        {
            flashlightEnabled = false;
            flashlightObject.SetActive(false);
            speaker_flashlight.PlayOneShot(sound_flashlightOff);
            StartCoroutine(flashlightDelay());
        }
    }

    //this method needs to be called in cutscene managers to prevent the flashlight
    //from turning back on when the player's controller is reenabled. the reenabling
    //of the controller occurs in nightstand.revealFlashlightText()
    public void TurnOffFlashlight()
    {
        flashlightEnabled = false;
        flashlightObject.SetActive(false);
        // This blocks F until something sets playerCanUseFlashlight true again, including a
        // flashlightDelay that is still waiting.
        playerCanUseFlashlight = false;
    }

    //needed to prevent unwanted spamming of the F key. see method for details
    //this also makes the flashlight's light source more convincing, as a tungsten light
    //bulb would take about a second to reach full brightness. LEDs respond much faster,
    //but the designer's physics understanding is inexact at best.
    public IEnumerator flashlightDelay()
    {
    playerCanUseFlashlight = false;
    yield return new WaitForSeconds (1);
    //once the coroutine finishes running (1 second), the flashlight can be used again
    playerCanUseFlashlight = true;
    }
}
