/*
 * Trigger zone that logs every collider entering it and ends the game when the player enters.
 */
using UnityEngine;

public class LoseGameObject : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D coll)
    {
        Debug.Log("Trig:" + coll.name);

        PlayerController _player = coll.gameObject.GetComponent<PlayerController>();

        if(_player != null)
        {
            GameManager.Instance.LoseGame();
        }
    }
}
