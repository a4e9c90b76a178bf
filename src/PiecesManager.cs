/*
 * A puzzle piece the player paints by touching it after a bucket pickup: each touch with enough
 * fuel costs fuelIntake, a correct piece is then marked, highlighted and counted toward the win,
 * and a touch without enough fuel disables this collider and raises OnOutOfFuel so
 * PiecesController resets the level.
 */
using UnityEngine;

public class PiecesManager : MonoBehaviour
{
    [SerializeField]
    private PiecesController piecesController;

    [SerializeField]
    private bool CorrectPiece;

    [SerializeField]
    private int fuelIntake = 5;

    [SerializeField]
    private GameObject bucket;

    [SerializeField]
    private Animator animator;

    //Private values 
    private bool pieceCollected;

    public delegate void OutOfFuel(int id);

    public static event OutOfFuel OnOutOfFuel;

    private void OnEnable()
    {
        FuelInput.OnPickUpPaint += MarkBucketCollected;
    }

    private void OnDisable()
    {
        FuelInput.OnPickUpPaint -= MarkBucketCollected;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && GameplaySettings.BucketCollected)
        {
            // Example: fuel 15 and intake 5 allow three paid touches; at fuel 0 the next touch
            // takes the out-of-fuel branch. A wrong piece is charged on every touch, since it is
            // never marked collected.
            if (collision.GetComponent<FuelManager>().Fuel - fuelIntake >= 0 && !pieceCollected)
            {
                collision.GetComponent<FuelManager>().Fuel -= fuelIntake;
                if (CorrectPiece)
                {
                    pieceCollected = true;

                    if (animator != null)
                    {
                        animator.SetTrigger("DoHighlight");
                    }

                    if (piecesController.ValidateAllPiecesCollected())
                    {
                        piecesController.PlayerWin = true;
                    }
                }
            }
            else if (collision.GetComponent<FuelManager>().Fuel - fuelIntake < 0 && !pieceCollected && !piecesController.PlayerWin)
            {
                // Disabling the collider stops repeated triggers; ResetLevel re-enables it.
                GetComponent<Collider2D>().enabled = false;
                if (OnOutOfFuel != null)
                {
                    OnOutOfFuel(gameObject.GetInstanceID());
                }
            }
        }
    }

    /// <summary>
    /// The ID is ignored; any bucket pickup sets the shared flag.
    /// </summary>
    private void MarkBucketCollected(int id)
    {
        GameplaySettings.BucketCollected = true;
    }

    public void ResetPiece()
    {
        pieceCollected = false;

        if (animator != null)
        {
            animator.SetTrigger("ResetPiece");
        }
    }
}
