/*
 * A bucket pickup: on player contact it replaces the player's fuel with FuelAmount, hides itself
 * and raises OnPickUpPaint with its instance ID, which PiecesManager uses to mark the bucket
 * collected.
 */
using UnityEngine;

public class FuelInput : MonoBehaviour
{
    [SerializeField]
    private int FuelAmount = 15;

    public delegate void PickUpAction(int id);

    public static event PickUpAction OnPickUpPaint;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            collision.GetComponent<FuelManager>().Fuel = FuelAmount;
            gameObject.SetActive(false);

            if (OnPickUpPaint != null)
            {
                OnPickUpPaint(gameObject.GetInstanceID());
            }
        }
    }
}
