using UnityEngine;

/// <summary>
/// On Start, switches every PlaceTower in the scene to this prefab and cost.
/// </summary>
public class HighDamagePrefab : MonoBehaviour
{
    public GameObject newTowerPrefab;
    public int newTowerCost;
    public void Start()
    {
        PlaceTower[] pt = FindObjectsOfType<PlaceTower>();
        for (int i = 0; i < pt.Length; i++)
        {
            pt[i].towerPrefab = newTowerPrefab;
            pt[i].towerCost = newTowerCost;
        }
    }
}
