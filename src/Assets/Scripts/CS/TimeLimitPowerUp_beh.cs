using System;
using System.Collections;
using Boo.Lang.Runtime;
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
