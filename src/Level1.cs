using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scene "Level1" as soon as this object starts.
/// </summary>
public class Level1 : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene("Level1"); // Загружаем первый уровень при нажатии кнопки
    }
}
