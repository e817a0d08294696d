/*
 * Makes textToBlink flash by hiding it for delay seconds, then showing it for delay seconds, in a
 * loop that runs for as long as blinking stays true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class blinkingText : MonoBehaviour
{
    private bool blinking = true;
    public GameObject textToBlink;
    public float delay;

    void Start()
    {
        StartCoroutine(blinkText());
    }

    public IEnumerator blinkText()
    {
        while (blinking)
        {
            textToBlink.SetActive(false);
            yield return new WaitForSeconds(delay);

            textToBlink.SetActive(true);
            yield return new WaitForSeconds(delay);
            // Waits one more frame after the shown phase before the next hide.
            yield return null;
        }
        yield return null;
    }
}
