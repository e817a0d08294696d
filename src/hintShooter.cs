/*
 * Acts as a one-shot trigger. When the player enters and the "show drop hint" preference equals 1,
 * it shows the hint and deactivates itself so that it cannot fire again. PlayerPrefs.GetInt
 * returns 0 for a missing key, so the hint stays off until that preference is set.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;
public class hintShooter : MonoBehaviour
{
    public GameObject player;
    public linearHost linear;
    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject == player && PlayerPrefs.GetInt("show drop hint") == 1)
        {
            linear.ShowHint();
            gameObject.SetActive(false);
        }
    }
}
