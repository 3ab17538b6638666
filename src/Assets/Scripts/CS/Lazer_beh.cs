using System;
using UnityEngine;

[Serializable]
public class Lazer_beh : MonoBehaviour
{
    public static int score;

    public virtual void OnTriggerEnter(Collider collision)
    {
        string _switch1 = collision.gameObject.name;
        if (_switch1 == "Enemy(Clone)")
        {
            Destroy(collision.gameObject);
            score += 1;
        }
        else if (_switch1 == "Wall")
        {
            Destroy(gameObject);
        }
    }
}
