/*
 * Runs the main menu. It fades in and, 3 seconds after starting, accepts one Space press: index 1
 * starts the game and index 2 quits. Every time it starts it writes the default mouse speed,
 * volume and field of view into PlayerPrefs, and optionsHost loads those values in the level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menuHost : MonoBehaviour
{
    public int index;
    public transition transScript;

    bool playerCanStart;

    public AudioSource speaker_music;
    public AudioSource speaker_startgame;

    /// <summary>
    /// Latch that makes only the first Space press count.
    /// </summary>
    bool fs1;


    IEnumerator Start()
    {
        Cursor.lockState = CursorLockMode.Locked;

        // Space is ignored for the first 3 seconds while the screen fades in.
        yield return new WaitForSeconds(1);
        transScript.FadeToOpaque();
        yield return new WaitForSeconds(2f);
        playerCanStart = true;

        SetDefaultOptions();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && playerCanStart && !fs1)
        {
            if(index == 1)
                StartCoroutine(StartGame());
            if(index == 2)
                Application.Quit();

            fs1 = true;
        }
    }

    /// <summary>
    /// Plays the start sound and fades to black. After 4 seconds it marks a fresh start with the
    /// drop hint enabled and loads "intro".
    /// </summary>
    public IEnumerator StartGame()
    {
        speaker_music.Stop();
        speaker_startgame.Play();
        transScript.FadeToBlack();
        yield return new WaitForSeconds(4f);
        PlayerPrefs.SetInt("from checkpoint", 0);
        PlayerPrefs.SetInt("show drop hint", 1);
        SceneManager.LoadScene("intro");
    }

    void SetDefaultOptions()
    {
        PlayerPrefs.SetFloat("mouse speed", 200);
        PlayerPrefs.SetFloat("volume", 1);
        PlayerPrefs.SetFloat("fov", 90);
    }
}
