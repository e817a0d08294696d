using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;

public class timer : MonoBehaviour
{
    // script for the overall countdown timer that causes the player to lose the game

    public float timeLeft;
    public int timeLeft_minutes;
    public bool on; //is the timer on?
    private bool fs1;
    public TMP_Text valueText;
    public TMP_Text minutesText;

    // Update is called once per frame
    void Update()
    {
        // The cast happens before the division, so this is whole minutes: 150.7 becomes 150, then
        // 2.
        timeLeft_minutes = (int)timeLeft / 60;
        valueText.text = timeLeft_minutes.ToString();

        if (on == true)
        {
            if (timeLeft > 0)
            {
                timeLeft -= Time.deltaTime;
            }
            // The game ends as soon as fewer than 61 seconds remain, for example at 60.9 while the
            // display reads 1.
            if (timeLeft < 61)
            {
                TimeIsUp();
            }
        }

        if (timeLeft_minutes == 1)
        {
            minutesText.text = "MINUTE";
        }
    }

    public void StartCountDown()
    {
        on = true;
    }

    public void StopCountDown()
    {
        on = false;
    }

    private void TimeIsUp()
    {
        print("time is up");
        SceneManager.LoadScene ("death");
    }
}
