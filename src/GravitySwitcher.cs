/*
 * When the player enters this trigger, this object becomes the player's gravity center.
 */
using UnityEngine;

public class GravitySwitcher : MonoBehaviour
{
    public PlayerMovement mainScript;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            mainScript.currentPlanet = this.transform;
        }
    }
}
