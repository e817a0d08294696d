using UnityEngine;

/// <summary>
/// Casts a ray from the camera each frame to find whether a button is in reach.
/// </summary>
public class ButtonPress : MonoBehaviour
{
    //Raycast for player to button

    public float RayCastDistance;
    public Camera PlayerCamera;
    private bool CanPressButton;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        RaycastHit hit;

        // CanPressButton is true only while the ray hits a collider tagged "button" within
        // RayCastDistance.
        if (Physics.Raycast(PlayerCamera.transform.position, PlayerCamera.transform.forward, out hit, RayCastDistance))
        {
            if (hit.collider.tag == "button")
            {
                CanPressButton = true;
            }
            else
            {
                CanPressButton = false;
            };
        }
        else
        {
            // Cleared when the ray hits nothing, so looking away never leaves it set.
            if (CanPressButton == true)
            {
                CanPressButton = false;
            }
        }

        if (Input.GetButtonDown("Fire1"))
        {
            if (CanPressButton == true)
            {
            }
        }
    }
}
