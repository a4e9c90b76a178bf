/*
 * Per-puzzle data read by PuzzleDisplay: camera x limits, start positions for camera and player,
 * the ground planet, and a text animation shown on arrival.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PuzzleDisplaySettings : MonoBehaviour
{
    [SerializeField]
    private float minCameraPos;

    [SerializeField]
    private float maxCameraPos;

    [SerializeField]
    private Vector3 cameraPosition;

    public Vector3 CameraPosition
    {
        get { return cameraPosition; }
    }

    [SerializeField]
    private Vector3 playerPosition;

    public Vector3 PlayerPosition
    {
        get { return playerPosition; }
    }

    [SerializeField]
    private Transform groundPlanet;

    public Transform GroundPlanet
    {
        get { return groundPlanet; }
    }

    [SerializeField]
    private Animator textAnimator;

    [SerializeField]
    private GameObject textObject;

    [SerializeField]
    private string textTriggerAnimation;

    /// <summary>
    /// Returns a new two-element array each call, [min, max], which FollowPlayer uses to clamp
    /// camera x.
    /// </summary>
    public float[] GetCameraLimits()
    {
        return new float[2] { minCameraPos, maxCameraPos };
    }

    public void ShowTextAnimation()
    {
        textObject.SetActive(true);
        // The coroutine runs on this component, so deactivating this object stops it before the
        // text is hidden.
        StartCoroutine(DoTextAnimation());
    }

    IEnumerator DoTextAnimation()
    {
        textAnimator.SetTrigger(textTriggerAnimation);

        yield return new WaitForSeconds(3.5f);

        textObject.SetActive(false);
    }
}
