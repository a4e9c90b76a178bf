/*
 * Moves the camera in LateUpdate, after all Update calls: it tracks the target with x clamped to
 * the current puzzle's limits and y kept at or above a floor, and can also turn with the player's
 * angle on planets tagged "Planeta". Limits are set by PuzzleDisplay or pulled through
 * UpdateCameraLimits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FollowPlayer : MonoBehaviour
{
    public Transform target;

    private bool followPlayer = true;

    private bool rotateAroundPlayer = false;

    public PlayerMovement main;

    [SerializeField]
    private float minPosition;

    public float MinPosition
    {
        get { return minPosition; }
        set { minPosition = value; }
    }

    [SerializeField]
    private float maxPosition;

    public float MaxPosition
    {
        get { return maxPosition; }
        set { maxPosition = value; }
    }

    [SerializeField]
    private float minYPosition;

    [SerializeField]
    private PuzzleDisplay puzzleDisplay;

    public bool FollowPlayer1
    {
        get { return followPlayer; }
        set { followPlayer = value; }
    }

    public bool RotateAroundPlayer
    {
        get { return rotateAroundPlayer; }
        set { rotateAroundPlayer = value; }
    }

    private void LateUpdate()
    {
        if (followPlayer)
        {
            // Example: target x 250 with limits 0 and 200 gives camera x 200; z is fixed at -10.
            transform.position = new Vector3
                (Mathf.Clamp(target.position.x, minPosition, maxPosition), 
                                                        Mathf.Max(target.position.y, minYPosition), 
                                                        -10.0f);
        }

        if (rotateAroundPlayer && main.currentPlanet.gameObject.tag == "Planeta")
        {
            // Same formula as the player's sprite rotation, so the camera turns with the player
            // around the planet.
            transform.eulerAngles = Vector3.forward * (main.Angle * Mathf.Rad2Deg - 90);
        }
    }

    public void EnableRotation()
    {
        StartCoroutine(DoEnableRotation());
    }

    IEnumerator DoEnableRotation()
    {
        // Set before the first yield, so it takes effect during the StartCoroutine call.
        rotateAroundPlayer = true;
        yield return null;
    }

    public void UpdateCameraLimits()
    {
        float[] cameraLim = puzzleDisplay.GetCameraLimits();

        minPosition = cameraLim[0];
        maxPosition = cameraLim[1];
    }
}
