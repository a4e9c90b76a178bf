/*
 * Tracks progress toward winning a puzzle and resets pieces when fuel runs out: each correct piece
 * raises the shared count through ValidateAllPiecesCollected, and the OnOutOfFuel event from any
 * PiecesManager runs ResetLevel.
 */
using UnityEngine;

public class PiecesController : MonoBehaviour
{
    [SerializeField]
    private PiecesManager[] piecesManager;

    [SerializeField]
    private int MAX_PIECES;

    [SerializeField]
    private PuzzleReset puzzleReset;

    private bool playerWin;

    public bool allPiecesCollected;

    public bool PlayerWin
    {
        get { return playerWin; }
        set { playerWin = value; }
    }

    private void OnEnable()
    {
        PiecesManager.OnOutOfFuel += ResetLevel;
    }

    private void OnDisable()
    {
        PiecesManager.OnOutOfFuel -= ResetLevel;
    }

    /// <summary>
    /// Each call counts one more piece; with MAX_PIECES 3 the third call returns true, and the flag
    /// is not cleared here afterwards.
    /// </summary>
    public bool ValidateAllPiecesCollected()
    {
        GameplaySettings.CurrentPieces++;
        Debug.Log(GameplaySettings.CurrentPieces);
        if (GameplaySettings.CurrentPieces >= MAX_PIECES)
        {
            allPiecesCollected = true;
        }

        return allPiecesCollected;

    }

    public void ResetLevel(int id)
    {
        for (int i = 0; i < piecesManager.Length; i++)
        {
            piecesManager[i].ResetPiece();
            // Only the piece that raised the event restarts the puzzle and gets back the collider
            // it disabled before raising.
            if (piecesManager[i].gameObject.GetInstanceID() == id)
            {
                puzzleReset.ResetPuzzle();

                piecesManager[i].gameObject.GetComponent<Collider2D>().enabled = true;
            }
        }
    }
}
