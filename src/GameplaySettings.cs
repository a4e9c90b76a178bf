/*
 * Static progress state shared across components: the current puzzle index, the count of correct
 * pieces collected and whether a bucket was picked up, reset by PuzzleDisplay and PuzzleReset.
 */
using UnityEngine;

public static class GameplaySettings 
{
    private static int puzzleIndex;

    public static int PuzzleIndex
    {
        get { return puzzleIndex; }
        set { puzzleIndex = value; }
    }

    private static int currentPieces;

    public static int CurrentPieces
    {
        get { return currentPieces; }
        set { currentPieces = value; }
    }

    private static bool bucketCollected;

    public static bool BucketCollected
    {
        get { return bucketCollected; }
        set { bucketCollected = value; }
    }
}
