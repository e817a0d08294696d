// The scene outside: the player's rig, the note and its ending, the monster, the credits.
using UnityEngine;
using UnityEngine.AI;

public static partial class Scenes
{
    static void Outside()
    {
        PlayerRig(new Vector3(0, 1, 0));
        outsideHost host = Add<outsideHost>(Obj("outsideHost"));
        Clickable("note", new Vector3(0, 1.6f, 1.5f));
        Obj("ui_note", active: false);
        // Credits start inactive, so anything parented under them stays hidden until they are
        // shown.
        GameObject credits = Obj("ui_credits", active: false);
        Obj("ui_title", default, credits);
        // Inactive itself, so showing the credits still leaves the subcredits hidden.
        Obj("ui_subcredits", default, credits, false);
        Obj("ui_crosshair");
        GameObject monster = Obj("monster", new Vector3(0, 1, 30));
        monsterController chaser = Add<monsterController>(monster);
        chaser.ai = Add<NavMeshAgent>(monster);
        // The monster starts 30 units from the player, so at 1.2 units a second a straight chase
        // takes about 25 seconds.
        chaser.ai.speed = 1.2f;
        Host.Fill();
    }
}
