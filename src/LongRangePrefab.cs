/*
 * On start, sets every active PlaceTower to build newTowerPrefab for newTowerCost on later clicks.
 */
using UnityEngine;

public class LongRangePrefab : MonoBehaviour
{
    public GameObject newTowerPrefab;
    public int newTowerCost;
    public void Start()
    {
        foreach (var placeTower in FindObjectsOfType<PlaceTower>()){
            placeTower.towerPrefab = newTowerPrefab;
            placeTower.towerCost = newTowerCost;
        }
    }
}
