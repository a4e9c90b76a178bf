/*
 * Holds serialized references to an animator and a background object.
 */
using UnityEngine;

public class AnimateEndCamera : MonoBehaviour
{
    [SerializeField]
    private Animator animator;

    [SerializeField]
    private GameObject background;

    private void OnEnable()
    {
    }
}
