/*
 * Weapon that trails a target with a mirrored offset, turns to aim at either a set look target or
 * the mouse, and on ShootToDir spawns bullet prefabs of the requested gravity state. LateUpdate
 * flips the horizontal offset to match the sign of the target's localScale.x, then eases toward it
 * and rotates only while CanFollow is set. Once SetLookTarget gives it a target, as
 * EnemyController does with the player, it aims there; without one it tracks the mouse.
 */
using UnityEngine;

public class GravityGun : WeaponEntity
{
    [Header("Bullets Settings")]
    [SerializeField] private GravityGunBullet[] Bullets;
    [SerializeField] private float BulletsSpeed = 10;
    [SerializeField] private Transform BulletsSpawnPoint;

    [Header("Move Settings")]
    [SerializeField] private Transform FollowTarget;
    [SerializeField] private bool CanFollow = false;
    [SerializeField] private Vector3 FollowOffset = new Vector3(-1, 1, 0);
    [SerializeField] private float FollowSpeed = 15.0f;
    [SerializeField] private Transform LookTarget;

    /// <summary>
    /// Keeps the configured horizontal offset, so the mirrored value is rebuilt from it each frame
    /// instead of the current value being flipped again and again.
    /// </summary>
    private float startFollowOffsetX;

    private void Start()
    {
        startFollowOffsetX = FollowOffset.x;
    }

    private void LateUpdate()
    {
        // A scale x of exactly 0 matches neither branch and keeps the previous offset.
        if (FollowTarget.localScale.x < 0)
        {
            FollowOffset = new Vector3(-startFollowOffsetX, FollowOffset.y, FollowOffset.z);
        }
        else if (FollowTarget.localScale.x > 0)
        {
            FollowOffset = new Vector3(startFollowOffsetX, FollowOffset.y, FollowOffset.z);
        }

        if (CanFollow == true)
        {
            // As with the camera, each frame closes FollowSpeed × deltaTime of the gap, about a
            // quarter at 15 and 60 fps.
            transform.position = Vector3.Lerp(transform.position, FollowTarget.position + FollowOffset, Time.deltaTime * FollowSpeed);

            if (LookTarget == null)
            {
                LookAtMouse2D();
            }
            else
            {
                LookAtTarget2D(LookTarget);
            }
        }
    }

    public override void ShootToDir(Vector3 direction, GravityState bulletType)
    {
        // Every prefab whose state matches spawns one bullet, so no match fires nothing and
        // several matches fire several bullets at once.
        for (int i = 0; i < Bullets.Length; i++)
        {
            GravityGunBullet bulletPrefabToLook = Bullets[i];

            if (bulletPrefabToLook.GetGravityState() == bulletType)
            {
                // Bullets start at the spawn point with no rotation; their movement comes from
                // MoveBulletToDir, not from the spawn orientation.
                GameObject spawnedBullet = Instantiate(bulletPrefabToLook.gameObject, BulletsSpawnPoint.position, Quaternion.identity) as GameObject;

                GravityGunBullet bullet = spawnedBullet.GetComponent<GravityGunBullet>();

                if (bullet != null)
                {
                    bullet.MoveBulletToDir(direction, BulletsSpeed);
                }
            }
        }
    }

    public override Transform GetBulletsSpawnPoint()
    {
        return BulletsSpawnPoint;
    }

    private void LookAtMouse2D()
    {
        Vector3 mouse = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y));
        // Atan2 gives the angle of the gun-to-point vector in radians; converted to degrees about
        // z, it points the local x axis at the point, e.g. a point straight above gives 90°.
        float angle = Mathf.Atan2(mouse.y - transform.position.y, mouse.x - transform.position.x);
        transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * angle);
    }

    public void LookAtTarget2D(Transform target)
    {
        // A null target leaves the rotation as it is.
        if (target != null)
        {
            float angle = Mathf.Atan2(target.position.y - transform.position.y, target.position.x - transform.position.x);
            transform.rotation = Quaternion.Euler(0, 0, Mathf.Rad2Deg * angle);
        }
    }

    public override void SetLookTarget(Transform target)
    {
        LookTarget = target;
    }
}
