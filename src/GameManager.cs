using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Checks win and loss every frame and refreshes the money, wave and health texts.
/// </summary>
public class GameManager : MonoBehaviour
{
    public Target target; // Ссылка на основную цель
    public WaveSpawner waveCounter; // Ссылка на волны
    public Text moneyText; // Текст деньги
    public Text waveText; // Текст волн
    public Text healthText; // Текст здоровья 
    public int money;
    public GameObject WinPanel; // Панель победы
    public GameObject LoosePanel; // Панель поражения


    void Update()
    {
        if (target != null)
        {
            healthText.text = "Здоровье: " + target.health.ToString(); // прописываем здоровье
        }
        // Win shows once waveNumber passes 10, meaning when the eleventh wave starts.
        if (waveCounter.waveNumber > 10) 
        {
            Win();
        }
        // Both checks run every frame, so a panel is set active again each frame while its
        // condition holds.
        if (target.health <= 0)
        {
            Loose(); // Через скрипт Target запускаем условие в этом скрипте
        }
        moneyText.text = "Деньги: " + money.ToString(); // Выводим количество монет
        waveText.text = "Волна: " + waveCounter.waveNumber.ToString(); // выводим количество волны
    }
    public void TakeMoney(int moneyAmount)
    {
        money += moneyAmount;
    }

    void Win()
    {
        WinPanel.SetActive(true); // Активируем излображение с победой
    }

    void Loose()
    {
        LoosePanel.SetActive(true); // Активация изображения с поражением
    }
}
