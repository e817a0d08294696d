/*
 * Gives the crosshair image full opacity while the camera ray hits an object tagged "interactable"
 * within gl.interactionDistance, and alpha 110 otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class crosshair : MonoBehaviour
{
    public globalVariables gl;

    public float interactionDistance = 4f;
    public Camera playerCamera;
    public Image crosshairPanel;
    public Color32 crosshairColor;

    void Update()
    {
        // The colour is applied before this frame's alpha is chosen, so an alpha change shows one
        // frame later.
        crosshairPanel.color = crosshairColor;

        RaycastHit hit;

        // optionsHost sets gl.interactionDistance to 0 while settings are open, which keeps the
        // crosshair dim.
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            var target = hit.collider;

            if (target.tag == "interactable")
            {
                crosshairColor.a = 255;
            }
            else
                crosshairColor.a = 110;

        }
        else
        {
            crosshairColor.a = 110;
        }
    }
}
