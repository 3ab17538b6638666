/*
 * Spawns copies of spawnObj at this object's position on a repeating invoke. Every 15 seconds, it
 * restarts that invoke with the interval shortened by changeRate, never below 0.2.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnPoint_beh : MonoBehaviour
{
    public float spawnInterval;

    public GameObject spawnObj;

    public float changeRate;

    private int spawnIntervalInterval;

    private bool spawning;

    public SpawnPoint_beh()
    {
        changeRate = 0.05f;
        spawnIntervalInterval = 15;
    }

    public virtual void Awake()
    {
        // The first call is at time 0, so spawning starts at spawnInterval minus changeRate: 2.0
        // gives 1.95, then 1.90 at 15 seconds.
        InvokeRepeating("SpawnRater", 0f, spawnIntervalInterval);
    }

    public virtual void SpawnObject()
    {
        Instantiate(spawnObj, transform.position, Quaternion.identity);
    }

    public virtual void SpawnRater()
    {
        StopSpawner();
        spawnInterval -= changeRate;
        if (!(spawnInterval >= 0.2f))
        {
            spawnInterval = 0.2f;
        }
        StartSpawner();
    }

    public virtual void StartSpawner()
    {
        print("StartSpawn =" + spawnInterval);
        InvokeRepeating("SpawnObject", 0f, spawnInterval);
        spawning = true;
    }

    public virtual void StopSpawner()
    {
        print("StopSpawner");
        CancelInvoke("SpawnObject");
        spawning = false;
    }
}
