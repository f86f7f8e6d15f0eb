/*
 * Runs the preload scene in batches of frames and checks, in order, a partly faded logo, then the
 * logo hidden with the loading image shown, then the menu scene active.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PreloadTests
{
    [Fact]
    public void LogoFadesInAndOutThenLoadingShowsAndMenuLoads()
    {
        Program.Start("Preload_Scene");
        Image logo = Program.Find("Logo").GetComponent<Image>();
        Image loading = Program.Find("Loading").GetComponent<Image>();

        Program.Command("frames 20");
        Assert.InRange(logo.color.a, 0.1f, 0.9f);
        Assert.False(loading.gameObject.activeSelf);

        // Frame counts add up, so this check falls at 100 frames, when the logo alpha must still
        // be partial.
        Program.Command("frames 80");
        Assert.InRange(logo.color.a, 0.1f, 0.9f);

        Program.Command("frames 100");
        Assert.False(logo.gameObject.activeSelf);
        Assert.True(loading.gameObject.activeSelf);
        Assert.True(loading.enabled);

        // By 300 frames in total, the menu scene must have loaded.
        Program.Command("frames 100");
        Assert.Equal("Menu_Scene", SceneManager.GetActiveScene().name);
    }
}
