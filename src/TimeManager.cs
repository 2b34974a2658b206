/*
 * Counts a minutes-and-seconds timer down each frame and writes it to GamePlayUi's timer text. At
 * zero it calls LevelFailed if the player's hit points are at or below zero and LevelComplete
 * otherwise. The flag a stops the countdown after that.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TimeManager : MonoBehaviour
{

    public int Minute;
    public float Seconds = 59;
    public bool TimerBool, a;
    GamePlayUi gp_ui;

    // Use this for initialization
    void Start()
    {
        gp_ui = GameObject.FindObjectOfType<GamePlayUi>();
        // Assumes a single-digit minute; for example, Minute 2 and Seconds 59 show as "02 : 59".
        gp_ui.TimerText.text = "0" + Minute + " : " + Seconds.ToString("F0");
    }

    // Update is called once per frame
    void Update()
    {
        if (!a)
        { GameTimer(); }
    }

    public void GameTimer()
    {
        // Time.deltaTime is scaled, so the countdown halts while the time scale is 0.
        Seconds = Seconds - Time.deltaTime;
        // For example, with Minute 1 and Seconds dropping to -0.01, this gives Minute 0 and
        // Seconds 59.
        if (Seconds <= 0f && Minute > 0)
        {
            Minute -= 1;
            Seconds = 59;
        }
        else if (Seconds == 0f && Minute > 0)
        {
            Seconds = 59;
        }
        else if (Seconds < 0f && Minute == 0 && !a && GameObject.FindObjectOfType<FPSPlayer>().hitPoints <= 0)
        {
            a = true;
            gp_ui.LevelFailed();
        }
        else if (Seconds < 0f && Minute == 0 && !a && GameObject.FindObjectOfType<FPSPlayer>().hitPoints > 0)
        {
            a = true;
            gp_ui.LevelComplete();
        }
        if (Seconds < 10)
        {
            // Clamps a negative remainder to 0, so the final frame shows "00 : 00"; at 4.3 seconds
            // it shows "04".
            gp_ui.TimerText.text = "0" + Minute + " : " + System.Math.Max(Seconds, 0).ToString("00");
        }
        else
        { gp_ui.TimerText.text = "0" + Minute + " : " + Seconds.ToString("F0"); }


        if (Seconds < 10 && Minute == 0)
        {
            gp_ui.TimerText.color = new Color(255, 0, 0);
        }
        else { gp_ui.TimerText.color = new Color(255, 255, 255); }
    }
}
