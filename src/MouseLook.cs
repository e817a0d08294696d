/*
 * Drives first-person mouse look: horizontal mouse movement turns playerBody around the world up
 * axis, and vertical movement tilts this transform. The tilt is kept between -90 and 90 degrees,
 * and optionsHost overwrites mouseSensitivity every frame from its slider.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public float mouseSensitivity = 100f;
    public Transform playerBody;
    public bool playerCanLookAround = true;

    float xRotation = 0f;

    // Start is called before the first frame update
    void Start()
    {
        // Locks the cursor to the screen centre so mouse movement only steers the view.
        Cursor.lockState = CursorLockMode.Locked;
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by Time.deltaTime makes the turn speed per second independent of frame rate.
        float mouseX = Input.GetAxis("Mouse X") * mouseSensitivity * Time.deltaTime;
        float mouseY = Input.GetAxis("Mouse Y") * mouseSensitivity * Time.deltaTime;

        if (playerCanLookAround)
        {
            // Subtracting means moving the mouse up gives a negative X angle, which tilts the view
            // upward.
            xRotation -= mouseY;
            // The clamp stops the camera from pitching past straight up or straight down.
            xRotation = Mathf.Clamp(xRotation, -90f, 90f);
            transform.localRotation = Quaternion.Euler(xRotation, 0f, 0f);
            playerBody.Rotate(Vector3.up * mouseX);
        }
    }
}
