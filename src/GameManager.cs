/*
 * Holds the pickup count for the level and, through the UI manager, shows the finish window either
 * when the count reaches its maximum or when LoseGame is called.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start onward; if there are several
    /// instances, the last one to wake wins.
    /// </summary>
    public static GameManager Instance;

    private int pickUpObjects = 0;

    [SerializeField] private int MaxPickUpObjects = 10;

    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
    }

    public void LoseGame()
    {
        UIGameManager.Instance.ShowFinishGameWindow();
    }

    public void AddPickUpAbject()
    {
        pickUpObjects++;
        // The count stays within 0..MaxPickUpObjects; e.g. with a maximum of 10 the tenth pickup
        // shows the finish window, and later pickups keep the count at 10.
        pickUpObjects = Mathf.Clamp(pickUpObjects, 0, MaxPickUpObjects);
        UIGameManager.Instance.UpdatePickUpPartsLebleTo(pickUpObjects);

        if (pickUpObjects >= MaxPickUpObjects)
        {
            pickUpObjects = MaxPickUpObjects;
            UIGameManager.Instance.ShowFinishGameWindow();
        }
    }

    public int GetMaxPickUpObjects()
    {
        return MaxPickUpObjects;
    }
}
