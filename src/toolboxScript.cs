using UnityEngine;
using UnityEngine.SceneManagement;

public class toolboxScript : MonoBehaviour
{
    public globalVariables gl;
    public Animator anim;
    public GameObject latch1;
    public GameObject latch2;
    public GameObject trig_lid;
    public AudioSource speaker_latch1;
    public AudioSource speaker_latch2;
    public AudioSource speaker_lid;
    public bool latch1_open;
    public bool latch2_open;
    private bool opened;

    // Update is called once per frame
    void Update()
    {
        //for interacting with the toolbox
        Camera Camera = GameObject.Find ("Main Camera").GetComponent<Camera>(); //set a variable called "Camera"
        RaycastHit hit; //declare a variable called "hit"

        //this only activates the following "if" if the player is looking at something within
        //interaction distance. this is important to note, because other conditionals are within this one.
        if (Physics.Raycast(Camera.transform.position, Camera.transform.forward, out hit, gl.interactionDistance))
        {
            // The else-if chain handles at most one part per click; the hit collider must belong
            // to the latch or lid object itself, not to a child.
            if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == latch1 && !latch1_open)
            {
                speaker_latch1.Play();
                latch1.transform.localRotation = Quaternion.Euler(10.674f, 125.904f, 7.638f);
                latch1_open = true;
            } else if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == latch2 && !latch2_open)
            {
                speaker_latch2.Play();
                latch2.transform.localRotation = Quaternion.Euler(10.674f, 125.904f, 7.638f);
                latch2_open = true;
            } else if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_lid && opened == false)
            {
                anim.SetBool("toolbox closing", false);
                anim.SetBool("toolbox opening", true);
                speaker_lid.Play();
                opened = true;
            }
        }

        //enable the lid trigger when the latches are open
        if (latch1_open == true && latch2_open == true)
        {
            // The raycast doesn't hit inactive objects, so the lid can't be clicked until both
            // latches are open, starting from the next frame.
            trig_lid.SetActive(true);
        } else
        {
            trig_lid.SetActive(false);
        }

    }

    //this script is so we can open the toolbox without exposing a variable publicly (kinda like SendMessage)
    public void openSilently()
    {
        anim.SetBool("toolbox closing", false);
        anim.SetBool("toolbox opening", true);
        // This works like clicking the lid but plays no sound; opened then blocks the lid click.
        opened = true;
    }
}
