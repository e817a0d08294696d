/*
 * Runs the ending scene. The player stays frozen for 4.6 seconds of intro audio. Clicking the note
 * within reach shows it, and Space works 1 second later to start Final. Final sets the monster
 * chasing and, from 19.63 seconds on, shows the credits, starting the credits music at 26 seconds
 * and loading "menu 2" at 66 seconds. Escape skips to "menu 2" once the credits music is playing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class outsideHost : MonoBehaviour
{
    public optionsHost options;
    public monsterController monster;
    public globalVariables gl;
    public transition transScript;
    public permissions permsScript;

    public GameObject note;
    public GameObject ui_note;
    public GameObject ui_credits;
    public GameObject ui_title;
    public GameObject ui_subcredits;
    public GameObject ui_crosshair;

    bool viewing;
    bool canExit;
    bool viewingcredits;
    /// <summary>
    /// Latch that makes Final start only once.
    /// </summary>
    bool fs1;

    public AudioSource speaker_intro;
    public AudioSource speaker_sereneExit;
    public AudioSource speaker_reveal;
    public AudioSource speaker_credits;
    public AudioSource speaker_wind;

    public AudioSource speaker_standalone;
    public AudioClip sound_page;

    void Update()
    {
        NoteInteraction();
        SkipCredits();
    }

    void SkipCredits()
    {
        if(Input.GetKeyDown(KeyCode.Escape) && viewingcredits)
        {
            SceneManager.LoadScene("menu 2");
        }
    }

    void NoteInteraction()
    {
        RaycastHit hit;
        // The camera is looked up by the name "Main Camera" every frame.
        Camera playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == note)
            {
                ui_crosshair.SetActive(false);
                note.SetActive(false);
                ui_note.SetActive(true);
                viewing = true;
                permsScript.disablePlayer();
                StartCoroutine(ViewingNote());

                speaker_standalone.PlayOneShot(sound_page);
            }
            
        }

        // canExit is set one second after the note opens, so an early Space press is ignored.
        if(Input.GetKeyDown(KeyCode.Space) && viewing && canExit && !fs1)
        {
            StartCoroutine(Final());
            fs1 = true;
        }
    }

    public IEnumerator Final()
    {
        fs1 = true;
        // Turning settings off here means Escape during the ending only serves SkipCredits.
        options.playerCanChangeSettings = false;
        ui_note.SetActive(false);
        speaker_reveal.Play();
        speaker_wind.Stop();
        permsScript.enablePlayer();
        // The player regains control while the monster chases for 19.63 seconds before the
        // credits.
        monster.chasingplayer = true;

        yield return new WaitForSeconds(19.63f);

        permsScript.disablePlayer();
        ui_credits.SetActive(true);
        yield return new WaitForSeconds(5.37f);
        ui_title.SetActive(false);
        yield return new WaitForSeconds(1f);
        speaker_credits.Play();
        viewingcredits = true;
        ui_subcredits.SetActive(true);
        yield return new WaitForSeconds(40f);
        SceneManager.LoadScene("menu 2");
    }

    IEnumerator ViewingNote()
    {
        yield return new WaitForSeconds(1f);
        canExit = true;
    }

    /// <summary>
    /// Settings stay locked until the 4.6-second intro is over.
    /// </summary>
    IEnumerator Start()
    {
        permsScript.disablePlayer();

        speaker_intro.Play();
        yield return new WaitForSeconds(4.6f);

        permsScript.enablePlayer();
        speaker_sereneExit.Play();
        transScript.FadeToOpaque();
        speaker_wind.Play();
        options.playerCanChangeSettings = true;
    }
}
