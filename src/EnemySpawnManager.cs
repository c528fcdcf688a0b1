/*
 * Spawns a random enemy prefab at a random muzzle once enough time has passed. Each spawn is
 * parented under enemyParent and its transform is recorded in Enemies, which other scripts read
 * and prune.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawnManager : MonoBehaviour {

    public float spawnInterval = 2f;
    public float spawnElapsedTime;
    private float elapsedTime;
	public GameObject[] enemyGameObject;
	public GameObject enemyParent;

    public List<Transform> Enemies = new List<Transform>();

	public Transform[] muzzle;


	// Update is called once per frame
	void Update () {
        Attack();


    }

    public void Attack()
    {
        spawnElapsedTime += Time.deltaTime;
        elapsedTime += Time.deltaTime;
		
		int spawnNumber = Random.Range (0, muzzle.Length);
		int enemyTypeNumber = Random.Range (0, enemyGameObject.Length);


        // The wait shrinks as play goes on: with spawnInterval 2, at 50 s the threshold is 1.5 s.
        // elapsedTime is capped at (spawnInterval - 1) * 100, so the threshold never falls below 1
        // s.
        if (spawnElapsedTime >= spawnInterval - ((elapsedTime / 100)))
        {
            if((elapsedTime/100) > (spawnInterval - 1))
            {
                elapsedTime = (spawnInterval - 1) * 100;
            }
            Debug.Log("Spawning");
            GameObject currentEnemy = Instantiate(enemyGameObject[enemyTypeNumber], muzzle[spawnNumber].transform.position, muzzle[spawnNumber].transform.rotation) as GameObject;
            currentEnemy.transform.parent = enemyParent.transform;
            Enemies.Add(currentEnemy.transform);
            spawnElapsedTime = 0;
        }
    }
}
