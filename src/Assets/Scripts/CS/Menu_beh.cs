/*
 * Draws the main menu on each OnGUI pass, centred on the screen. The buttons load scene 1 (the
 * game, with time scale reset to 1 since a pause may have left it at 0) or scene 2 (instructions),
 * or quit.
 */
using System;
using UnityEngine;

[Serializable]
public class Menu_beh : MonoBehaviour
{
    public virtual void OnGUI()
    {
        GUI.Box(new Rect(Screen.width/2 - 50, Screen.height/2 - 110, 100f, 30f), "Menu");
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 80, 100f, 30f), "PLAY GAME!"))
        {
            Application.LoadLevel(1);
            Time.timeScale = 1;
        }
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 50, 100f, 30f), "Instructions"))
        {
            Application.LoadLevel(2);
        }
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 20, 100f, 30f), "Quit"))
        {
            Application.Quit();
        }
    }
}
