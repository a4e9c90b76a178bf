/*
 * Advances the shared PuzzleIndex at once and loads that puzzle a second later; the end-of-game
 * path loads in end mode and fires the camera's "EndGame" trigger seven seconds after the call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndOfLevelFade : MonoBehaviour
{
    private float seconds = 1f;

    [SerializeField]
    private PuzzleDisplay puzzleDisplay;

    [SerializeField]
    private Animator CameraAnimator;

    /// <summary>
    /// Once set by EnableEndOfGame, it stays true for every later load.
    /// </summary>
    private bool end;

    public void EnableNextPuzzle()
    {
        GameplaySettings.PuzzleIndex++;
        StartCoroutine(DoNextPuzzle());
    }

    IEnumerator DoNextPuzzle()
    {
        yield return new WaitForSeconds(seconds);

        puzzleDisplay.LoadNextPuzzle(end);
    }

    public void EnableEndOfGame()
    {
        end = true;
        EnableNextPuzzle();

        StartCoroutine(DoCameraAnimation());
    }

    IEnumerator DoCameraAnimation()
    {
        yield return new WaitForSeconds(7f);

        CameraAnimator.SetTrigger("EndGame");
    }
}
