/*
 * Shows "OK" in its own TMP text while working is true and "!!" otherwise, and rewrites it every
 * frame.
 */
using UnityEngine;
using TMPro;

public class reportBranch : MonoBehaviour
{
    public bool working;

    public TMP_Text text;

    void Start()
    {
        // Uses the text component on this GameObject in place of any assigned one.
        text = gameObject.GetComponent<TMP_Text>();
    }

    
    void Update()
    {
        if(working)
        {
            text.text = "OK";
        }
        else
        {
            text.text = "!!";
        }
    }
}
