/*
 * Steers an enemy toward the object named Player. Speed is a static field, so a change from any
 * instance or from the player's power-ups applies to every enemy at once.
 */
using System;
using UnityEngine;

[Serializable]
public class Enemy_beh : MonoBehaviour
{
    public static float enemySpeed = 10f;

    private GameObject playerReference;

    private Vector3 movementVector;

    public virtual void ChangeSpeed(float inSpeed)
    {
        enemySpeed = inSpeed;
    }

    public virtual void Awake()
    {
        playerReference = GameObject.Find("Player");
    }

    public virtual void Update()
    {
        if (GameObject.Find("Player") != null)
        {
            UpdateMovement();
        }
    }

    public virtual void UpdateMovement()
    {
        movementVector = playerReference.transform.position - transform.position;
        movementVector.Normalize();
        // Moves the velocity 3% of the way to the target each frame. At speed 10 from rest, the
        // first frame gives 0.3.
        rigidbody.velocity += 0.03f*(movementVector*enemySpeed - rigidbody.velocity);
    }
}
