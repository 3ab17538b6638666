/*
 * Drives the player: input sets velocity directly, and a repeating invoke fires lasers toward the
 * mouse while a shoot input is held. Trigger hits handle enemies, walls and three pickups. Lives
 * and gameOver are static, so the HUD and pause scripts read and reset them. Losing a life chains
 * Die into ReSpawn, and the last life calls GameOver.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Player_beh : MonoBehaviour
{
    public float playerSpeed;

    public GameObject laserObj;

    public float bulletFrequency;

    public Camera theCamera;

    public float bulletSpeed;

    public static bool gameOver;

    private bool isAlive;

    private bool invinc;

    private GameObject Enemies;

    private bool bullets;

    public static int lives = 5;

    public virtual void Awake()
    {
        isAlive = true;
        StartBullets();
        Init();
    }

    public virtual void Init()
    {
        lives = 5;
        Lazer_beh.score = 0;
        gameOver = false;
        Time.timeScale = 1;
    }

    public virtual void Update()
    {
        if (isAlive)
        {
            UpdateMovement();
            // Die stops the firing loop, so once ReSpawn sets isAlive again, this restarts it.
            if (!bullets)
            {
                StartBullets();
            }
        }
    }

    public virtual void StartBullets()
    {
        // The period is read once here, so a new bulletFrequency takes effect only after
        // StopBullets and StartBullets, as GunPowerUp does.
        InvokeRepeating("UpdateBullets", 0f, bulletFrequency);
        bullets = true;
    }

    public virtual void StopBullets()
    {
        CancelInvoke("UpdateBullets");
        bullets = false;
    }

    public virtual void UpdateMovement()
    {
        rigidbody.velocity = new Vector3(Input.GetAxis("Horizontal")*playerSpeed, 0f,
                                         Input.GetAxis("Vertical")*playerSpeed);
    }

    public virtual void UpdateBullets()
    {
        if (Input.GetMouseButton(0) || Input.GetButton("Shoot"))
        {
            GameObject laser = (GameObject) Instantiate(laserObj);
            laser.transform.position = transform.position;
            Physics.IgnoreCollision(laser.collider, collider);
            // The camera's height is used as the depth, so the mouse maps to a point that far in
            // front of the camera.
            Vector3 target = theCamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,
                                                                      theCamera.transform.position.y));
            Vector3 normalized = target - transform.position;
            normalized.Normalize();
            laser.rigidbody.velocity = normalized*bulletSpeed;
            // Vector3.Angle is unsigned (0 to 180), so the reference axis flips with the sign of
            // z. For example, a direction along +x gives 180 and one along -x gives 0.
            float angle = !(normalized.z >= 0)
                    ? Vector3.Angle(normalized, new Vector3(1f, 0f, 0f))
                    : Vector3.Angle(normalized, new Vector3(-1f, 0f, 0f));
            laser.transform.Rotate(new Vector3(0f, angle, 0f));
        }
    }

    /// <summary>
    /// Returning IEnumerator makes Unity run this trigger message as a coroutine, which lets the
    /// last branch wait.
    /// </summary>
    public virtual IEnumerator OnTriggerEnter(Collider collision)
    {
        string hitName = collision.gameObject.name;

        if (hitName == "Enemy(Clone)")
        {
            UpdateLives();
        }
        else if (hitName == "Wall")
        {
            WallCollide();
        }
        else if (hitName == "FastGunSpeed(Clone)")
        {
            Destroy(collision.gameObject);
            GunPowerUp();
        }
        else if (hitName == "SlowEnemies(Clone)")
        {
            Destroy(collision.gameObject);
            SlowEnemies();
        }
        else if (hitName == "Invincibility(Clone)")
        {
            Destroy(collision.gameObject);
            Vector3 position = transform.position;
            // Raises the player to y 5 for eight seconds of scaled time, then returns it to y 0.
            position.y = 5f;
            transform.position = position;
            yield return new WaitForSeconds(8f);
            Vector3 position2 = transform.position;
            position2.y = 0f;
            transform.position = position2;
        }
    }

    public virtual void SlowEnemies()
    {
        if (isAlive)
        {
            // Each pickup takes 3 off enemy speed, with a floor of 4: 10, 7, 4, 4.
            Enemy_beh.enemySpeed -= 3;
            if (!(Enemy_beh.enemySpeed > 4))
            {
                Enemy_beh.enemySpeed = 4;
            }
        }
    }

    public virtual void GunPowerUp()
    {
        if (isAlive)
        {
            StopBullets();
            // Each pickup shortens the fire period by 0.07, down to 0.05: from 0.3 it goes 0.23,
            // 0.16, 0.09, 0.05.
            bulletFrequency -= 0.07f;
            if (!(bulletFrequency > 0.05f))
            {
                bulletFrequency = 0.05f;
            }
            StartBullets();
        }
    }

    public virtual void WallCollide()
    {
        Vector3 position = rigidbody.position;
        // Wraps to the opposite edge at ±19, checking x before z, so only one axis moves per
        // contact; x 19.2 becomes -19.
        if (!(position.x < 19f))
        {
            transform.position = new Vector3(-19f, 0f, position.z);
        }
        else
        {
            if (!(position.x > -19f))
            {
                transform.position = new Vector3(19f, 0f, position.z);
            }
            else
            {
                if (!(position.z < 19f))
                {
                    transform.position = new Vector3(position.x, 0f, -19f);
                }
                else
                {
                    if (!(position.z > -19f))
                    {
                        transform.position = new Vector3(position.x, 0f, 19f);
                    }
                }
            }
        }
    }

    public virtual void UpdateLives()
    {
        if (isAlive && !invinc)
        {
            // With one life left, the hit ends the game instead of decrementing, so lives go from
            // 1 to 0 through GameOver.
            if (lives < 2)
            {
                GameOver();
            }
            else
            {
                lives -= 1;
                StartCoroutine(Die());
            }
        }
    }

    public virtual IEnumerator Die()
    {
        // The Vector2 from insideUnitCircle converts with z 0, so spawnPos spans -10 to 10 in x
        // only.
        Vector3 spawnPos = UnityEngine.Random.insideUnitCircle*10f;
        isAlive = false;
        StopBullets();
        // Death discards power-ups by restoring fire period 0.3 and enemy speed 10.
        bulletFrequency = 0.3f;
        Enemy_beh.enemySpeed = 10;
        transform.position = new Vector3(spawnPos.x, 10f, spawnPos.z);
        renderer.enabled = false;
        yield return new WaitForSeconds(2f);
        StartCoroutine(ReSpawn(spawnPos));
    }

    public virtual IEnumerator ReSpawn(Vector3 spawnPos)
    {
        renderer.enabled = true;
        isAlive = true;
        transform.position = new Vector3(spawnPos.x, 0f, spawnPos.z);
        // UpdateLives checks invinc, so hits are ignored for two seconds after a respawn.
        invinc = true;
        yield return new WaitForSeconds(2f);
        invinc = false;
    }

    public virtual void GameOver()
    {
        lives = 0;
        gameOver = true;
        Time.timeScale = 0;
        renderer.enabled = false;
    }
}
