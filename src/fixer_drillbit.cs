/*
 * Keeps its object's mesh hidden by disabling the renderer every frame.
 */
using UnityEngine;

public class fixer_drillbit : MonoBehaviour
{
    void Update()
    {
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
}
