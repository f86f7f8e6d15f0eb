/*
 * Collectible that, when the player enters its trigger, adds one to the game's pickup count and
 * deactivates itself.
 */
using UnityEngine;

public class PickUpObject : MonoBehaviour
{
    private void Start()
    {
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        PlayerController _player = coll.gameObject.GetComponent<PlayerController>();

        if (_player != null)
        {
            GameManager.Instance.AddPickUpAbject();
            // A deactivated object gets no further trigger calls, so each pickup is counted once.
            gameObject.SetActive(false);
        }
    }
}
