/*
 * Steps through the intro text entries on Space, then loads the "main" scene. Start locks the
 * cursor and waits 3 s before showing the first entry. Each later press hides every entry, shows
 * the next one and plays the entry sound at a random pitch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class introMonologue : MonoBehaviour
{
    public GameObject[] entries;
    bool visible;
    public int index;
    public AudioSource speaker_entry, speaker_ambience;
    public AudioClip sound_entry, sound_entry1;
    public float range1,range2;
    float pitch;
    bool fs1;
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && visible)
        {
            // Index 12 is the last entry, so the entries array needs at least 13 elements. The
            // press after the last entry starts the scene change.
            if(index != 12)
            {
                index++;
                HideAll();
                GetNextEntry();
                PlaySound();
            }
            else
            {
                HideAll();
                StartCoroutine(GoToMainScene());
            }
        }
    }
    private void PlaySound()
    {
        pitch = Random.Range(range1,range2);
        speaker_entry.pitch = pitch;
        speaker_entry.PlayOneShot(sound_entry);
    }
    private void GetNextEntry()
    {
        entries[index].SetActive(true);
    }
    private void HideAll()
    {
        foreach(GameObject g in entries)
        {
            g.SetActive(false);
        }
    }
    IEnumerator GoToMainScene()
    {
        // More presses during the 3 s wait start more copies of this coroutine. fs1 limits the
        // closing sound and the stopping of the ambience to the first copy.
        if (!fs1)
        {
            speaker_entry.PlayOneShot(sound_entry1);
            speaker_ambience.Stop();
            fs1 = true;
        }
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("main");
    }
    IEnumerator Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        visible  = false;
        yield return new WaitForSeconds(3f);
        entries[0].SetActive(true);
        visible = true;
        PlaySound();
    }
}
