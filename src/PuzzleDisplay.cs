/*
 * Moves play to the puzzle at the shared PuzzleIndex: LoadNextPuzzle clears the shared counters,
 * places player, planet and camera from that puzzle's settings, sets camera limits, flashes the
 * screen and shows the puzzle's text three seconds later. In end mode the player stays frozen, the
 * camera follows endTarget and limits widen to 0 to 200.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleDisplay : MonoBehaviour
{

    [SerializeField]
    private GameObject[] puzzles;

    [SerializeField]
    private PlayerMovement playerMovement;

    [SerializeField]
    private FollowPlayer FollowPlayer;

    [SerializeField]
    private Transform player;

    [SerializeField]
    private Transform endTarget;

    public float[] GetCameraLimits()
    {
        // PuzzleIndex must be within puzzles; the result is that puzzle's [min, max] pair.
        return puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().GetCameraLimits();
    }

    public void LoadNextPuzzle(bool end = false)
    {
        FadeManager.Instance.Fade(true, 1.25f);
        
        if(end)
        {
            FollowPlayer.target = endTarget;
        }

        GameplaySettings.CurrentPieces = 0;
        GameplaySettings.BucketCollected = false;

        if (!end)
        {
            // Stopping first zeroes the velocity, so the player does not carry momentum into the
            // new puzzle.
            playerMovement.StopPlayer();

            playerMovement.currentPlanet = puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().GroundPlanet;
        }

        if (!end)
        {
            player.position = puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().PlayerPosition;
        }

        // Runs in end mode too, so PuzzleIndex must still index a puzzle then.
        Camera.main.transform.position = puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().CameraPosition;


        Debug.Log("camera pos" + puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().CameraPosition);

        if (!end)
        {
            float[] cameraMinMax = GetCameraLimits();

            FollowPlayer.MinPosition = cameraMinMax[0];
            FollowPlayer.MaxPosition = cameraMinMax[1];

        }
        else
        {
            FollowPlayer.MinPosition = 0f;
            FollowPlayer.MaxPosition = 200f;
        }

        if(!end)
            playerMovement.EnablePlayer();

        // This replaces the fade started above before FadeManager's next Update, so the screen
        // jumps to white and clears over 3 seconds.
        FadeManager.Instance.Fade(false, 3f);

        StartCoroutine(AnimateText());
    }

    IEnumerator AnimateText()
    {
        yield return new WaitForSeconds(3f);

        puzzles[GameplaySettings.PuzzleIndex].GetComponent<PuzzleDisplaySettings>().ShowTextAnimation();

        yield return new WaitForSeconds(3.5f);
    }
}
