/*
 * Reveals the objects in array one at a time, every delay seconds, as a looping animation; after
 * the twelfth entry it waits 2 seconds, hides them all, waits 2 more seconds and starts again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class computerloop : MonoBehaviour
{
    public GameObject[] array;
    public float delay;
    bool looping = true;

    void Start()
    {
        HideAll();
        StartCoroutine(loop());
    }
    void HideAll()
    {
        foreach(GameObject prefab in array)
        {
            prefab.SetActive(false);
        }
    }

    IEnumerator loop()
    {
        while(looping == true)
        {
            for(int i = 0; i < array.Length; i++)
            {
                
                array[i].SetActive(true);
                yield return new WaitForSeconds(delay);
                // Setting i to -1 makes the for loop's increment restart at index 0. With fewer
                // than twelve entries this branch never runs, so every entry stays active while
                // the outer loop repeats.
                if(i == 11)
                {
                    yield return new WaitForSeconds(2f);
                    HideAll();
                    yield return new WaitForSeconds(2f);
                    i = -1;
                }
                
            }
            yield return null;        
        }
        yield return null;
    }
}
