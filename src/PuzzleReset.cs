/*
 * Restarts the current puzzle after the player runs out of fuel: reactivates the buckets hidden on
 * pickup, puts the player back at the puzzle's start on its ground planet, clears the shared
 * counters and flashes the screen.
 */
using UnityEngine;

public class PuzzleReset : MonoBehaviour
{
    [SerializeField]
    private PuzzleDisplaySettings puzzleDisplaySettings;

    [SerializeField]
    private PiecesController piecesController;

    [SerializeField]
    private Transform player;

    [SerializeField]
    private Animator animator;

    [SerializeField]
    private GameObject[] bucket;

    [SerializeField]
    private Transform groundPlanet;

    [SerializeField]
    private PlayerMovement playerMovement;

    public void ResetPuzzle()
    {
        FadeManager.Instance.Fade(true, 1.25f);

        for (int i = 0; i < bucket.Length; i++)
        {
            bucket[i].SetActive(true);
        }
        playerMovement.StopPlayer();

        playerMovement.currentPlanet = groundPlanet;

        player.position = puzzleDisplaySettings.PlayerPosition;

        playerMovement.EnablePlayer();

        GameplaySettings.CurrentPieces = 0;
        GameplaySettings.BucketCollected = false;

        // Replaces the fade started above before the next frame, so the screen jumps to white and
        // clears over 1.25 seconds; player fuel is left unchanged.
        FadeManager.Instance.Fade(false, 1.25f);
    }
}
