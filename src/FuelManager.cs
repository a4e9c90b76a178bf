/*
 * Holds the player's fuel, which buckets replace and pieces draw down.
 */
using UnityEngine;

public class FuelManager : MonoBehaviour
{
    private int fuel;

    public int Fuel
    {
        get { return fuel; }
        set { fuel = value; }
    }
}
