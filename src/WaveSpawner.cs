/*
 * The first wave starts after 3 seconds. After that, a new wave starts each timeBetweenWaves
 * seconds. Each wave increments waveNumber and spawns enemyCount random enemies 0.75 seconds
 * apart. Then it adds 3 to enemyCount.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WaveSpawner : MonoBehaviour
{
    public int waveNumber = 0;
    public float timeBetweenWaves = 10f;
    private float countdown = 3f;
    public GameObject[] enemyPrefab;
    public Transform spawnPoint;
    public int enemyCount;


    void Update()
    {
        if (countdown <= 0f)
        {
            StartCoroutine(SpawnWave());
            countdown = timeBetweenWaves;
        }
        countdown -= Time.deltaTime;
    }

    IEnumerator SpawnWave()
    {
        waveNumber++;

        for (int i = 0; i < enemyCount; i++)
        {
            SpawnEnemy();

            yield return new WaitForSeconds(0.75f);
        }

        // Wave sizes grow by 3 each time, for example 5, then 8, then 11.
        enemyCount += 3;

        yield return null;

    }
    void SpawnEnemy()
    {
        // Next's upper bound is exclusive, so the index runs from 0 to Length - 1.
        Instantiate(enemyPrefab[new System.Random().Next(0, enemyPrefab.Length)], spawnPoint.position, spawnPoint.rotation);
         
    }

}
