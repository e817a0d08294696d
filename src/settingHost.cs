using UnityEngine;

public class settingHost : MonoBehaviour
{
    public MouseLook mouseLookScript;

    // Update is called once per frame
    void Update()
    {
        //reduce/increase mouse sensitivity with the mouse scroll wheel
        if (Input.GetAxis("Mouse ScrollWheel") > 0f)
        {
            // Sensitivity moves by 5 on every frame the wheel reports movement, with no clamp, so
            // it can reach zero or go negative.
            mouseLookScript.mouseSensitivity = mouseLookScript.mouseSensitivity + 5;
        }
        if (Input.GetAxis("Mouse ScrollWheel") < 0f)
        {
            mouseLookScript.mouseSensitivity = mouseLookScript.mouseSensitivity - 5;
        }
    }
}
