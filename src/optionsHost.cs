/*
 * Runs the pause settings menu. While the menu is shut, Escape pauses audio and time, frees the
 * cursor and sets the shared interaction distance to 0 so no raycast here reaches anything. While
 * it is open, Escape reverses all that and saves the sliders to PlayerPrefs. The mouse,
 * field-of-view and volume sliders are applied every frame, open or not, and other scripts switch
 * the menu on or off through playerCanChangeSettings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class optionsHost : MonoBehaviour
{
    public globalVariables gl;
    public Slider slider_volume;
    public Slider slider_mouse;
    public Slider slider_fov;

    public float savedInteractionDistance;

    public bool playerCanChangeSettings;
    public bool viewingSettings;

    public GameObject settingsParent;
    public MouseLook mouseLookScript;
    public Camera playerCamera;

    void Start()
    {
        // The distance is captured once at Start, and closing the menu always restores this value.
        savedInteractionDistance = gl.interactionDistance;
        settingsParent.SetActive(false);

        // PlayerPrefs.GetFloat returns 0 for a missing key, so the sliders depend on menuHost
        // having written the defaults.
        LoadSettings();
    }
    void Update()
    {
        mouseLookScript.mouseSensitivity = slider_mouse.value;
        playerCamera.fieldOfView = slider_fov.value;
        AudioListener.volume = slider_volume.value;


        if (Input.GetKeyDown(KeyCode.Escape) && playerCanChangeSettings && !viewingSettings)
        {
            AudioListener.pause = true;
            viewingSettings = true;
            settingsParent.SetActive(true);
            Cursor.lockState = CursorLockMode.None;
            Time.timeScale = 0;
            // A distance of 0 stops pickups, note reading and the crosshair highlight while
            // paused.
            gl.interactionDistance = 0;
        }

        else if (Input.GetKeyDown(KeyCode.Escape) && playerCanChangeSettings && viewingSettings)
        {
            AudioListener.pause = false;
            viewingSettings = false;
            settingsParent.SetActive(false);
            Cursor.lockState = CursorLockMode.Locked;
            Time.timeScale = 1;
            SaveSettings();
            gl.interactionDistance = savedInteractionDistance;
        }
    }

    public void SaveSettings()
    {
        PlayerPrefs.SetFloat("mouse speed", slider_mouse.value);
        PlayerPrefs.SetFloat("volume", slider_volume.value);
        PlayerPrefs.SetFloat("fov", slider_fov.value);
    }

    public void LoadSettings()
    {
        slider_mouse.value = PlayerPrefs.GetFloat("mouse speed");
        slider_volume.value = PlayerPrefs.GetFloat("volume");
        slider_fov.value = PlayerPrefs.GetFloat("fov");
    }
}
