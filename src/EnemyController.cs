/*
 * Runs a frame-by-frame state machine for an enemy that walks between two patrol points made at
 * spawn, casts a short ray along its facing, and on seeing the player stops to fire an
 * upward-gravity bullet at it after a cooldown. Start builds the patrol points, mirrors the
 * sprite, and aims the current weapon at the player before the coroutine begins. Facing is carried
 * only by the sign of localScale.x, which Flip and the raycast both rely on. The cooldown keeps
 * its value between states and only runs down while shooting.
 */
using System.Collections;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public enum EnemyStates { Idle, Patrol, Shoot, Disable }

    [SerializeField] private Transform[] PatrolPoints = new Transform[2];
    [SerializeField] private float PatrolXMaxRandomValue = 2.0f;
    [SerializeField] private float PatrolXMinRandomValue = -2.0f;
    [SerializeField] private float PatrolSpeed = 5.0f;
    [SerializeField] private float ShootDelay = 5.0f;

    [SerializeField] private int patrolIndex;
    [SerializeField] private bool FlippedRight;
    [SerializeField] private EnemyStates EmemyState;
    private WeaponSystem _weaponSystem;
    private PlayerController _player;
    private float _shootCooldown;

    private void Start()
    {
        _weaponSystem = GetComponent<WeaponSystem>();
        _player = FindObjectOfType<PlayerController>();
        _shootCooldown = ShootDelay;

        CreatePatrolPoints();

        // At spawn the enemy sits on point 0, so its local x relative to point 1 equals the random
        // offset r; e.g. r = -1.5 puts point 1 1.5 units to the right, gives x = -1.5, and mirrors
        // an enemy marked FlippedRight.
        if(PatrolPoints[1].InverseTransformPoint(transform.position).x < 0 && FlippedRight == true)
        {
            transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        }

        // Weapons[0] is picked in WeaponSystem.Awake, which runs before this Start, so the current
        // weapon is already set here.
        if (_weaponSystem != null && _player != null)
        {
            _weaponSystem.GetCurrentWeapon().SetLookTarget(_player.transform);
        }
        StartCoroutine(EnemyStateMashine());
    }

    private void CreatePatrolPoints()
    {
        GameObject patrol1 = new GameObject(gameObject.name + " patrolPoint1");
        patrol1.transform.position = transform.position;
        PatrolPoints[0] = patrol1.transform;

        GameObject patrol2 = new GameObject(gameObject.name + " patrolPoint2");
        // Random.Range with floats includes both ends; e.g. a roll of 1.5 puts the second point
        // 1.5 units left of the spawn, and a negative roll puts it to the right.
        patrol2.transform.position = transform.position - new Vector3(Random.Range(PatrolXMinRandomValue, PatrolXMaxRandomValue), 0, 0);
        PatrolPoints[1] = patrol2.transform;
    }

    private IEnumerator EnemyStateMashine()
    {
        // One state handler runs per frame; the loop and the coroutine end once the state becomes
        // Disable.
        while (EmemyState != EnemyStates.Disable)
        {
            switch (EmemyState)
            {
                case EnemyStates.Idle:
                    IdleState();
                    break;
                case EnemyStates.Patrol:
                    PatrolState();
                    break;
                case EnemyStates.Shoot:
                    ShootState();
                    break;
            }

            yield return null;
        }
    }
    private void IdleState()
    {
        // Idle lasts a single frame and then hands over to patrolling.
        EmemyState = EnemyStates.Patrol;
    }

    private void PatrolState()
    {
        if (PatrolPoints.Length >= 2)
        {
            transform.position = Vector2.MoveTowards(transform.position, PatrolPoints[patrolIndex].position, PatrolSpeed * Time.deltaTime);
            // Within 0.05 units counts as arrival; the index then toggles between 0 and 1 and the
            // sprite is mirrored to face the other point.
            if (Vector3.Distance(transform.position, PatrolPoints[patrolIndex].position) < 0.05f)
            {
                patrolIndex++;

                if (patrolIndex > 1)
                {
                    patrolIndex = 0;
                }

                Flip();
            }
        }

        Vector3 direction = transform.TransformDirection(-transform.right);

        // The cast direction follows the sign of localScale.x, so after Flip the enemy looks the
        // other way.
        if (transform.localScale.x > 0)
        {
            direction = transform.TransformDirection(transform.right);
        }

        // Only the first collider within 3 units is tested; a PlayerController on it switches to
        // Shoot, and the enemy does not move while in that state.
        RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, 3.0f);

        // The drawn ray is lifted 0.5 units and is one unit long, so it shows the direction only,
        // not the 3-unit cast.
        Debug.DrawRay(transform.position + new Vector3(0, 0.5f, 0), direction, Color.red);

        if (hit.collider != null)
        {
            PlayerController player = hit.collider.GetComponent<PlayerController>();

            if (player != null)
            {
                _player = player;

                EmemyState = EnemyStates.Shoot;
            }
        }
    }

    private void Flip()
    {
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
    }

    private void ShootState()
    {
        // Without a weapon system the enemy drops to Idle, which returns it to Patrol on the next
        // frame.
        if (_weaponSystem == null)
        {
            EmemyState = EnemyStates.Idle;
            return;
        }

        _shootCooldown -= Time.deltaTime;

        // Clamping to exactly 0 lets the equality test below pass; e.g. a ShootDelay of 5 means
        // about 5 seconds spent in Shoot before the first shot.
        if(_shootCooldown <= 0)
        {
            _shootCooldown = 0;
        }

        WeaponEntity currentWeapon = _weaponSystem.GetCurrentWeapon();

        if (_player != null && _shootCooldown == 0)
        {
            Vector3 direction = _player.transform.position - _weaponSystem.GetCurrentWeapon().GetBulletsSpawnPoint().position;

            direction.Normalize();

            // Fires an Up-state bullet along the normalized line from the spawn point to the
            // player, then restarts the cooldown and resumes patrolling.
            currentWeapon.ShootToDir(direction, GravityState.Up);

            _shootCooldown = ShootDelay;

            EmemyState = EnemyStates.Patrol;
        }
    }
}
