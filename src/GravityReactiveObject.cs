/*
 * Physics object that, when given a gravity state, either drifts up or down at a fixed speed or
 * stops dead. Each new state cancels the previous drift first, so only the latest call takes
 * effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GravityReactiveObject : MonoBehaviour, IGravityObject
{
    [SerializeField] private float GravityPower = 5.0f;

    private Rigidbody2D _rigidbody;

    private void Start()
    {
        _rigidbody = GetComponent<Rigidbody2D>();
    }

    public void ChangeGravityState(GravityState gState)
    {
        // Ends any running drift, so two coroutines never fight over the velocity.
        StopAllCoroutines();

        switch (gState)
        {
            case GravityState.Normal:
                ResetGravity();
                break;
            case GravityState.Up:
                StartCoroutine(MoveObject(gState, new Vector3(0, 1, 0)));
                break;
            case GravityState.Down:
                StartCoroutine(MoveObject(gState, new Vector3(0, -1, 0)));
                break;
        }
    }

    private IEnumerator MoveObject(GravityState gState, Vector3 direction)
    {
        // gState is fixed for the whole coroutine, so the drift keeps going until the object is
        // deactivated or the next ChangeGravityState stops it; e.g. a GravityPower of 5 holds the
        // velocity at (0, 5) for Up.
        while (gameObject.activeSelf == true && gState != GravityState.Normal)
        {
            _rigidbody.velocity = direction * GravityPower;

            yield return null;
        }

    }
    private void ResetGravity()
    {
        // Clears spin and speed once; after that the rigidbody's own physics acts on it again.
        _rigidbody.angularVelocity = 0.0f;
        _rigidbody.velocity = Vector3.zero;
    }
}
