/*
 * Plays a splash sequence as a coroutine: the logo fades in, holds for a second, fades out and
 * waits, then a loading image shows for a set time before the menu scene loads.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PreloadSceneManager : MonoBehaviour
{
    public Image LogoImage;
    public Image LoadingImage;

    private WaitForSeconds logoWaitTimer;
    private WaitForSeconds loadingWaitTimer;

    public float logoWaitTime = 1.0f;
    public float loadingWaitTime = 2.0f;

    private IEnumerator Start()
    {
        LoadingImage.gameObject.SetActive(false);

        Color lColor = LogoImage.color;

        while (lColor.a < 1)
        {
            // Each frame adds 0.01 plus the frame time; from alpha 0 at 60 fps that is about 0.027
            // per frame, so the fade takes roughly 38 frames.
            lColor.a += 0.01f + Time.deltaTime;
            LogoImage.color = lColor;

            yield return null;
        }

        yield return new WaitForSeconds(1);

        Color lColorBack = LogoImage.color;

        while (lColorBack.a > 0)
        {
            lColorBack.a -= 0.01f + Time.deltaTime;
            LogoImage.color = lColorBack;

            yield return null;
        }

        logoWaitTimer = new WaitForSeconds(logoWaitTime);

        yield return logoWaitTimer;

        LogoImage.gameObject.SetActive(false);
        LoadingImage.gameObject.SetActive(true);

        loadingWaitTimer = new WaitForSeconds(loadingWaitTime);

        yield return loadingWaitTimer;

        // The scene is loaded by name, so it must be in the build's scene list.
        SceneManager.LoadScene("Menu_Scene");
    }
}
