/*
 * Holds the defended object's health, which enemies lower when they reach the path end. LoseGame
 * shows the game-over text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Target : MonoBehaviour
{
    public int health;
    public Text gameOverText;
    public void TakeDamage(int damageAmount)
    {
        health -= damageAmount;
    }

    public void LoseGame()
    {
        gameOverText.text = "Game Over! You lost.";
        gameOverText.gameObject.SetActive(true);
    }

}
