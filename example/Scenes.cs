// The scenes, built in code as Unity's scene files and Inspector would set them.
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void BuildPreload()
    {
        PreloadSceneManager manager = new GameObject("PreloadSceneManager").AddComponent<PreloadSceneManager>();
        manager.LogoImage = new GameObject("Logo").AddComponent<Image>();
        manager.LogoImage.color = new Color(1, 1, 1, 0);
        manager.LoadingImage = new GameObject("Loading").AddComponent<Image>();
    }

    public static void BuildMenu()
    {
    }

    public static void BuildGame()
    {
    }
}
