/*
 * On start, sets every active PlaceTower in the scene to build newTowerPrefab at newTowerCost, so
 * later clicks build this tower type.
 */
using UnityEngine;

public class HighDamagePrefab : MonoBehaviour
{
    public GameObject newTowerPrefab;
    public int newTowerCost;
    public void Start()
    {
        PlaceTower[] placeTowers = FindObjectsOfType<PlaceTower>();
        for (int i = 0; i < placeTowers.Length; i++)
        {
            placeTowers[i].towerPrefab = newTowerPrefab;
            placeTowers[i].towerCost = newTowerCost;
        }
    }
}
