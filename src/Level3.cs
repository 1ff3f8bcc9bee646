using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scene "Level3" as soon as this object starts.
/// </summary>
public class Level3 : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("Level3"); // Загружаем третий уровень при нажатии кнопки
    }
}
