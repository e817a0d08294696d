/*
 * Shows the crosshair the first time the player enters this trigger, then disables the trigger so
 * it fires only once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class crosshairEnabler : MonoBehaviour
{
    public GameObject crosshair;
    public GameObject player;

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player)
        {
            this.crosshair.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
