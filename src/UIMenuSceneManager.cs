/*
 * Menu screen script that wires its buttons in Start; the start button loads the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIMenuSceneManager : MonoBehaviour
{
    [SerializeField] private Button StartGameButton;
    [SerializeField] private Button AchivementsButton;

    private void Start()
    {
        InitUI();
    }

    private void InitUI()
    {
        StartGameButton.onClick.AddListener(CallStartGame);
        AchivementsButton.onClick.AddListener(CallAchivementWindow);
    }

    private void CallAchivementWindow()
    {
    }

    private void CallStartGame()
    {
        // Loads by name, so the scene must be in the build's scene list.
        SceneManager.LoadScene("Game_Scene");
    }
}
