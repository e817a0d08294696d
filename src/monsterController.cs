/*
 * Makes a NavMesh agent head for the player's current position every frame while chasingplayer is
 * true, which outsideHost turns on in the ending.
 */
using UnityEngine;

public class monsterController : MonoBehaviour
{
    public UnityEngine.AI.NavMeshAgent ai;
    public GameObject player;
    public bool chasingplayer;


    void Update()
    {
        KillPlayer();


        if (chasingplayer)
        {
            ai.destination = player.transform.position;
        }
    }

    void KillPlayer()
    {
        // Logs the monster-to-player distance every frame.
        float distance = Vector3.Distance(ai.transform.position, player.transform.position);

        print(string.Format("distance: {0}", distance));
    }
}
