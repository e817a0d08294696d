/*
 * Runs a battery charger that the player works by clicking along the main camera's forward ray: a
 * power button switches the machine on and off, and clicking an intake trigger while holding the
 * battery places it either in the charger or back in the drill. Each frame, Update polls the
 * button, sets the screen and lights from machineOn and batteryInside, recomputes batteryInside
 * from where the battery sits, handles insertion clicks and writes batteryValue to the display as
 * a percentage. A coroutine started in Start adds one percent every incrementDelay seconds while
 * the machine is on, a battery is in the intake and the value is below 100. TurnOffMachine is
 * public so other scripts can power the charger down.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class batteryCharger : MonoBehaviour
{
    public globalVariables gl;
    public vice viceScript;
    public drillMaintenance drillScript;
    public inventoryManager inventory;
    public GameObject canvas_parent;
    public GameObject canvas_insertbattery;
    public GameObject canvas_percentage;
    public GameObject light_black;
    public GameObject light_green;
    public GameObject powerbutton;
    public GameObject powerbutton_in;
    public GameObject powerbutton_out;
    public GameObject drillFrame;
    public GameObject trig_intake;
    public GameObject trig_drillIntake;
    public GameObject batterypos_intake;
    public GameObject batterypos_drill;
    public GameObject battery;
    public AudioSource speaker_intake;
    public AudioSource speaker_charger;
    public AudioSource speaker_charger_hum;
    public AudioSource speaker_chargerbootup;
    public AudioClip sound_button;
    public AudioClip sound_insertbattery;
    public AudioClip sound_removebattery;
        
    public bool playerCanPressPowerButton;
    public bool machineOn;
    /// <summary>
    /// One of the four conditions chargingLoop checks, along with batteryInside, machineOn and
    /// batteryValue below 100; it starts true.
    /// </summary>
    public bool charging = true;
    bool looping = true;
    public bool batteryInside;

    public TMP_Text text_percentage;
    public string batteryValue_string;
    public string percentage_string;
    public string fullstring;

    public float incrementDelay;
    /// <summary>
    /// Charge in percent. Within this class only chargingLoop raises it, one step at a time, and it
    /// stops at 100 because the loop tests for less than 100 before adding.
    /// </summary>
    public int batteryValue;

    /// <summary>
    /// Must be true for the drill-insertion branch in InsertRemoveBattery; Start sets it true and
    /// Jank clears it for 0.2 seconds.
    /// </summary>
    bool unjanked;
    void Start()
    {
        // The battery begins attached to the drill frame, so it moves with the drill until it is
        // put into the charger.
        ParentBatteryToDrill();
        unjanked = true;
        percentage_string = "%";
        playerCanPressPowerButton = true;
        // chargingLoop runs for as long as this component exists and checks its conditions every
        // frame.
        StartCoroutine(chargingLoop());
    }

    void Update()
    {
        PowerButton();
        // States runs before CheckIfBatteryInside, so it uses the previous frame's batteryInside
        // and a newly inserted battery shows the percentage screen one frame later.
        States();
        CheckIfBatteryInside();

        InsertRemoveBattery();
        ShowPercentageValueOnDisplay();
    }
    void ShowPercentageValueOnDisplay()
    {
        batteryValue_string = batteryValue.ToString();
        // For example, a batteryValue of 42 gives "42%".
        fullstring = batteryValue.ToString() + percentage_string;
        text_percentage.text = fullstring;
    }
    void PowerButton()
    {
        RaycastHit hit;
        // The ray starts at the camera and runs along its forward direction up to
        // gl.interactionDistance, so a click counts only when the button is the first collider hit
        // within reach.
        Camera playerCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if(Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, gl.interactionDistance))
        {
            // AnnoyingPlayer clears playerCanPressPowerButton for one second after each press, so
            // any further clicks within that second are ignored.
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == powerbutton && playerCanPressPowerButton)
            {
                if(machineOn)
                {
                    TurnOffMachine();
                }
                else
                {
                    // The screen appears 0.5 seconds after the click, through
                    // ShowScreenAfterDelay, while the sound and lights change at once.
                    StartCoroutine(ShowScreenAfterDelay());
                    speaker_charger.PlayOneShot(sound_button);
                    speaker_charger_hum.Play();
                    // States only sets the lights while the machine is off, so the green light
                    // chosen here stays on for as long as the machine runs.
                    light_black.SetActive(false);
                    light_green.SetActive(true);
                    
                    machineOn = true;
                }
                StartCoroutine(AnnoyingPlayer());
                StartCoroutine(ButtonAnimation());
            }
        }
  
    }
    IEnumerator AnnoyingPlayer()
    {
        playerCanPressPowerButton = false;
        yield return new WaitForSeconds(1f);
        playerCanPressPowerButton = true;
    }
    IEnumerator ButtonAnimation()
    {
        // The button jumps to the pressed marker for 0.15 seconds and then returns to the released
        // marker.
        powerbutton.transform.position = powerbutton_in.transform.position;
        yield return new WaitForSeconds(0.15f);
        powerbutton.transform.position = powerbutton_out.transform.position;
    }
    public void TurnOffMachine()
    {
        // The screen and lights are left alone here; on the next Update, States sees machineOn
        // false, hides canvas_parent and turns the black light back on.
        speaker_charger.PlayOneShot(sound_button);
        speaker_charger_hum.Stop();
        machineOn = false;
    }
    void States()
    {
        // While the machine is on, exactly one of the two screens is shown, chosen by
        // batteryInside. canvas_parent itself is switched on only by ShowScreenAfterDelay.
        if(!machineOn)
        {
            canvas_parent.SetActive(false);
            light_green.SetActive(false);
            light_black.SetActive(true);
        }
        else if(machineOn)
        {
            if(batteryInside)
            {
                canvas_insertbattery.SetActive(false);
                canvas_percentage.SetActive(true);
            }        
            else
            {
                canvas_percentage.SetActive(false);
                canvas_insertbattery.SetActive(true);
            }
        }
    }
    IEnumerator chargingLoop()
    {
        while(looping == true)
        {   
            // Each pass adds at most one percent per incrementDelay, so with a delay of 0.5
            // seconds, charging from 0 to 100 takes at least 50 seconds. The conditions are
            // checked before the wait, so a battery removed during the wait still gets that one
            // increment.
            if(charging == true && batteryInside == true && machineOn == true && batteryValue < 100)
            {
                yield return new WaitForSeconds(incrementDelay);
                batteryValue = batteryValue + 1;
                yield return null;
            }
            // Yielding a frame on every pass keeps the loop at one check per frame when it is not
            // charging.
            yield return null;        
        }
        yield return null;   
    }
    IEnumerator ShowScreenAfterDelay()
    {
        yield return new WaitForSeconds(0.5f);
        speaker_chargerbootup.Play();
        canvas_parent.SetActive(true);
    }
    void InsertRemoveBattery()
    {
        RaycastHit hit;
        Camera playerCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if(Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, gl.interactionDistance))
        {
            // Insertion into the charger needs the held object to be "battery" and no battery
            // already in the intake. The battery is unparented before it is placed, so its world
            // position and rotation are set without the drill frame's transform, and
            // ClearBatteryParent repeats the unparenting afterwards.
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_intake && batteryInside == false && inventory.heldObject == "battery")
            {
                battery.transform.parent = null;
                trig_intake.SetActive(false);
                speaker_intake.PlayOneShot(sound_insertbattery);
                inventory.InsertObject();
                battery.transform.position = batterypos_intake.transform.position;
                battery.transform.rotation = batterypos_intake.transform.rotation;
                ClearBatteryParent();
            }
            // Insertion into the drill also needs the drill clamped in the vice
            // (drillScript.drillInVice) and unjanked to be true.
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == trig_drillIntake && batteryInside == false && inventory.heldObject == "battery" && drillScript.drillInVice == true && unjanked == true)
            {
                // Starts the vice's JankPreventer coroutine by name on the vice component.
                viceScript.StartCoroutine("JankPreventer");

                trig_drillIntake.SetActive(false);
                speaker_intake.PlayOneShot(sound_insertbattery);
                inventory.InsertObject();
                battery.transform.position = batterypos_drill.transform.position;
                battery.transform.rotation = batterypos_drill.transform.rotation;
                // The battery is parented to the drill frame again after being placed at the drill
                // marker, so it follows the drill from then on.
                ParentBatteryToDrill();
            }
        }
    }
    IEnumerator Jank()
    {
        unjanked = false;
        yield return new WaitForSeconds(0.2f);
        unjanked = true;
    }
    public void ParentBatteryToDrill()
    {
        battery.transform.parent = drillFrame.transform;
    }
    public void ClearBatteryParent()
    {
        battery.transform.parent = null;
    }
    void CheckIfBatteryInside()
    {
        // While the battery is within 0.1 units of the drill marker, it is parented to the drill
        // frame again every frame, which keeps it attached even if its parent was cleared.
        if(Vector3.Distance(battery.transform.position, batterypos_drill.transform.position) < 0.1f)
        {
            ParentBatteryToDrill();
        }
        // batteryInside depends only on position: the battery counts as in the charger when it is
        // within 0.1 units of the intake marker, and as out once it is moved farther away.
        if(Vector3.Distance(battery.transform.position, batterypos_intake.transform.position) < 0.1f)
        {
            batteryInside = true;
        }
        else
        {
            batteryInside = false;
        }
    }
}
