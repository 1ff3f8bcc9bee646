using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scene "Level2" as soon as this object starts.
/// </summary>
public class Level2 : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("Level2"); // Загружаем второй уровень при нажатии кнопки
    }
}
