/*
 * Waits 1 to 6 seconds, then spawns one of three prefabs at a random point. SpawnPower then calls
 * Awake again, which starts the next wait, so spawning repeats for as long as the object exists.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class PowerUp_beh : MonoBehaviour
{
    public float powerSpInt;

    public GameObject spawnPU1;

    public GameObject spawnPU2;

    public GameObject spawnPU3;

    private GameObject[] puList;

    public virtual void Awake()
    {
        // The coroutine pauses at its first wait, so puList is filled before it is read.
        StartCoroutine(SpawnPower());
        puList = new GameObject[] { spawnPU1, spawnPU2, spawnPU3 };
    }

    public virtual IEnumerator SpawnPower()
    {
        yield return new WaitForSeconds(UnityEngine.Random.Range(1f, 6f));
        Vector3 position = new Vector3(UnityEngine.Random.Range(-19, 19), 0, UnityEngine.Random.Range(-19, 19));
        Instantiate(puList[UnityEngine.Random.Range(0, puList.Length)], position, Quaternion.identity);
        Awake();
    }
}
