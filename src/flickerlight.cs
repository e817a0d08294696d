/*
 * Makes the Light on this object flicker: Start caches the Light and starts a coroutine that,
 * every delay seconds plus one frame, sets its intensity to a random value between range1 and
 * range2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class flickerlight : MonoBehaviour
{
    public float delay;
    public float range1;
    public float range2;
    /// <summary>
    /// Holds the intensity most recently applied by flicker.
    /// </summary>
    public float finalValue;
    private Light source;
    private bool flickering = true;

    void Start()
    {
        source = gameObject.GetComponent<Light>();
        flickering = true;
        StartCoroutine(flicker());
    }

    public IEnumerator flicker()
    {
        while(flickering)
        {
            finalValue = Random.Range(range1, range2);
            source.intensity = finalValue;
            yield return new WaitForSeconds(delay);
            yield return null;
        }

        yield return null;
    }
}
