using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Clicking the knob toggles the vice, with a one-second lockout between toggles. The drill pickup
/// collider follows the open state.
/// </summary>
public class vice : MonoBehaviour
{
    public globalVariables gl;
    public inventoryManager inventory;
    public casingHost casing;
    public batteryCharger batteryScript;
    public Animator anim;
    public GameObject knob;
    public GameObject trig_drilpickup;
    public bool open;
    public bool playerCanUseVice = true;
    public AudioSource speaker_vice;
    public AudioClip sound_squeak1;
    public AudioClip sound_squeak2;

    // Start is called before the first frame update
    void Start()
    {
        //prevent premature channeling of drill to drill pickup
        trig_drilpickup.GetComponent<MeshCollider>().enabled = false;
        batteryScript.battery.GetComponent<pickupProperties>().objectCanBePickedUp = true;
    }

    // Update is called once per frame
    void Update()
    {
        // This runs in Update, before LateUpdate handles clicks, so the collider follows a toggle
        // one frame later.
        EnableMeshCollider();
    }

    void LateUpdate()
    {
        //for interacting with the vice
        Camera Camera = GameObject.Find ("Main Camera").GetComponent<Camera>(); //set a variable called "Camera"
        RaycastHit hit; //declare a variable called "hit"

        //this only activates the following "if" if the player is looking at something within
        //interaction distance. this is important to note, because other conditionals are within this one.
        if (Physics.Raycast(Camera.transform.position, Camera.transform.forward, out hit, gl.interactionDistance))
        {
            if (Input.GetButtonDown("Fire1") && hit.collider.gameObject == knob)
            {
                //if the vice is open and the player can use the vice...
                if (open == true && playerCanUseVice == true)
                {
                    // Closing makes the battery pickable again wherever it lies.
                    StartCoroutine(JankPreventer());
                    //close the vice...
                    CloseVice();
                    //let the battery be picked up again
                    batteryScript.battery.GetComponent<pickupProperties>().objectCanBePickedUp = true;
                    open = false;
                }
                //if the vice is closed and the player can use the vice...
                else if (open == false && playerCanUseVice == true)
                {
                    StartCoroutine(JankPreventer());
                    //open the vice...
                    OpenVice();
                    //if the battery isn't at the intake spot, it can't be picked up while the vice is open
                    if ((Vector3.Distance(batteryScript.battery.transform.position, batteryScript.batterypos_intake.transform.position)) > 0.1f)
                    {
                        // More than 0.1 units from the intake spot makes the battery unpickable
                        // while the vice is open; at 0.05 it stays pickable.
                        batteryScript.battery.GetComponent<pickupProperties>().objectCanBePickedUp = false;
                    }
                    open = true;
                }
            }
            
        }

    }

    //enable the drill pickup mesh if the drill hasn't been placed in the drill casing yet (which is why the animation doesn't use this method)
    private void EnableMeshCollider()
    {
        // Once drillInCasing is true, the collider keeps the state it was last given.
        if (casing.drillInCasing == false)
        {
            trig_drilpickup.GetComponent<MeshCollider>().enabled = open; //set the state of the mesh collider (and thus the drill pickup) to the state of the vice
        }
    }

    //opening and closing the vice are public to support the "SendMessage" call from repair_toolboxCutsceneManager
    public void OpenVice()
    {
        // OpenVice and CloseVice only play sound and set the Animator; they leave open unchanged,
        // so outside callers must keep open in step.
        speaker_vice.PlayOneShot(sound_squeak1);
        anim.SetBool("close", false);
        anim.SetBool("open", true);
    }

    public void CloseVice()
    {
        speaker_vice.PlayOneShot(sound_squeak2);
        anim.SetBool("open", false);
        anim.SetBool("close", true);
    }

    IEnumerator JankPreventer()
    {
        playerCanUseVice = false;
        yield return new WaitForSeconds (1);
        //once the coroutine finishes running (1 second), the vice can be used again
        playerCanUseVice = true;
    }
}
