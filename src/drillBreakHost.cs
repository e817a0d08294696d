/*
 * Public methods that force drill parts into a failed state by writing directly to the drill and
 * battery components. Each call is independent and can be made in any order.
 */
using UnityEngine;

public class drillBreakHost : MonoBehaviour
{
    public drillProperties drillProps;
    public batteryCharger battery;
    public drillMaintenance drill;

    // Update is called once per frame
    void Update()
    {
        
    }

    public void BreakScrews()
    {
        // Each screw gets both animator flags flipped and its open flag set, and screwing and
        // latch use are re-enabled.
        drill.anim_screw1.SetBool("screw closed", false);
        drill.anim_screw1.SetBool("screw open", true);
        drill.screw1_open = true;
        drill.playerCanScrew = true;
        drill.playerCanUseLatch = true;

        drill.anim_screw2.SetBool("screw closed", false);
        drill.anim_screw2.SetBool("screw open", true);
        drill.screw2_open = true;
        drill.playerCanScrew = true;
        drill.playerCanUseLatch = true;
    }
    public void BreakOilLevel()
    {
        drill.oilLevel = 0;
    }
    public void BreakCoolantLevel()
    {
        drill.coolantLevel = 0;
    }
    public void BreakBattery()
    {
        battery.batteryValue = 0;
    }
    public void BreakDrillBit()
    {
        // The bit counts as inside, but the new bit is hidden and the broken one is shown.
        drill.drillBitInside = true;
        drill.newDrillBitInserted = false;
        drill.drillbit_new.SetActive(false);
        drill.drillbit_broken.SetActive(true);
    }
}
