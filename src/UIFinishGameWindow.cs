/*
 * End-of-game window that pauses time when shown and offers either a restart of the current scene
 * or an external games page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIFinishGameWindow : MonoBehaviour
{
    [SerializeField] private Button RestartButton;
    [SerializeField] private Button MoreGamesButton;

    private void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        RestartButton.onClick.AddListener(CallRestartGame);
        MoreGamesButton.onClick.AddListener(CallMoreGames);
    }

    private void CallMoreGames()
    {
        Application.OpenURL("https://moregames.example/games");
    }

    private void CallRestartGame()
    {
        // Time.timeScale is global and survives scene loads, so it is set back to 1 before
        // reloading; otherwise the new scene would start paused.
        Time.timeScale = 1.0f;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void Activate()
    {
        // Start, and with it the button wiring, runs once the object first becomes active, even
        // with time stopped.
        Time.timeScale = 0;
        gameObject.SetActive(true);
    }
}
