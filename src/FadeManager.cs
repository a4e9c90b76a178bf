/*
 * Fades a full-screen image between clear white and opaque white: Fade sets the direction and
 * duration, and Update steps the alpha each frame until the factor leaves the 0 to 1 range.
 * Instance points to the last component that ran Awake.
 */
using UnityEngine.UI;
using UnityEngine;

public class FadeManager : MonoBehaviour
{
    public static FadeManager Instance { get; set; }
    
    [SerializeField]
    private Image fadeImage;

    private bool isInTransition;
    /// <summary>
    /// Lerp factor; with duration 1.25 it moves by 0.8 per second, so about 1.25 seconds from 0 to
    /// 1.
    /// </summary>
    private float transition;
    private bool isShowing;
    private float duration;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Showing starts clear and goes to white, otherwise it starts white and clears; a new call
    /// replaces any fade in progress.
    /// </summary>
    public void Fade(bool showing, float duration)
    {
        isShowing = showing;
        isInTransition = true;
        this.duration = duration;
        transition = isShowing ? 0 : 1;
    }

    private void Update()
    {
        if (!isInTransition)
            return;

        transition += isShowing ? Time.deltaTime * (1 / duration) : -Time.deltaTime * (1 / duration);
        fadeImage.color = Color.Lerp(new Color(1,1,1,0), Color.white, transition);

        if (transition > 1 || transition < 0)
            isInTransition = false;
    }
}
