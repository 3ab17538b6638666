/*
 * Toggles a pause with the Escape button by setting time scale to 0 or 1. While paused, it shows
 * buttons for the menu, a restart or quitting.
 */
using System;
using UnityEngine;

[Serializable]
public class Pause_beh : MonoBehaviour
{
    private bool paused;

    public virtual void Update()
    {
        // Update and OnGUI still run at time scale 0, so this check keeps working while paused.
        if (Input.GetButtonUp("Escape"))
            if (!paused)
            {
                Time.timeScale = 0;
                paused = true;
            }
            else
            {
                Time.timeScale = 1;
                paused = false;
            }
    }

    public virtual void OnGUI()
    {
        if (paused)
        {
            GUI.backgroundColor = Color.white;
            GUI.contentColor = Color.white;
            GUI.Box(new Rect(375, 200, Screen.width/2, Screen.height/2), "Paused");
        }
        if (paused && GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 110, 110f, 30f), "Main Menu"))
        {
            Application.LoadLevel(0);
        }
        if (paused && GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 80, 110f, 30f), "Restart"))
        {
            Application.LoadLevel(1);
            // Resets the static lives and score shared with the player and HUD. The player's Awake
            // in the reloaded scene resets them as well.
            Player_beh.lives = 5;
            Lazer_beh.score = 0;
            Time.timeScale = 1;
        }
        if (paused && GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 50, 110f, 30f), "Quit"))
        {
            Application.Quit();
            Time.timeScale = 1;
        }
    }
}
