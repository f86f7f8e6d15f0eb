/*
 * Each frame after all updates, eases the attached object toward the target's position plus a
 * fixed offset, skipping any frame with no target or with following switched off.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private float FollowSpeed = 15.0f;
    [SerializeField] private Vector3 FollowOffset = new Vector3(0, 1, -10);

    public Transform TargetTransform;
    public bool CanFollow = true;

    private Transform _cashedTransform;

    private void Start()
    {
        _cashedTransform = transform;
    }

    private void LateUpdate()
    {
        if (TargetTransform == null) return;
        if(CanFollow == true)
        {
            // The lerp factor is FollowSpeed times frame time, e.g. 15 × 0.0167 ≈ 0.25 of the
            // remaining gap per frame at 60 fps; Lerp clamps the factor, so 1 or more snaps
            // straight to the goal.
            _cashedTransform.position = Vector3.Lerp(_cashedTransform.position, FollowOffset + TargetTransform.position, FollowSpeed * Time.deltaTime);
        }
    }
}
