/*
 * Destroys its object seven seconds of scaled time after Awake, which gives a spawned object a
 * limited lifetime.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class TimeLimitPowerUp_beh : MonoBehaviour
{
    public virtual void Awake()
    {
        StartCoroutine(TimeLimit());
    }

    public virtual IEnumerator TimeLimit()
    {
        yield return new WaitForSeconds(7f);
        Destroy(gameObject);
    }
}
