/*
 * Handles a laser's trigger hits. An enemy clone is destroyed and adds one to the static score the
 * HUD shows, while a wall destroys the laser itself.
 */
using System;
using UnityEngine;

[Serializable]
public class Lazer_beh : MonoBehaviour
{
    public static int score;

    public virtual void OnTriggerEnter(Collider collision)
    {
        string hitName = collision.gameObject.name;
        if (hitName == "Enemy(Clone)")
        {
            Destroy(collision.gameObject);
            score += 1;
        }
        else if (hitName == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
