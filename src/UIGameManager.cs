/*
 * Scene-wide access point for the HUD: it keeps the pickup label in step with the count and opens
 * the finish window.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameManager : MonoBehaviour
{
    public static UIGameManager Instance;

    public Text PickUpPartsCountLeble;

    [SerializeField] private UIFinishGameWindow FinishGameWindow;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Runs after every Awake, so GameManager.Instance is already set when the maximum is read
        // for the label.
        UpdatePickUpPartsLebleTo(0);
    }

    public void UpdatePickUpPartsLebleTo(int value)
    {
        PickUpPartsCountLeble.text = "Подобрано " + value + " елементов из " + GameManager.Instance.GetMaxPickUpObjects();
    }

    public void ShowFinishGameWindow()
    {
        FinishGameWindow.Activate();
    }
}
