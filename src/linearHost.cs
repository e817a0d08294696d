/*
 * Sets up the main level from the PlayerPrefs key "from checkpoint". A value of 0 plays the
 * fresh-start sequence with the door sound, fade-in and main music. A value of 1 restores the
 * checkpoint state, moves the player to the spawn point and starts the computer's security alert.
 * ShowHint pauses the game on a hint panel that Space closes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class linearHost : MonoBehaviour
{
    public optionsHost options;
    public toolboxScript toolbox;
    public computerHost computer;
    public musicHost music;
    public permissions permScript;
    public transition transScript;
    public RawImage viewblocker;

    public GameObject hintParent;
    public GameObject player;
    public GameObject pos_checkpointspawn;

    public GameObject breakpoints_layer1;
    public GameObject breakpoints_layer2;

    public GameObject trig_hint;

    public Color color;
    bool viewing;

    public AudioSource speaker_door;
    public AudioSource speaker_ambience_track1;

    void Update()
    {
        // Restores normal time, which also resumes WaitForSeconds coroutines frozen by ShowHint,
        // and lets the settings menu open again.
        if(viewing && Input.GetKeyDown(KeyCode.Space))
        {
            hintParent.SetActive(false);
            Time.timeScale = 1;
            viewing = false;
            options.playerCanChangeSettings = true;
        }
    }

    /// <summary>
    /// Start runs as a coroutine. A missing key reads as 0 and gives the fresh start, and any value
    /// other than 0 or 1 skips both branches.
    /// </summary>
    IEnumerator Start()
    {

        if (PlayerPrefs.GetInt("from checkpoint") == 0)
        {
            viewblocker.color = color;

            // The player stays frozen for 3 seconds, and the door sound plays after the first
            // second.
            permScript.disablePlayer();

            yield return new WaitForSeconds(1f);
            speaker_door.Play();

            yield return new WaitForSeconds(2f);

            permScript.enablePlayer();

            transScript.FadeToOpaque();

            music.PlayMain();
        }



        else if (PlayerPrefs.GetInt("from checkpoint") == 1)
        {
            // The checkpoint state opens the toolbox silently, stops the terminal sound, turns off
            // the hint trigger and swaps breakpoint layer 1 for layer 2.
            toolbox.openSilently();

            computer.speaker_terminal.Stop();
            trig_hint.SetActive(false);

            breakpoints_layer1.SetActive(false);
            breakpoints_layer2.SetActive(true);

            player.transform.position = pos_checkpointspawn.transform.position;

            viewblocker.color = color;

            permScript.disablePlayer();
            yield return new WaitForSeconds(1f);
            permScript.enablePlayer();

            computer.StartCoroutine("SecurityAlert");
        }
    }

    public void ShowHint()
    {
        hintParent.SetActive(true);
        // A time scale of 0 also stops this level's WaitForSeconds timers until Space resets it.
        Time.timeScale = 0;
        viewing = true;
        // Clears the flag that menuHost sets to 1 when a new game starts.
        PlayerPrefs.SetInt("show drop hint", 0);
    }
}
