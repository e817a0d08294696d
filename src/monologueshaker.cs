using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class monologueshaker : MonoBehaviour
{
    //this should be attached to the 3D text object in the nightstand

    public GameObject text;
    private bool textShaking;
    private float posX;
    private float posZ;
    public float delay;
    public float posX_value1;
    public float posX_value2;
    
    [Space]

    public float posZ_value1;
    public float posZ_value2;

    // Start is called before the first frame update
    void Start()
    {
        // This replaces whatever was assigned to text, so the shaken object is always this one.
        text = this.gameObject;
        textShaking = true;
        StartCoroutine(shakeTheText());
    }

    public IEnumerator shakeTheText()
    {
        while (textShaking)
        {
            posX = Random.Range (posX_value1, posX_value2);
            posZ = Random.Range (posZ_value1, posZ_value2);
            // posZ is written to local Y and local Z is kept. Positions are absolute, not offsets
            // from where the text started.
            text.transform.localPosition = new Vector3(posX, posZ, text.transform.localPosition.z);
            yield return new WaitForSeconds(delay);
            yield return null;
        }
        yield return null;
    }
}
