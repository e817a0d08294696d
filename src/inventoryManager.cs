/*
 * Lets the player pick up any object with pickupProperties by aiming at it and pressing Fire1,
 * hold it at a hand anchor, and put it back with Q. heldObject holds the objectName of what is in
 * hand, or an empty string, and every method here reads or clears it. Picking up saves the
 * object's pose in object_originalPosition, turns off its mesh colliders and parents it under
 * holdPosition. DropObject restores the pose and colliders and calls the battery charger or casing
 * scripts, depending on what is held and where it came from. Other scripts end a hold early
 * through the Insert and Reset methods.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class inventoryManager : MonoBehaviour
{
    public casingHost casing;
    public globalVariables gl;

    public vice viceScript;
    public drillMaintenance drillScript;
    public batteryCharger batteryScript;
    public AudioSource speaker_standalone;

    /// <summary>
    /// Anchor that gets each object's pickupProperties offset at pickup; the held object is
    /// parented under it.
    /// </summary>
    public Transform holdPosition;
    /// <summary>
    /// Marker placed at the picked-up object's world pose. A drop returns the object here, and a
    /// distance under 0.1 to the charger intake, drill battery slot or casing drill slot tells the
    /// code where the object was taken from.
    /// </summary>
    public Transform object_originalPosition;
    public GameObject targetObject;
    public pickupProperties targetInfo;

    public GameObject dropHint;

    //drill keys
    public GameObject drillkey1;
    public GameObject drillkey2;
    public GameObject drillkey3;
    /// <summary>
    /// Marker transforms that Start moves onto the three drill keys, so ResetDrillKeys can put the
    /// keys back.
    /// </summary>
    public GameObject drillkey_pos1;
    public GameObject drillkey_pos2;
    public GameObject drillkey_pos3;


    public GameObject pos_drillbitoriginal;
    public GameObject pickup_drillbit;

    public GameObject pos_drillincasing;

    /// <summary>
    /// Shows the drop hint on a pickup; DropHint clears it only when its 4 seconds are over.
    /// </summary>
    public bool pickingUpForFirstTime;
    /// <summary>
    /// False during the one-second lockout after each pickup, which blocks both further pickups and
    /// the Q drop.
    /// </summary>
    public bool playerAllowedToPickUp;

    /// <summary>
    /// An empty string means nothing is held, and pickup requires that.
    /// </summary>
    public string heldObject;

    void Start()
    {
        //remember original positioning
        drillkey_pos1.transform.position = drillkey1.transform.position;
        drillkey_pos1.transform.rotation = drillkey1.transform.rotation;

        drillkey_pos2.transform.position = drillkey2.transform.position;
        drillkey_pos2.transform.rotation = drillkey2.transform.rotation;

        drillkey_pos3.transform.position = drillkey3.transform.position;
        drillkey_pos3.transform.rotation = drillkey3.transform.rotation;

        heldObject = "";
        pickingUpForFirstTime = true;
    }
    void Update()
    {
        RaycastHit hit;
        // The camera is found by the name "Main Camera" each frame, so the scene needs an object
        // with that name.
        Camera playerCamera = GameObject.Find("Main Camera").GetComponent<Camera>();

        // A Fire1 press only counts if the ray hits something within gl.interactionDistance, and
        // that distance is 0 while optionsHost shows the settings.
        if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out hit, gl.interactionDistance))
        {
            var target = hit.collider.gameObject;

            if(Input.GetButtonDown("Fire1"))
            {
                // Pickup needs a pickupProperties component, empty hands, no active lockout and
                // the object's own objectCanBePickedUp flag.
                if (target.GetComponent<pickupProperties>() != null && heldObject == "" && playerAllowedToPickUp && target.GetComponent<pickupProperties>().objectCanBePickedUp)
                {
                    if(pickingUpForFirstTime)
                        StartCoroutine(DropHint());

                    // These coroutines on the vice and battery charger scripts are started by name
                    // on every pickup.
                    viceScript.StartCoroutine("JankPreventer");
                    batteryScript.StartCoroutine("Jank");
                    StartCoroutine(EnablePickUpAfterDelay());
                    targetObject = target;
                    targetInfo = targetObject.GetComponent<pickupProperties>();
                    heldObject = targetInfo.objectName;
                    // The pose is saved before the object moves, because DropObject and the
                    // battery checks below depend on where it came from.
                    object_originalPosition.transform.position = targetObject.transform.position;
                    object_originalPosition.transform.rotation = targetObject.transform.rotation;

                    

                    //disable the meshcollider of the object, so it doesnt bump into something and fly away
                    if (targetObject.GetComponent<MeshCollider>() != null)
                    {
                        // Only direct children are visited, and only when the root itself has a
                        // MeshCollider.
                        foreach (Transform child in targetObject.transform)
                        {
                            if (child.GetComponent<MeshCollider>() != null)
                            {
                                child.GetComponent<MeshCollider>().enabled = false;
                            }
                        }

                        targetObject.GetComponent<MeshCollider>().enabled = false;
                    }

                    //moving the object exactly where we wanted it to be
                    holdPosition.transform.localPosition = new Vector3(targetInfo.positionX, targetInfo.positionY, targetInfo.positionZ);
                    holdPosition.transform.localRotation = Quaternion.Euler(targetInfo.rotationX, targetInfo.rotationY, targetInfo.rotationZ);

                    targetObject.transform.position = holdPosition.transform.position;
                    targetObject.transform.rotation = holdPosition.transform.rotation;

                    // Parenting keeps the object at the anchor as the player moves and looks
                    // around.
                    targetObject.transform.parent = holdPosition.transform;

                    if(targetInfo.pickUpSound != null)
                    {
                        speaker_standalone.PlayOneShot(targetInfo.pickUpSound);
                    }

                    // The drill bit's first child renderer is shown only while the bit is held;
                    // DropObject hides it again.
                    if(heldObject == "drill bit")
                    {
                        targetObject.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = true;
                    }

                    // A battery taken from the charger intake plays the removal sound and turns
                    // the machine off at once. After one second, batteryDelay marks the charger
                    // empty and turns its intake trigger back on.
                    if(heldObject == "battery" && (Vector3.Distance(object_originalPosition.transform.position, batteryScript.batterypos_intake.transform.position) < 0.1f))
                    {
                        StartCoroutine(batteryDelay());
                        batteryScript.speaker_intake.PlayOneShot(batteryScript.sound_removebattery);
                        batteryScript.TurnOffMachine();
                    }

                    // A battery taken from the drill turns the drill intake trigger back on after
                    // one second.
                    if (heldObject == "battery" && (Vector3.Distance(object_originalPosition.transform.position, batteryScript.batterypos_drill.transform.position) < 0.1f))
                    {
                        StartCoroutine(batteryDelay2());
                    }
                }
            }
        }

        // A drop also needs the lockout to be over, and a held drill cannot be dropped while
        // viceScript.open is false.
        if(Input.GetKeyDown("q") && heldObject != "" && playerAllowedToPickUp)
        {
            if(!(heldObject == "drill" && viceScript.open == false))
            {
                DropObject();
            }
        }
    }

    /// <summary>
    /// Puts the held object back where it was picked up and turns its colliders on again. Batteries
    /// and drills first trigger the charger or casing logic tied to that position, and drill keys
    /// go through ResetDrillKeys.
    /// </summary>
    public void DropObject()
    {
        if (heldObject == "drill bit")
        {
            targetObject.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
        }

        // A battery that came from the charger intake is detached from the charger; the intake
        // trigger turns off and the drill intake trigger turns on.
        if (heldObject == "battery" && (Vector3.Distance(object_originalPosition.transform.position, batteryScript.batterypos_intake.transform.position) < 0.1f))
        {
            batteryScript.ClearBatteryParent();
            batteryScript.trig_intake.SetActive(false);
            batteryScript.trig_drillIntake.SetActive(true);
        }

        // A battery that came from the drill slot is parented back to the drill.
        if (heldObject == "battery" && (Vector3.Distance(object_originalPosition.transform.position, batteryScript.batterypos_drill.transform.position) < 0.1f))
        {
            //connect battery to drill
            batteryScript.ParentBatteryToDrill();
            batteryScript.trig_drillIntake.SetActive(false);
        }

        // Drill keys are not restored to object_originalPosition; all three are reset to the poses
        // recorded in Start.
        if (heldObject != "drill key")
        {
            targetObject.transform.parent = null;
            targetObject.transform.position = object_originalPosition.transform.position;
            targetObject.transform.rotation = object_originalPosition.transform.rotation;

            // A drill that came from the casing slot is inserted again and reparented under the
            // casing rather than left free.
            if (heldObject == "drill" && (Vector3.Distance(object_originalPosition.transform.position, pos_drillincasing.transform.position) < 0.1f))
            {
                //is going to be inserted into drill casing
                casing.InsertDrill();
                targetObject.transform.parent = casing.casingParent.transform;
            }

            heldObject = "";
        }
        else
        {
            heldObject = "";
            ResetDrillKeys();
        }

        // Turns the colliders back on, matching the pickup step, and touches child colliders only
        // when the root has a MeshCollider.
        if (targetObject.GetComponent<MeshCollider>() != null)
        {
            targetObject.GetComponent<MeshCollider>().enabled = true;

            foreach (Transform child in targetObject.transform)
            {
                if (child.GetComponent<MeshCollider>() != null)
                {
                    child.GetComponent<MeshCollider>().enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// Returns all three drill keys to their Start poses, detaches them from any parent, and turns
    /// their colliders and renderers back on, which also shows a key hidden by InsertDrillKey.
    /// </summary>
    public void ResetDrillKeys()
    {
        drillkey1.transform.position = drillkey_pos1.transform.position;
        drillkey1.transform.rotation = drillkey_pos1.transform.rotation;

        drillkey2.transform.position = drillkey_pos2.transform.position;
        drillkey2.transform.rotation = drillkey_pos2.transform.rotation;

        drillkey3.transform.position = drillkey_pos3.transform.position;
        drillkey3.transform.rotation = drillkey_pos3.transform.rotation;

        drillkey1.transform.parent = null;
        drillkey2.transform.parent = null;
        drillkey3.transform.parent = null;

        drillkey1.GetComponent<MeshCollider>().enabled = true;
        drillkey2.GetComponent<MeshCollider>().enabled = true;
        drillkey3.GetComponent<MeshCollider>().enabled = true;

        drillkey1.GetComponent<MeshRenderer>().enabled = true;
        drillkey2.GetComponent<MeshRenderer>().enabled = true;
        drillkey3.GetComponent<MeshRenderer>().enabled = true;
    }

    /// <summary>
    /// Empties the hand and puts the drill bit back at its recorded position. Both the bit's
    /// renderer and its child's renderer end up hidden, with its collider on.
    /// </summary>
    public void ResetDrillBit()
    {
        heldObject = "";
        pickup_drillbit.transform.parent = null;
        pickup_drillbit.transform.GetChild(0).gameObject.GetComponent<MeshRenderer>().enabled = false;
        pickup_drillbit.transform.position = pos_drillbitoriginal.transform.position;
        pickup_drillbit.GetComponent<MeshRenderer>().enabled = false;
        pickup_drillbit.GetComponent<MeshCollider>().enabled = true;
    }

    /// <summary>
    /// Ends the hold and leaves the object at its current world position instead of returning it,
    /// with parent cleared and colliders on again.
    /// </summary>
    public void InsertObject()
    {
        heldObject = "";
        targetObject.transform.parent = null;

        if (targetObject.GetComponent<MeshCollider>() != null)
        {
            targetObject.GetComponent<MeshCollider>().enabled = true;

            foreach (Transform child in targetObject.transform)
            {
                if (child.GetComponent<MeshCollider>() != null)
                {
                    child.GetComponent<MeshCollider>().enabled = true;
                }
            }
        }

    }

    /// <summary>
    /// Empties the hand and hides the key. It stays parented under the anchor with colliders off
    /// until ResetDrillKeys runs.
    /// </summary>
    public void InsertDrillKey()
    {
        heldObject = "";
        targetObject.GetComponent<MeshRenderer>().enabled = false;
    }

    /// <summary>
    /// Only clears heldObject; the object's parent, pose and colliders are left for the caller.
    /// </summary>
    public void InsertObjectWithoutParentingBullshit()
    {
        heldObject = "";
    }

    IEnumerator DropHint()
    {
        dropHint.SetActive(true);

        yield return new WaitForSeconds(4f);

        dropHint.SetActive(false);
        pickingUpForFirstTime = false;
    }


    /// <summary>
    /// Started on every pickup; a second pickup cannot happen inside the one second.
    /// </summary>
    public IEnumerator EnablePickUpAfterDelay()
    {
        playerAllowedToPickUp = false;

        yield return new WaitForSeconds(1f);

        playerAllowedToPickUp = true;
    }

    /// <summary>
    /// Runs one second after a battery is taken from the charger intake.
    /// </summary>
    IEnumerator batteryDelay()
    {
        yield return new WaitForSeconds(1f);
        batteryScript.batteryInside = false;
        batteryScript.trig_intake.SetActive(true);
    }

    IEnumerator batteryDelay2()
    {
        yield return new WaitForSeconds(1f);
        batteryScript.trig_drillIntake.SetActive(true);
    }
}
