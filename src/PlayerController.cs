/*
 * Reads horizontal input in the physics step to push the player and face it left or right, and
 * reads the jump key each frame to apply an upward impulse, feeding both actions to the animator.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField] private KeyCode JumpKey = KeyCode.Space;
    [SerializeField] private float JumpPower = 10;

    [Header("Speed Settings")]
    [SerializeField] private float MaxMoveSpeed = 10;

    private Rigidbody2D _rigidbody;

    private Animator _animator;

    /// <summary>
    /// Original scale captured in Start; facing is judged by comparing localScale.x with it, within
    /// 0.005.
    /// </summary>
    private Vector3 _nativeScale;

    private void Start()
    {
        _animator = GetComponent<Animator>();
        _rigidbody = GetComponent<Rigidbody2D>();
        _nativeScale = transform.localScale;
    }

    private void FixedUpdate()
    {
        float input = Input.GetAxis("Horizontal");

        // Right input restores the native x scale and left input mirrors it, each only when the
        // player is not already facing that way; zero input keeps the current facing.
        if(input > 0)
        {
            if(Math.Abs(transform.localScale.x - _nativeScale.x) > 0.005f)
            {
                transform.localScale = new Vector3(_nativeScale.x, transform.localScale.y, transform.localScale.z);
            }
        }
        else if (input < 0)
        {
            if (Math.Abs(transform.localScale.x - _nativeScale.x) < 0.005f)
            {
                transform.localScale = new Vector3(-_nativeScale.x, transform.localScale.y, transform.localScale.z);
            }
        }

        _animator.SetFloat("RBVelocity", Math.Abs(input));
        // The force is proportional to the axis value, e.g. an input of 0.5 with a MaxMoveSpeed of
        // 10 pushes with 5 units each physics step.
        _rigidbody.AddForce(new Vector2(input * MaxMoveSpeed, 0), ForceMode2D.Force);
    }

    private void Update()
    {
        // GetKeyDown is polled in Update because FixedUpdate can miss the single frame in which
        // the key goes down.
        if (Input.GetKeyDown(JumpKey))
        {
            Jump();
        }
    }

    private void Jump()
    {
        _animator.SetTrigger("JumpTrigger");
        _rigidbody.AddForce(new Vector2(0, JumpPower), ForceMode2D.Impulse);
    }
}
