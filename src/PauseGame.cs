/*
 * Restores normal game speed by setting Time.timeScale back to 1.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public void DoPauseGame()
    {
        Time.timeScale = 1;
    }   
}
