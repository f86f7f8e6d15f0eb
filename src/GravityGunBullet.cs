/*
 * Bullet that flies in a straight line at a fixed speed until it touches a gravity-reactive object
 * or 15 seconds pass. On touching one it passes its own gravity state to that object and removes
 * itself; other colliders are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityGunBullet : MonoBehaviour
{
    [SerializeField] private float BulletSpeed = 10;
    [SerializeField] private GravityState BulletGravityState;

    private Rigidbody2D _rigidbody;

    private void Awake()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    private void Start()
    {
    }

    public void MoveBulletToDir(Vector3 direction, float moveSpeed = 10)
    {
        // Both coroutines run on this bullet: one drives its velocity every frame, the other
        // destroys it after 15 seconds if nothing is hit first.
        StartCoroutine(MoveBullet(direction, moveSpeed));
        StartCoroutine(WaitAndDestroy(15.0f));
    }

    private void MoveFinishAction()
    {
        // Stops the destroy timer too; a hit bullet is disabled at once and destroyed at frame end.
        StopAllCoroutines();
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    private IEnumerator MoveBullet(Vector3 direction, float moveSpeed = 10, System.Action moveFinishAction = null)
    {
        // Records the speed in use, so GetBulletSpeed reports it instead of the serialized
        // default.
        BulletSpeed = moveSpeed;

        while (gameObject.activeSelf == true)
        {
            // Velocity is rewritten every frame, so gravity or collisions can't bend the path
            // while the object is active.
            _rigidbody.velocity = direction * moveSpeed;

            yield return null;
        }

        if (moveFinishAction != null)
        {
            moveFinishAction();
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        GravityReactiveObject rObj = coll.gameObject.GetComponent<GravityReactiveObject>();

        if (rObj != null)
        {
            rObj.ChangeGravityState(BulletGravityState);
            MoveFinishAction();
        }
    }

    public float GetBulletSpeed()
    {
        return BulletSpeed;
    }

    public GravityState GetGravityState()
    {
        return BulletGravityState;
    }

    private IEnumerator WaitAndDestroy(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);

        Destroy(gameObject);
    }
}
