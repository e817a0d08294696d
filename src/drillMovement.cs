/*
 * Places a drill head at marker objects. Start puts it at the bottom-left marker. Each frame, the
 * debug toggles first snap it to a corner marker, checked in the order bottom-left, bottom-right,
 * top-left, top-right, with the first true one winning. After that, while goingToStart is set, the
 * head is lowered toward pos_home's height.
 */
using UnityEngine;

public class drillMovement : MonoBehaviour
{
    public decalShooter shooterScript;
    public GameObject drillhead,pos_maintenance,pos_home,pos_intersection,pos_bottomleft,pos_bottomright,pos_topleft,pos_topright;
    public bool goingToStart;
    public Transform setPosition;
    public float velocity;
    public bool active_bottomleft,active_bottomright,active_topleft,active_topright;

    void Update()
    {
        Debugging();
        if (goingToStart) { GoToStart(); }
    }

    private void Start()
    {
        drillhead.transform.position = pos_bottomleft.transform.position;
    }

    /// <summary>
    /// Moves straight down at velocity and stops at pos_home's height.
    /// </summary>
    void GoToStart()
    {
        if (drillhead.transform.position.y > pos_home.transform.position.y)
        {
            // The step is capped at the remaining gap. With velocity 2 and deltaTime 0.02 the step
            // is 0.04, but if the head is only 0.01 above home it moves 0.01 and lands exactly on
            // home.
            drillhead.transform.position += Vector3.down * Mathf.Clamp(Time.deltaTime * velocity, 0, drillhead.transform.position.y - pos_home.transform.position.y);
        }
    }

    void Debugging()
    {
        if (active_bottomleft)
        {
            drillhead.transform.position = pos_bottomleft.transform.position;
            return;
        }
        if (active_bottomright)
        {
            drillhead.transform.position = pos_bottomright.transform.position;
            return;
        }
        if (active_topleft)
        {
            drillhead.transform.position = pos_topleft.transform.position;
            return;
        }
        if (active_topright)
        {
            drillhead.transform.position = pos_topright.transform.position;
            return;
        }
    }
}
