/*
 * Holds one object's data for inventoryManager: the object's name, pickup sound, Euler rotation in
 * degrees and local position under the hold anchor.
 */
using UnityEngine;

public class pickupProperties : MonoBehaviour
{
    public AudioClip pickUpSound;

    public string objectName;

    public bool objectCanBePickedUp;

    [Space]
    public float rotationX;
    public float rotationY;
    public float rotationZ;

    [Space]
    public float positionX;
    public float positionY;
    public float positionZ;

    void Start()
    {
        // Start sets this to true whatever value was set before.
        objectCanBePickedUp = true;
    }
}
