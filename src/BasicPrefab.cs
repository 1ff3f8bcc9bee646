using UnityEngine;

/// <summary>
/// Runs once on Start and overwrites the prefab and cost on every PlaceTower in the scene, so all
/// empty spots build this tower.
/// </summary>
public class BasicPrefab : MonoBehaviour
{
    public GameObject newTowerPrefab;
    public int newTowerCost;

    public void Start()
    {
        // Найдите все объекты PlaceTower на сцене и установите новую префабу для них.
       foreach (var placeTower in FindObjectsOfType<PlaceTower>()){
            placeTower.towerPrefab = newTowerPrefab;
            placeTower.towerCost = newTowerCost;
        }
    }
}
