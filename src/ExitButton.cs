/*
 * Quits the application as soon as this component starts.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitButton : MonoBehaviour
{
    void Start()
    {
        Application.Quit();
    }
}
