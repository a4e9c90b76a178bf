/*
 * Quits the application; Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class GameExit : MonoBehaviour
{
	public void quitgame()
	{
		Application.Quit();
	}
}
