/*
 * Menu actions: load the scene named by levelName, or quit the application.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour
{
	public string levelName;

	public void Play()
	{
		SceneManager.LoadScene(levelName);
	}

	public void Quit()
	{
		Application.Quit();
	}
}
