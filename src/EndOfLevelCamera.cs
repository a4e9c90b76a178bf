/*
 * After a one-second delay, reloads the puzzle at the current shared PuzzleIndex through
 * PuzzleDisplay, leaving the index unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EndOfLevelCamera : MonoBehaviour
{
    private float seconds = 1f;

    [SerializeField]
    private PuzzleDisplay puzzleDisplay;

    public void EnableNextPuzzle()
    {
        StartCoroutine(DoNextPuzzle());
    }

    IEnumerator DoNextPuzzle()
    {
        yield return new WaitForSeconds(seconds);

        puzzleDisplay.LoadNextPuzzle(false);
    }
}
