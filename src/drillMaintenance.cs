/*
 * Runs hands-on maintenance of a drill held in a vice. Each frame it checks whether the drill sits
 * in the closed vice, then handles clicks aimed from the main camera at two screws, a latch, oil
 * and coolant caps, a drill key and a drill bit. Shared flags gate the steps in a fixed order:
 * both screws open unlock the latch, an open latch allows the caps, and both caps must be closed
 * before the latch moves again. Timed actions run as coroutines that clear a permission flag,
 * wait, then restore it, so clicks made during an animation are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class drillMaintenance : MonoBehaviour
{
    [Header("GLOBAL FIELDS")]
    public globalVariables gl;
    public batteryCharger batteryScript;
    public inventoryManager inventory;
    public vice viceScript;
    public GameObject drill, drill_vicepos;
    /// <summary>
    /// Recomputed every frame by CheckIfDrillInVice, and every click handler requires it.
    /// </summary>
    public bool drillInVice;
    

    [Header("SCREWING")]
    public bool playerCanScrew;
    public bool screw1_open, screw2_open;
    public GameObject screwdriver1, screwdriver2;
    public GameObject trig_screw1, trig_screw2;
    public Animator anim_screw1, anim_screw2;
    public AudioSource speaker_screw1, speaker_screw2;
    public AudioClip sound_unscrew, sound_screw1, sound_screw2;

    [Header("LATCH")]
    public AudioSource speaker_latch;
    public AudioClip sound_latchopen,sound_latchclose;
    public GameObject trig_latchhandle;
    public Animator anim_latch;
    /// <summary>
    /// Overwritten every frame in Latch from the two screw flags, so setting it by hand has no
    /// lasting effect.
    /// </summary>
    public bool latchUnlocked = false;
    public bool latchOpen = false;
    public bool playerCanUseLatch = false;

    [Header("FLUID CAPS")]
    public GameObject oilCap, coolantCap;
    public GameObject trig_oilintake, trig_coolantintake;
    public GameObject obj_oil, obj_coolant;
    public AudioSource speaker_cap1, speaker_cap2, speaker_cap1_other, speaker_cap2_other;
    public AudioClip sound_fluid1, sound_fluid2, sound_opencap, sound_closecap;
    /// <summary>
    /// A value of 1 means full and 0 means empty. Pouring only raises 0 to 1, and nothing in this
    /// class lowers a level.
    /// </summary>
    public int oilLevel = 1, coolantLevel = 1;
    public bool oilCap_open, coolantCap_open;

    [Header("DRILL KEY")]
    public GameObject trig_keyintake;
    public GameObject trig_drillbitintake;
    public GameObject object_keyInDrill,drillSubParent;
    public GameObject drillBitsParent,drillbit_new,drillbit_broken;
    public GameObject casing_closed,casing_open;
    public AudioSource speaker_drillbitdrop,speaker_keyhole;
    public AudioClip sound_keyturn, sound_removedrillkey;
    public Animator key_anim;
    public bool casingOpen;
    public bool keyInDrill;
    /// <summary>
    /// Cleared for 1.2 s by DrillKeyFixer after each key insertion.
    /// </summary>
    private bool canUseDrillKey = true;
    public bool playerCanInsertDrillKey;
    public bool playerCanRemoveDrillKey;
    /// <summary>
    /// drillProperties reads this as drillbit_functioning.
    /// </summary>
    public bool newDrillBitInserted;
    /// <summary>
    /// Controls whether drillBitsParent is active; see the end of DrillKey.
    /// </summary>
    public bool drillBitInside;
    void Start()
    {
        MaintenanceOnStart();
    }
    void Update()
    {
        // The vice check runs before the three click handlers, so a click sees this frame's vice
        // state.
        SendDataToDrillProperties();
        CheckIfDrillInVice();
        Latch();
        FluidCaps();
        DrillKey();
    }
    void SendDataToDrillProperties()
    {

    }


    /// <summary>
    /// Resets the drill to a fully serviced state: full battery and fluids, a new bit fitted, key
    /// out, screws usable and latch closed.
    /// </summary>
    private void MaintenanceOnStart()
    {
        batteryScript.batteryValue = 100;
        oilLevel = 1;
        coolantLevel = 1;
        batteryScript.ParentBatteryToDrill();
        drillBitInside = true;
        // This assumes drillBitsParent has at least two children. Child 0 is treated as the broken
        // bit and child 1 as the new one, so reordering them in the hierarchy swaps their roles.
        drillbit_broken = drillBitsParent.transform.GetChild(0).gameObject;
        drillbit_new = drillBitsParent.transform.GetChild(1).gameObject;
        newDrillBitInserted = true;
        casingOpen = false;
        drillbit_new.SetActive(true);
        drillbit_broken.SetActive(false);
        playerCanRemoveDrillKey = false;
        playerCanInsertDrillKey = true;
        object_keyInDrill.SetActive(false);
        // The screwdriver models at the screws stay hidden until a screwing coroutine shows them.
        screwdriver1.GetComponent<MeshRenderer>().enabled = false;
        screwdriver2.GetComponent<MeshRenderer>().enabled = false;
        playerCanScrew = true;
        playerCanUseLatch = true;
        latchOpen = false;
        latchUnlocked = false;
    }
    private void CheckIfDrillInVice()
    {
        // The drill counts as held only within 0.1 world units of the vice mark and only while the
        // vice is closed. For example, a drill 0.05 away counts only until the vice opens.
        if(Vector3.Distance(drill.transform.position,drill_vicepos.transform.position) < 0.1 && !viceScript.open) { drillInVice = true; }
        else { drillInVice = false; }
    }
    private void Latch()
    {
        RaycastHit hit;
        // The camera is looked up by name each frame, and FluidCaps and DrillKey repeat the same
        // lookup.
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        // GetButtonDown is true only on the frame of the press, so each click acts at most once.
        // The hit is the first collider within gl.interactionDistance.
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit,gl.interactionDistance) && Input.GetButtonDown("Fire1") && drillInVice)
        {
            // A screw turns only while the latch is closed. JankPreventer blocks picking up and
            // the vice for 1.5 s, while the turn itself takes 2 s.
            if (hit.collider.gameObject == trig_screw1 && playerCanScrew && inventory.heldObject == "screwdriver" && !latchOpen)
            {
                StartCoroutine(JankPreventer());
                StartCoroutine(Screwing1());
            }
            if (hit.collider.gameObject == trig_screw2 && playerCanScrew && inventory.heldObject == "screwdriver" && !latchOpen)
            {
                StartCoroutine(JankPreventer());
                StartCoroutine(Screwing2());
            }
            // The latch moves only with both screws open and both caps closed. The flag is cleared
            // here at once so that a click on the next frame cannot start a second LatchConfig.
            if (hit.collider.gameObject == trig_latchhandle && latchUnlocked && playerCanUseLatch && !oilCap_open && !coolantCap_open)
            {
                playerCanUseLatch = false;
                StartCoroutine(LatchConfig());
            }
        }
        // Because this is derived every frame, reclosing either screw relocks the latch.
        if (screw1_open && screw2_open) { latchUnlocked = true; }else { latchUnlocked = false; }
    }

    private void FluidCaps()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        // Caps and intakes respond only while the latch is open.
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, gl.interactionDistance) && Input.GetButtonDown("Fire1") && drillInVice && latchOpen)
        {
            if (hit.collider.gameObject == oilCap)
            {
                if(oilCap_open == true) 
                {
                    speaker_cap1.PlayOneShot(sound_closecap);
                    oilCap_open = false;
                }
                else
                {
                    speaker_cap1.PlayOneShot(sound_opencap);
                    oilCap_open = true;
                }
            }
            if (hit.collider.gameObject == coolantCap)
            {
                if (coolantCap_open == true)
                {
                    speaker_cap2.PlayOneShot(sound_closecap);
                    coolantCap_open = false;
                }
                else
                {
                    speaker_cap2.PlayOneShot(sound_opencap);
                    coolantCap_open = true;
                }
            }
            // Pouring needs the matching bottle and an empty level. Clicking again once the level
            // is 1 does nothing.
            if (hit.collider.gameObject == trig_oilintake && inventory.heldObject == "oil bottle" && oilLevel == 0)
            {
                speaker_cap1_other.PlayOneShot(sound_fluid1);
                oilLevel++;
            }
            if (hit.collider.gameObject == trig_coolantintake && inventory.heldObject == "coolant bottle" && coolantLevel == 0)
            {
                speaker_cap2_other.PlayOneShot(sound_fluid2);
                coolantLevel++;
            }
        }

        if (oilCap_open == true)
        {
            // Keeps the cap's tilt about x and z; the y value of 120 or 0 sets the visible cap turn.
            oilCap.transform.localRotation = Quaternion.Euler(oilCap.transform.localEulerAngles.x, 120, oilCap.transform.localEulerAngles.z);
        }
        else
        {
            oilCap.transform.localRotation = Quaternion.Euler(oilCap.transform.localEulerAngles.x, 0, oilCap.transform.localEulerAngles.z);
        }

        if (coolantCap_open == true)
        {
            coolantCap.transform.localRotation = Quaternion.Euler(coolantCap.transform.localEulerAngles.x, 120, coolantCap.transform.localEulerAngles.z);
        }
        else
        {
            coolantCap.transform.localRotation = Quaternion.Euler(coolantCap.transform.localEulerAngles.x, 0, coolantCap.transform.localEulerAngles.z);
        }
        // A fluid model is shown only when its level is exactly 1.
        if(oilLevel == 1) { obj_oil.SetActive(true); } else { obj_oil.SetActive(false); }
        if(coolantLevel == 1) { obj_coolant.SetActive(true); } else { obj_coolant.SetActive(false); }
        
    }

    private void DrillKey()
    {
        RaycastHit hit;
        Camera cam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if (Physics.Raycast(cam.transform.position, cam.transform.forward, out hit, gl.interactionDistance) && Input.GetButtonDown("Fire1") && drillInVice)
        {
            // Insertion hands the key over through several inventory calls, then runs the timed
            // InsertDrillkey.
            if (hit.collider.gameObject == trig_keyintake && inventory.heldObject == "drill key" && !keyInDrill && playerCanInsertDrillKey)
            {
                inventory.InsertDrillKey();
                StartCoroutine(DrillKeyFixer());
                // The inventory coroutine is started by its name as a string, so renaming that
                // method fails at run time rather than at compile time.
                inventory.StartCoroutine("EnablePickUpAfterDelay");
                inventory.InsertObjectWithoutParentingBullshit();
                StartCoroutine(InsertDrillkey());
            }
            // Removal is possible only once InsertDrillkey has finished and set
            // playerCanRemoveDrillKey.
            if (hit.collider.gameObject == object_keyInDrill && keyInDrill && playerCanRemoveDrillKey)
            {
                StartCoroutine(RemoveDrillKey());
                inventory.ResetDrillKeys();
            }
            // A bit is accepted only with the casing open and no bit inside, so each key cycle
            // allows one fitting.
            if(hit.collider.gameObject == trig_drillbitintake && casingOpen && inventory.heldObject == "drill bit" && !drillBitInside)
            {
                inventory.ResetDrillBit();
                drillbit_new.SetActive(true);
                drillBitInside = true;
                newDrillBitInserted = true;
            }
        }

        // The inserted key's collider is active only while removal is allowed, so before that a
        // raycast does not stop on it.
        object_keyInDrill.GetComponent<MeshCollider>().enabled = playerCanRemoveDrillKey;
        if (casingOpen)  {
            casing_open.SetActive(true);
            casing_closed.SetActive(false);
            // Moves the bits parent to z = -0.01303 while the casing is open and to -0.01281 while
            // it is closed. x and y are kept as they are.
            drillBitsParent.transform.localPosition = new Vector3(drillBitsParent.transform.localPosition.x,drillBitsParent.transform.localPosition.y, -0.01303f);
        }
        else
        {
            casing_closed.SetActive(true);
            casing_open.SetActive(false);
            drillBitsParent.transform.localPosition = new Vector3(drillBitsParent.transform.localPosition.x, drillBitsParent.transform.localPosition.y, -0.01281f);
        }
        // The bit models show only while a bit is inside.
        drillBitsParent.SetActive(drillBitInside);
    }

    IEnumerator DrillKeyFixer()
    {
        canUseDrillKey = false;
        yield return new WaitForSeconds(1.2f);
        canUseDrillKey = true;
    }
    /// <summary>
    /// Timeline: at 0 s the key turns and is shown, at 0.6 s the bit drops out and the casing
    /// opens, and at 1.0 s removal is allowed. The drop sound plays only if a bit was inside.
    /// </summary>
    IEnumerator InsertDrillkey()
    {
        speaker_keyhole.PlayOneShot(sound_keyturn);
        keyInDrill = true;
        object_keyInDrill.SetActive(true);
        key_anim.SetBool("reset", false);
        key_anim.SetBool("insert", true);
        yield return new WaitForSeconds(0.6f);
        if (drillBitInside) { speaker_drillbitdrop.Play(); }
        drillBitInside = false;
        drillbit_broken.SetActive(false);
        drillbit_new.SetActive(false);
        newDrillBitInserted = false;
        casingOpen = true;
        yield return new WaitForSeconds(0.4f);
        playerCanRemoveDrillKey = true;
    }
    /// <summary>
    /// The casing closes and the key vanishes at once. A new insertion is re-allowed after 1 s.
    /// </summary>
    public IEnumerator RemoveDrillKey()
    {
        speaker_keyhole.PlayOneShot(sound_removedrillkey);
        playerCanRemoveDrillKey = false;
        casingOpen = false;
        object_keyInDrill.SetActive(false);
        keyInDrill = false;
        yield return new WaitForSeconds(1f);
        playerCanInsertDrillKey = true;
    }
    

    /// <summary>
    /// Blocks picking up and the vice for 1.5 s.
    /// </summary>
    IEnumerator JankPreventer()
    {
        inventory.playerAllowedToPickUp = false;
        viceScript.playerCanUseVice = false;
        yield return new WaitForSeconds(1.5f);
        inventory.playerAllowedToPickUp = true;
        viceScript.playerCanUseVice = true;
    }


    IEnumerator LatchConfig()
    {
        // Waits one frame before reading latchOpen.
        yield return null;
        // Closing clears latchOpen at once, but opening sets it only after the 1 s animation. The
        // caps therefore become clickable only once the latch is fully open.
        if (latchOpen)
        {
            playerCanScrew = false;
            speaker_latch.PlayOneShot(sound_latchclose);
            anim_latch.SetBool("open latch", false);
            anim_latch.SetBool("close latch", true);
            latchOpen = false;
            yield return new WaitForSeconds(1f);
            playerCanUseLatch = true;
            playerCanScrew = true;
        }
        else if (!latchOpen)
        {
            playerCanScrew = false;
            speaker_latch.PlayOneShot(sound_latchopen);
            anim_latch.SetBool("close latch", false);
            anim_latch.SetBool("open latch", true);
            yield return new WaitForSeconds(1f);
            playerCanUseLatch = true;
            latchOpen = true;
            playerCanScrew = true;
        }
    }
    /// <summary>
    /// Toggles screw 1 over 2 s.
    /// </summary>
    IEnumerator Screwing1()
    {
        // Each screw blocks the latch during its turn.
        playerCanUseLatch = false;
        playerCanScrew = false;
        if (screw1_open)
        {
            anim_screw1.SetBool("screw open", false);
            anim_screw1.SetBool("screw closed", true);
            // The held item's renderer is hidden and the screwdriver at the screw is shown, then
            // they are swapped back after the wait.
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = false; 
            screwdriver1.GetComponent<MeshRenderer>().enabled = true;
            speaker_screw1.PlayOneShot(sound_screw1);
            yield return new WaitForSeconds(2f);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = true;
            screwdriver1.GetComponent<MeshRenderer>().enabled = false;
            screw1_open = false;
            playerCanScrew = true;
            playerCanUseLatch = true;
        }
        else if (!screw1_open)
        {
            anim_screw1.SetBool("screw closed", false);
            anim_screw1.SetBool("screw open", true);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = false;
            screwdriver1.GetComponent<MeshRenderer>().enabled = true;
            speaker_screw1.PlayOneShot(sound_unscrew);
            yield return new WaitForSeconds(2f);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = true;
            screwdriver1.GetComponent<MeshRenderer>().enabled = false;
            screw1_open = true;
            playerCanScrew = true;
            playerCanUseLatch = true;
        }
    }
    /// <summary>
    /// Does the same as Screwing1 for screw 2, with sound_screw2 when closing.
    /// </summary>
    IEnumerator Screwing2()
    {
        playerCanUseLatch = false;
        playerCanScrew = false; 
        if (screw2_open)
        {
            anim_screw2.SetBool("screw open", false);
            anim_screw2.SetBool("screw closed", true);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = false;
            screwdriver2.GetComponent<MeshRenderer>().enabled = true;
            speaker_screw2.PlayOneShot(sound_screw2);
            yield return new WaitForSeconds(2f);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = true;
            screwdriver2.GetComponent<MeshRenderer>().enabled = false;
            screw2_open = false;
            playerCanScrew = true;
            playerCanUseLatch = true;
         
        }
        else if (!screw2_open)
        {
            anim_screw2.SetBool("screw closed", false);
            anim_screw2.SetBool("screw open", true);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = false; 
            screwdriver2.GetComponent<MeshRenderer>().enabled = true;
            speaker_screw2.PlayOneShot(sound_unscrew);
            yield return new WaitForSeconds(2f);
            inventory.targetObject.GetComponent<MeshRenderer>().enabled = true;
            screwdriver2.GetComponent<MeshRenderer>().enabled = false;
            screw2_open = true;
            playerCanScrew = true;
            playerCanUseLatch = true;
        
        }

    }
}
