/*
 * Pressing Space sets the PlayerPrefs flag "from checkpoint" to 1 and reloads the main scene,
 * where SecurityAlert reads that flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class deathScreen : MonoBehaviour
{
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space))
        {
            PlayerPrefs.SetInt("from checkpoint", 1);
            SceneManager.LoadScene("main");
        }
    }
}
