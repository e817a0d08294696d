/*
 * Drives the terminal screen as a state machine in which the activeWindow string decides what a
 * click on the keyboard does. The flow runs from the home screen to DrillStartUp, which shows
 * either an insert-drill error or timed diagnostics; only when all seven snapshot flags in
 * drillProperties are true can a click start DrillingStart. Breakpoint triggers then call
 * DrillingStop (apply damage, rerun diagnostics), LayerOneFinished or LayerTwoFinished. Layer two
 * needs five confirmation clicks before LayerTwoBegin, and its first drilling run starts
 * SecurityAlert, which takes one of two paths depending on the PlayerPrefs key "from checkpoint".
 * HideAll clears every child of ui_PARENT before each new screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;

public class computerHost : MonoBehaviour
{
    public permissions permsScript;
    public optionsHost options;
    public timer timerScript;
    public PostProcessVolume pp_normal;
    public PostProcessVolume pp_contrast;
    public batteryCharger battery;
    public musicHost music;
    public transition transScript;
    public globalVariables gl;
    public decalShooter shooter;
    public casingHost casing;
    public drillProperties drillData;
    public drillBreakHost drillBreak;
    public Animator anim_casing;
    public GameObject keyboard;
    public GameObject layerTwoBreakPoints;
    public GameObject ui_security;
    public GameObject light_drill_normal;
    public GameObject light_drill_red;
    public GameObject ui_PARENT;
    public GameObject ui_pressAnyKey;
    public GameObject ui_block1;
    public GameObject ui_block2;
    public GameObject ui_block3;
    public GameObject ui_block4;
    public GameObject ui_failed;
    public GameObject ui_drilling;
    public GameObject ui_layerOneDrilled;
    public GameObject ui_layerTwoConfirmation;
    public GameObject ui_confirmationOutOfFive;
    public GameObject ui_confirmationValue;
    public TMP_Text confirmationText;
    /// <summary>
    /// Counts confirmation clicks from 0 to 5; when it reaches 5, CheckFinalConfirmation moves on
    /// to layer two.
    /// </summary>
    public int confirmationValue;
    public TMP_Text ui_d11;
    public TMP_Text ui_d12;
    public Light light_main_normal;
    public Light light_main_red;
    public GameObject[] reports;
    public GameObject[] diagnosticsArray;
    /// <summary>
    /// GetKeyPress compares this string. It is set to "" or "drilling" while a coroutine is busy,
    /// and neither value matches any branch, so clicks then do nothing.
    /// </summary>
    public string activeWindow;
    /// <summary>
    /// Set by LayerTwoBegin and cleared by the first DrillingStart that follows, so the security
    /// alert starts only once.
    /// </summary>
    public bool layerTwoHasBegun;
    public bool drillingLayerTwo;
    public bool finalBreakpointReached;
    public bool drilling;
    public float casingSpeed;
    /// <summary>
    /// Filled in by breakpointScript before it starts DrillingStop, which picks its damage from
    /// this value.
    /// </summary>
    public string activeBreakpoint;
    /// <summary>
    /// Latch that ensures CheckFinalConfirmation starts LayerTwoBegin only once.
    /// </summary>
    bool fs1;
    [Header("AUDIO")]
    public AudioSource speaker_casing; 
    public AudioSource speaker_keyboard;
    public AudioSource speaker_drillstart; 
    public AudioSource speaker_drillstop;
    public AudioSource speaker_terminal; 
    public AudioSource speaker_alarm;
    public AudioSource speaker_lightbuzz;
    public AudioClip sound_latchlock;
    public AudioClip sound_latchunlock;
    void Start()
    {
        HideAll();
        HomeScreen();    
    }

    void Update()
    {
        GetKeyPress();
        // Updates the result labels every frame from the current snapshot flags.
        DiagnosisResult_Update();
        CheckFinalConfirmation();
    }

    void ChangeContrast()
    {
        pp_normal.enabled = false;
        pp_contrast.enabled = true;
    }
    void GetKeyPress()
    {
        RaycastHit hit;
        Camera playerCam = GameObject.Find("Main Camera").GetComponent<Camera>();
        if(Physics.Raycast(playerCam.transform.position, playerCam.transform.forward, out hit, gl.interactionDistance))
        {
            if(Input.GetButtonDown("Fire1") && hit.collider.gameObject == keyboard)
            {   
                // From the home screen, a click starts DrillStartUp and takes a data snapshot;
                // Diagnostics takes another snapshot one second later.
                if(activeWindow == "home screen")
                {
                    HideAll();
                    DrillStartUp();
                    drillData.TemporaryDataSave();
                    speaker_keyboard.Play();
                }
                else if(activeWindow == "press any key")
                {
                    HideAll();
                    HomeScreen();
                    speaker_keyboard.Play();
                }
                else if(activeWindow == "press any key to start drilling")
                {
                    // After the final breakpoint, starting to drill again stops the countdown that
                    // SecurityAlert started.
                    if(finalBreakpointReached == true)
                    {
                        timerScript.StopCountDown();
                    }
                    HideAll();
                    StartCoroutine(DrillingStart());
                    speaker_keyboard.Play();
                }
                else if(activeWindow == "press any key to continue with layer 2")
                {
                    HideAll();
                    StartCoroutine(LayerTwoConfirmation());
                    speaker_keyboard.Play();
                }
                else if(activeWindow == "confirmation" && confirmationValue != 5)
                {
                    confirmationValue = confirmationValue + 1;
                    confirmationText.text = confirmationValue.ToString();
                    speaker_keyboard.Play();
                }
            }
        }
    }
    void HomeScreen()
    {
        activeWindow = "home screen";
        ui_pressAnyKey.SetActive(true);
    }
    void DrillStartUp()
    {
        activeWindow = "";

        // drillInCasing comes from casingHost's distance check, copied through drillProperties.
        if(drillData.drillInCasing == true)
        {
            HideAll();
            StartCoroutine(Diagnostics());
        }
        else
        {
            HideAll();
            StartCoroutine(Error_InsertDrill());
        }
    }
    IEnumerator Diagnostics()
    {
        // After one second it takes a snapshot, locks the casing and reveals each diagnostic entry
        // 0.3 seconds apart, refreshing the reports after each. With seven entries, the result
        // arrives about 1 + 7 × 0.3 = 3.1 seconds in. If the array is empty, DiagnosisResult is
        // never called and activeWindow stays empty.
        yield return new WaitForSeconds(1f);
        drillData.TemporaryDataSave();
        LockCasing();
        speaker_casing.PlayOneShot(sound_latchlock);
        for(int i = 0; i < diagnosticsArray.Length; i++)
        {
            diagnosticsArray[i].SetActive(true);
            yield return new WaitForSeconds(0.3f);
            UpdateDiagnosisInfo();
            if(i == diagnosticsArray.Length - 1)
            {
                DiagnosisResult();
            }
        }
    }
    void LockCasing()
    {
        casing.casingLocked = true;
    }
    void DiagnosisResult()
    {
        // All seven snapshot flags must be true. If any one is false, the casing is unlocked so
        // the drill can be taken out and repaired, and the "press any key" screen leads back to
        // the home screen.
        if(drillData.bolts_secure_temp == true && drillData.oil_full_temp == true && drillData.coolant_full_temp == true && drillData.battery_inserted_temp == true && drillData.battery_charged_temp == true && drillData.drillbit_functioning_temp == true && drillData.drillbit_secured_temp == true)
        {
            activeWindow = "press any key to start drilling";
        }
        else 
        {
            casing.casingLocked = false;
            speaker_casing.PlayOneShot(sound_latchunlock);
            activeWindow = "press any key";
        }
    }
    void DiagnosisResult_Update()
    {
        // Applies the same seven-flag test as DiagnosisResult, but only to choose the label text.
        if(drillData.bolts_secure_temp == true && drillData.oil_full_temp == true && drillData.coolant_full_temp == true && drillData.battery_inserted_temp == true && drillData.battery_charged_temp == true && drillData.drillbit_functioning_temp == true && drillData.drillbit_secured_temp == true)
        {
            ui_d11.text = "ALL SYSTEMS OPERATIONAL";
            ui_d12.text = "PRESS ANY KEY TO CONTINUE";
        }
        else 
        {
            ui_d11.text = "DRILLING UNABLE TO START";
            ui_d12.text = "ALL ERRORS MUST BE FIXED"; 
        }
    }
    IEnumerator DrillingStart()
    {
        // "drilling" matches no branch in GetKeyPress, so keyboard clicks are ignored while
        // drilling.
        activeWindow = "drilling";
        yield return new WaitForSeconds(0.5f);
        ui_drilling.SetActive(true);
        yield return new WaitForSeconds(1f);
        speaker_drillstart.Play();
        // The casing starts moving 0.5 + 1 + 1.94 = 3.44 seconds after the click.
        yield return new WaitForSeconds(1.94f);
        anim_casing.SetFloat("speed", casingSpeed);
        shooter.StartShooting();
        // On the first run of layer two, settings are locked and SecurityAlert starts one second
        // later; clearing layerTwoHasBegun means later restarts skip this block.
        if(layerTwoHasBegun == true)
        {
            options.playerCanChangeSettings = false;
            yield return new WaitForSeconds(1f);
            StartCoroutine(SecurityAlert());
            
            drillingLayerTwo = true;
            layerTwoHasBegun = false;
            
        }
    }
    public IEnumerator DrillingStop()
    {
        // The frame of delay means code that runs straight after StartCoroutine, such as in
        // SecurityAlert, runs before this stop sequence.
        yield return null;
        speaker_drillstart.Stop();
        speaker_drillstop.Play();
        anim_casing.SetFloat("speed", 0);
        shooter.StopShooting();
       
        // activeBreakpoint selects which drillBreak calls to make; "nothing" and any string
        // without a case break nothing.
        switch(activeBreakpoint)
        {
            case "nothing":
                break;
            case "battery charge":
                drillBreak.BreakBattery();  
                break;
            case "drillbit":
                drillBreak.BreakDrillBit();  
                break;
            case "liquid levels":
                drillBreak.BreakOilLevel();
                drillBreak.BreakCoolantLevel();
                break;
            case "battery and drillbit":
                drillBreak.BreakBattery();
                drillBreak.BreakDrillBit();
                break;
            case "everything":
                drillBreak.BreakOilLevel();
                drillBreak.BreakCoolantLevel();
                drillBreak.BreakDrillBit();
                drillBreak.BreakBattery();
                break;
        }        
            
        HideAll();
        // Diagnostics run again after every stop, so the new damage shows up and must be repaired
        // before drilling can resume.
        StartCoroutine(Diagnostics());
    }
    public IEnumerator LayerOneFinished()
    {
        print("layer one finished!!!");
        speaker_drillstart.Stop();
        speaker_drillstop.Play();
        // Resetting to "nothing" and enabling the layer-two breakpoints prepares the next stage.
        activeBreakpoint = "nothing";
        layerTwoBreakPoints.SetActive(true);
        anim_casing.SetFloat("speed", 0);
        shooter.StopShooting();
        HideAll();
        yield return new WaitForSeconds(0.5f);
        ui_layerOneDrilled.SetActive(true);
        activeWindow = "press any key to continue with layer 2";
        yield return null;
    }
    public IEnumerator LayerTwoConfirmation()
    {
        yield return null;
        ui_layerTwoConfirmation.SetActive(true);
        ui_confirmationOutOfFive.SetActive(true);
        ui_confirmationValue.SetActive(true);
        // The counter restarts at 0 each time this screen opens.
        confirmationValue = 0;
        activeWindow = "confirmation";
    }
    public IEnumerator LayerTwoBegin()
    {
        yield return new WaitForSeconds(1f);
        layerTwoHasBegun = true;
        HideAll();
        DrillStartUp();
        drillData.TemporaryDataSave();
    }
    public IEnumerator SecurityAlert()
    {
        // GetInt returns 0 when the key is missing, so a fresh start takes the full path: it
        // disables the player, stops the drill, turns the charger off and waits 3 seconds before
        // the alarm. A value of 1, set by deathScreen, skips those steps and waits 2 seconds. Any
        // other value does nothing.
        if(PlayerPrefs.GetInt("from checkpoint") == 0)
        {
            permsScript.disablePlayer();
            // DrillingStop yields a frame first, so HideAll and HomeScreen below run before its
            // own HideAll and Diagnostics.
            StartCoroutine(DrillingStop());
            HideAll();
            HomeScreen();
            transScript.CutToBlack();
            music.StopMain();
            battery.TurnOffMachine();
            speaker_terminal.Stop();
            yield return new WaitForSeconds(2f);
            timerScript.StartCountDown();
            ChangeContrast();
            light_main_normal.enabled = false;
            light_main_red.enabled = true;
            light_drill_normal.SetActive(false);
            light_drill_red.SetActive(true);
            yield return new WaitForSeconds(3f);
            permsScript.enablePlayer();
            ui_security.SetActive(true);
            speaker_alarm.Play();
            speaker_lightbuzz.Play();
            transScript.CutAway();
            options.playerCanChangeSettings = true;
            yield return new WaitForSeconds(5f);
            music.FadeIn_stage1();
            music.FadeIn_stage2();
            music.FadeIn_stage3();
            
        }
        else if(PlayerPrefs.GetInt("from checkpoint") == 1)
        {
            HideAll();
            HomeScreen();
            transScript.CutToBlack();
            music.StopMain();
            speaker_terminal.Stop();
            yield return new WaitForSeconds(2f);
            timerScript.StartCountDown();
            ChangeContrast();
            light_main_normal.enabled = false;
            light_main_red.enabled = true;
            light_drill_normal.SetActive(false);
            light_drill_red.SetActive(true);
            yield return new WaitForSeconds(2f);
            ui_security.SetActive(true);
            speaker_alarm.Play();
            speaker_lightbuzz.Play();
            transScript.CutAway();
            options.playerCanChangeSettings = true;
            yield return new WaitForSeconds(5f);
            music.FadeIn_stage1();
            music.FadeIn_stage2();
            music.FadeIn_stage3();
        }

        
    }
    public IEnumerator LayerTwoFinished()
    {
        print("layer two finished!!!");
        SceneManager.LoadScene("outside");
        yield return null;
    }
    void CheckFinalConfirmation()
    {
        // Fires at most once, even if confirmationValue stays at 5 over later frames.
        if(confirmationValue == 5 && fs1 == false)
        {
            activeWindow = "";
            StartCoroutine(LayerTwoBegin());
            fs1 = true;
        }
    }
    public void UpdateDiagnosisInfo()
    {
        // Indexes 0 to 6 follow the same order as the seven flags tested in DiagnosisResult.
        reports[0].GetComponent<reportBranch>().working = drillData.bolts_secure_temp;
        reports[1].GetComponent<reportBranch>().working = drillData.oil_full_temp;
        reports[2].GetComponent<reportBranch>().working = drillData.coolant_full_temp;
        reports[3].GetComponent<reportBranch>().working = drillData.battery_inserted_temp;
        reports[4].GetComponent<reportBranch>().working = drillData.battery_charged_temp;
        reports[5].GetComponent<reportBranch>().working = drillData.drillbit_functioning_temp;
        reports[6].GetComponent<reportBranch>().working = drillData.drillbit_secured_temp;
    }
    IEnumerator Error_InsertDrill()
    {
        // After one second, four blocks appear 0.1 seconds apart and stay for 2 seconds; then the
        // failed screen appears, and a click returns to the home screen.
        activeWindow = "";
        yield return new WaitForSeconds(1f);
        ui_block1.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        ui_block2.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        ui_block3.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        ui_block4.SetActive(true);
        yield return new WaitForSeconds(2f);
        HideAll();
        yield return new WaitForSeconds(0.1f);
        ui_failed.SetActive(true);
        activeWindow = "press any key";
    }
    void HideAll()
    {
        // Only direct children of ui_PARENT are deactivated; deeper objects keep their own active
        // state.
        foreach(Transform child in ui_PARENT.transform)
        {
            child.gameObject.SetActive(false);
        }
    }
}
