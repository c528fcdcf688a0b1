/*
 * Moves each enemy toward the Player-tagged transform every physics step. Once ShootEnemy has been
 * called, it removes itself from the spawn manager's list and is destroyed after destroyEnemyTime
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

public class Enemy : MonoBehaviour {

    [SerializeField]
    private float KillDelay = 2f;

    [SerializeField]
    private float enemySpeed = 10f;

    private float destroyEnemyTime = 0.5f;

    private float timeAfterHit;
    private bool beenShot;
    public bool fadeIn;
    public bool fadeOut;
    private Transform target;
    private EnemySpawnManager ESM;
    // Use this for initialization
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        ESM = GameObject.FindGameObjectWithTag("EnemySpawnManager").GetComponent<EnemySpawnManager>();

    }

    // Update is called once per frame
    void Update()
    {
        if (beenShot)
        {
            timeAfterHit += Time.deltaTime;

            if(timeAfterHit > destroyEnemyTime)
            {
                // Removing the entry first keeps the shared list, which Basin loops over, free of
                // destroyed transforms.
                ESM.Enemies.Remove(gameObject.transform);
                Destroy(gameObject);
            }
        }



    }

    void FixedUpdate()
    {
        // Moves enemySpeed units along local z per fixed step, not scaled by time, then faces the
        // player for the next step.
        transform.Translate(0, 0, enemySpeed);
        transform.LookAt(target);
    }

    public void ShootEnemy()
    {
        beenShot = true;
    }
}
