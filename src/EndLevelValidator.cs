/*
 * Ends a level when the player enters this trigger after all pieces are collected: it freezes the
 * player, fires the pieces animator's positioning trigger and switches the audio to the pieces
 * sound.
 */
using UnityEngine;

public class EndLevelValidator : MonoBehaviour
{
    [SerializeField]
    private Animator PiecesAnimator;

    [SerializeField]
    private PiecesController piecesController;

    [SerializeField]
    private PlayerMovement playerMovement;

    [Header("Audio Settings")]
    [SerializeField]
    private AudioSource audioSource;

    [SerializeField]
    private AudioClip piecesAnimationSound;

    /// <summary>
    /// Latch set on the first winning entry and never cleared here, so later entries do nothing.
    /// </summary>
    private bool playerwin;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && piecesController.allPiecesCollected && !playerwin)
        {
            playerwin = true;
            EndOfLevel();
        }
    }

    private void EndOfLevel()
    {
        playerMovement.StopPlayer();

        PiecesAnimator.SetTrigger("PositionPieces");

        audioSource.Stop();
        audioSource.clip = piecesAnimationSound;
        audioSource.Play();
    }
}
