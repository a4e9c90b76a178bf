/*
 * On scene start shows the intro text object, fires its "text_0" animation trigger and hides it
 * again after 3.5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameEnable : MonoBehaviour
{
    [SerializeField]
    private Animator textAnimator;

    [SerializeField]
    private GameObject textObject;

    private void Start()
    {
        textObject.SetActive(true);
        StartCoroutine(AnimateText());
    }

    IEnumerator AnimateText()
    {
        textAnimator.SetTrigger("text_0");

        yield return new WaitForSeconds(3.5f);

        textObject.SetActive(false);
    }
}
