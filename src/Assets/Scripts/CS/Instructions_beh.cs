/*
 * Draws the instructions screen with Unity's immediate-mode GUI, using fixed pixel offsets from
 * the screen centre. The buttons load the game scene (index 1) or the menu (index 0), or quit.
 */
using System;
using UnityEngine;

[Serializable]
public class Instructions_beh : MonoBehaviour
{
    public virtual void OnGUI()
    {
        GUI.Label(new Rect(Screen.width/2 - 30, Screen.height/2 - 170, 300f, 300f), "Instructions");
        GUI.Label(new Rect(Screen.width/2 - 30, Screen.height/2 - 160, 300f, 300f), "-----------------");
        GUI.Label(new Rect(Screen.width/2 - 22, Screen.height/2 - 148, 150f, 30f), "Controls");
        GUI.Label(new Rect(Screen.width/2 - 33, Screen.height/2 - 130, 150f, 30f), "W - Forward");
        GUI.Label(new Rect(Screen.width/2 - 33, Screen.height/2 - 115, 150f, 30f), "A - Left");
        GUI.Label(new Rect(Screen.width/2 - 33, Screen.height/2 - 100, 150f, 30f), "D - Right");
        GUI.Label(new Rect(Screen.width/2 - 33, Screen.height/2 - 85, 150f, 30f), "S - Back");
        GUI.Label(new Rect(Screen.width/2 - 80, Screen.height/2 - 63, 200f, 50f), "Mouse1 or Spacebar - Shoot");
        GUI.Label(new Rect(Screen.width/2 - 47, Screen.height/2 - 43, 160f, 30f), "Escape - Pause");
        // GUI.Button returns true only on the pass where the click is released, so each branch
        // runs once per click.
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 20, 100f, 30f), "PLAY GAME!"))
        {
            Application.LoadLevel(1);
            // Time scale persists across a scene load, so it is set back to 1 in case a pause or
            // game over left it at 0.
            Time.timeScale = 1;
        }
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 + 10, 100f, 30f), "Main Menu"))
        {
            Application.LoadLevel(0);
        }
        if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 + 40, 100f, 30f), "Quit"))
        {
            Application.Quit();
        }
    }
}
