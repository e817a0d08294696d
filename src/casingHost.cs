/*
 * Handles putting the drill into the casing or into the vice by clicking intake triggers while
 * holding it, and tracks whether the drill sits in the casing. Each frame, Update handles clicks,
 * switches the battery collider and the intake triggers from drillInCasing, recomputes
 * drillInCasing from the drill's position, and applies casingLocked to the drill's pickup flag.
 * drillInCasing is copied into drillProperties, and computerHost reads it from there before it
 * runs diagnostics; computerHost also sets casingLocked while it checks the drill.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class casingHost : MonoBehaviour
{
    public globalVariables gl;
    public batteryCharger batteryScript;
    public vice viceScript;
    public drillProperties drillData;
    public inventoryManager inventory;
    public GameObject battery;
    public GameObject casingParent;
    public GameObject trig_drillintake;
    public GameObject trig_viceintake;
    public GameObject trig_batteryintake;
    public GameObject drill;
    public GameObject pos_drillInCasing;
    public GameObject pos_drillInVice;
    public bool drillInCasing;
    /// <summary>
    /// DisableRemovingDelay clears this for 0.5 seconds after each insertion, so any further clicks
    /// in that time are ignored.
    /// </summary>
    public bool playerCanInsert;
    /// <summary>
    /// Set by computerHost; while it is true, the drill cannot be picked up.
    /// </summary>
    public bool casingLocked;
    public AudioSource speaker_insert_casing;
    public AudioSource speaker_insert_vice;


    void Start()
    {
        playerCanInsert = true;
    }

    void Update()
    {
        // EnableMeshColliders runs before CheckIfDrillInCasing, so it uses the previous frame's
        // drillInCasing.
        DrillInsertion();
        EnableMeshColliders();
        CheckIfDrillInCasing();
        CaseLocking();
    }
    void CaseLocking()
    {
        if(casingLocked == true)
        {
            drill.GetComponent<pickupProperties>().objectCanBePickedUp = false;
        }
        else if(casingLocked == false)
        {
            drill.GetComponent<pickupProperties>().objectCanBePickedUp = true;
        }
    }
    void DrillInsertion()
    {
        RaycastHit hit;
        Camera playerCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if(Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, gl.interactionDistance))
        {
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_drillintake && inventory.heldObject == "drill" && drillInCasing == false && playerCanInsert == true)
            {
                speaker_insert_casing.Play();
                drill.transform.position = pos_drillInCasing.transform.position;
                drill.transform.rotation = pos_drillInCasing.transform.rotation;
                // The drill is placed first and then parented to casingParent, so it keeps the
                // casing pose while it moves with the casing.
                drill.transform.parent = null;
                drill.transform.parent = casingParent.transform;
                StartCoroutine(DisableRemovingDelay());
                inventory.InsertObjectWithoutParentingBullshit();
                
            }
            // Vice insertion needs the vice to be open and the inventory to allow pickup. The
            // drill is unparented and left in world space at the vice marker.
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_viceintake && inventory.heldObject == "drill" && playerCanInsert == true && inventory.playerAllowedToPickUp == true && viceScript.open == true)
            {
                speaker_insert_vice.Play();
                

                StartCoroutine(DisableRemovingDelay());

                drill.transform.parent = null;
                drill.transform.position = pos_drillInVice.transform.position;
                drill.transform.rotation = pos_drillInVice.transform.rotation;
                inventory.InsertObjectWithoutParentingBullshit();
       
            }
        }
    }

    /// <summary>
    /// Performs the same casing placement as the click branch above, but without the raycast, the
    /// held-object check or the playerCanInsert check.
    /// </summary>
    public void InsertDrill()
    {
        speaker_insert_casing.Play();
        drill.transform.position = pos_drillInCasing.transform.position;
        drill.transform.rotation = pos_drillInCasing.transform.rotation;
        drill.transform.parent = null;
        drill.transform.parent = casingParent.transform;
        StartCoroutine(DisableRemovingDelay());
        inventory.InsertObjectWithoutParentingBullshit();
    }

    void CheckIfDrillInCasing()
    {
        // The drill counts as in the casing when it is within 0.1 units of the marker; for
        // example, 0.05 units counts as inside and 0.2 units does not.
        if(Vector3.Distance(drill.transform.position, pos_drillInCasing.transform.position) < 0.1f)
        {
            drillInCasing = true;
            drillData.drillInCasing = true;
        }
        else
        {
            drillInCasing = false;
            drillData.drillInCasing = false;

        }
    }
    void EnableMeshColliders()
    {
        // While the drill is in the casing, the battery's collider is on only if the battery is in
        // the charger, so the battery cannot be clicked while it sits in the cased drill.
        if(drillInCasing == true && batteryScript.batteryInside == false)
        {
            battery.GetComponent<MeshCollider>().enabled = false;
        }
        else
        {
            battery.GetComponent<MeshCollider>().enabled = true;
        }

        // Both intake triggers are hidden while the drill is in the casing, which stops a second
        // insertion.
        if(drillInCasing == true)
        {
            trig_drillintake.SetActive(false);
            trig_batteryintake.SetActive(false);
        }
        else
        {
            trig_drillintake.SetActive(true);
            trig_batteryintake.SetActive(true);
        }
    }
    IEnumerator DisableRemovingDelay()
    {
        playerCanInsert = false;
        yield return new WaitForSeconds(0.5f);
        playerCanInsert = true;
    }
}
