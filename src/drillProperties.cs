/*
 * Mirrors the drill's state into boolean flags every frame: bolts, fluids, battery charge and
 * seating, bit condition and casing. When called, TemporaryDataSave copies these flags into the
 * matching _temp fields as a snapshot. drillInCasing is never set here and is copied as it stands.
 */
using UnityEngine;

public class drillProperties : MonoBehaviour
{
    public drillMaintenance drill;
    public batteryCharger battery;
    [Header("PERMANENT MEMORY")]
    public bool bolts_secure;
    public bool oil_full,coolant_full,battery_charged,battery_inserted;
    public bool drillbit_functioning,drillbit_secured;
    public bool drillInCasing;
    [Header("TEMPORARY MEMORY")]
    public bool bolts_secure_temp;
    public bool oil_full_temp, coolant_full_temp, battery_charged_temp, battery_inserted_temp;
    public bool drillbit_functioning_temp, drillbit_secured_temp;
    public bool drillInCasing_temp;
    void Update()
    {
        PermanentDataSave();
    }

    public void PermanentDataSave()
    {
        if (!drill.screw1_open && !drill.screw2_open) { bolts_secure = true; } else { bolts_secure = false; }
        if (drill.oilLevel == 1) { oil_full = true; } else { oil_full = false; }
        if (drill.coolantLevel == 1) { coolant_full = true; } else { coolant_full = false; }
        // The battery counts as charged only at exactly 100.
        if (battery.batteryValue == 100) { battery_charged = true; } else { battery_charged = false; }
        // The battery counts as inserted only when its direct parent is the drill frame.
        if (battery.battery.transform.parent == battery.drillFrame.transform) { battery_inserted = true; } else { battery_inserted = false; }
        if (drill.newDrillBitInserted) { drillbit_functioning = true; } else { drillbit_functioning = false; }
        // The bit counts as secured whenever the closed-casing object is active.
        if (drill.casing_closed.activeSelf) { drillbit_secured = true; } else { drillbit_secured = false; }
    }

    public void TemporaryDataSave()
    {
        print("temp save");
        bolts_secure_temp = bolts_secure;
        oil_full_temp = oil_full;
        coolant_full_temp = coolant_full;
        battery_charged_temp = battery_charged;
        battery_inserted_temp = battery_inserted;
        drillbit_functioning_temp = drillbit_functioning;
        drillbit_secured_temp = drillbit_secured;
        drillInCasing_temp = drillInCasing;
    }

}
