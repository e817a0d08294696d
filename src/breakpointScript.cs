/*
 * Acts as an invisible trigger on the drilling path; when the object named trig_casing enters it,
 * it calls into computerHost according to its flags (stop drilling with a preset breakpoint, or
 * finish layer one or two), may enable a finish trigger, and usually disables itself.
 */
using UnityEngine;

public class breakpointScript : MonoBehaviour
{
    public GameObject layer1_finish;
    public GameObject layer2_finish;

    public computerHost computer;
    public string setBreakpoint;

    public bool isLayer1_activator;
    public bool isLayer2_activator;

    public bool isLayer1_finish;
    public bool isLayer2_finish;
    public bool isFinalBreakpoint;
    void Start()
    {
        // The mesh is hidden at start, so only the collider matters during play.
        gameObject.GetComponent<MeshRenderer>().enabled = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.name == "trig_casing")
        {
            // Plain breakpoint: it stores setBreakpoint for the switch in DrillingStop and then
            // stops drilling. A value that matches none of DrillingStop's cases breaks nothing.
            if(isLayer1_finish == false && isLayer2_finish == false)
            {
                computer.activeBreakpoint = setBreakpoint;
                computer.StartCoroutine("DrillingStop");
                gameObject.SetActive(false);
            }
            if(isLayer1_finish == true)
            {
                computer.StartCoroutine("LayerOneFinished");
                gameObject.SetActive(false);
            }
            if(isLayer2_finish == true)
            {
                computer.StartCoroutine("LayerTwoFinished");
                gameObject.SetActive(false);
            }
            
            // The checks below still run after SetActive(false) above, because disabling the
            // object does not end the method call already under way.
            if(isFinalBreakpoint == true)
            {
                computer.finalBreakpointReached = true;
            }

            if(isLayer1_activator == true)
            {
                layer1_finish.SetActive(true);
            }
            if(isLayer2_activator == true)
            {
                layer2_finish.SetActive(true);
            }
        }
    }
}
