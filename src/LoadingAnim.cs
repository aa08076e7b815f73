/*
 * Flips a UISprite between two sprite names every 0.15 seconds while enabled. Each pass starts the
 * next pass.
 */
using System.Collections;
using UnityEngine;

public class LoadingAnim : MonoBehaviour
{
    public UISprite _LoadingImage;
    private void OnEnable()
    {
        StartCoroutine(AnimateTextures());
    }

    private IEnumerator AnimateTextures()
    {
        _LoadingImage.spriteName = "Loading";
        // Uses real time, so the animation keeps running when timeScale is zero.
        yield return new WaitForSecondsRealtime(0.15f);
        _LoadingImage.spriteName = "Loading0";
        yield return new WaitForSecondsRealtime(0.15f);
        StartCoroutine(AnimateTextures());
    }
}
