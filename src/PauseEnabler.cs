/*
 * Pressing P freezes scaled time and shows the pause menu.
 */
using UnityEngine;

public class PauseEnabler : MonoBehaviour
{
    [SerializeField]
    private GameObject pauseMenu;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            Time.timeScale = 0;
            pauseMenu.SetActive(true);            
        }
    }
}
