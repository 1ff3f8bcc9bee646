/*
 * When the mouse is released over this build spot and GameManager has enough money, spawns the
 * tower, pays its cost and removes the spot.
 */
using UnityEngine;

public class PlaceTower : MonoBehaviour
{
    public GameObject towerPrefab;    
    public int towerCost;
    public GameManager gameManager;

    void OnMouseUp()
    {
        if (gameManager.money >= towerCost)
        {
            Instantiate(towerPrefab, transform.position, Quaternion.identity);
            gameManager.money -= towerCost;
            Destroy(gameObject);
        }
    }
}
