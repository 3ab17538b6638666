/*
 * Draws the score and lives HUD from the static fields in Lazer_beh and Player_beh. On game over,
 * it shows retry, menu and quit buttons.
 */
using System;
using UnityEngine;

[Serializable]
public class ScoresLives_beh : MonoBehaviour
{
    public GUIStyle guiStyle;

    public virtual void OnGUI()
    {
        GUI.Box(new Rect(Screen.width/2 - 35, 25f, 100f, 20f), "Score: " + Lazer_beh.score);
        GUI.Box(new Rect(Screen.width/2 - 35, 45f, 100f, 20f), "Lives: " + Player_beh.lives);
        if (Player_beh.gameOver)
        {
            GUI.Box(new Rect(Screen.width/2 - 55, Screen.height/2 - 150, 300f, 100f), "Game Over!", guiStyle);
            if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 110, 100f, 30f), "Retry"))
            {
                // Time scale stays 0 here. The player's Awake in the reloaded scene sets it to 1
                // and resets lives and score.
                Application.LoadLevel(1);
            }
            if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 80, 100f, 30f), "Menu"))
            {
                Application.LoadLevel(0);
            }
            if (GUI.Button(new Rect(Screen.width/2 - 50, Screen.height/2 - 50, 100f, 30f), "Quit"))
            {
                Application.Quit();
            }
        }
    }
}
