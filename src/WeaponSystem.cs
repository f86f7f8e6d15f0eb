/*
 * Holds a weapon list and makes its first entry current. When KeyDownShoot is set, it turns the
 * three configured keys into shots toward the mouse with Up, Down or Normal gravity.
 * EnemyController instead fires through GetCurrentWeapon directly.
 */
using UnityEngine;

public class WeaponSystem : MonoBehaviour
{
    [SerializeField] private WeaponEntity[] Weapons;
    [SerializeField] private KeyCode ShootGravityUpKey = KeyCode.Mouse0;
    [SerializeField] private KeyCode ShootGravityDownKey = KeyCode.Mouse1;
    [SerializeField] private KeyCode ShootGravityResetKey = KeyCode.Mouse2;
    [SerializeField] private bool KeyDownShoot = false;

    private WeaponEntity CurrentWeapon;

    private void Awake()
    {
        // Chosen in Awake, so scripts that read GetCurrentWeapon in their Start already get a
        // weapon; the array must have at least one entry.
        CurrentWeapon = Weapons[0];
    }

    private void Update()
    {
        if (KeyDownShoot)
        {
            CheckShootInput();
        }
    }

    private void CheckShootInput()
    {
        // At most one shot per frame, with keys checked in the order Up, Down, Reset.
        if (Input.GetKeyDown(ShootGravityUpKey))
        {
            // A depth of 10 in front of the camera maps the mouse onto z = 0 when the camera sits
            // 10 units back, which is where CameraFollow's default offset places it for a target
            // at z = 0.
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            Vector3 direction = mousePosition - CurrentWeapon.GetBulletsSpawnPoint().position;
            // Normalized so the bullet's speed comes only from the weapon's BulletsSpeed.
            direction.Normalize();

            CurrentWeapon.ShootToDir(direction, GravityState.Up);
        }
        else if (Input.GetKeyDown(ShootGravityDownKey))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            Vector3 direction = mousePosition - CurrentWeapon.GetBulletsSpawnPoint().position;
            direction.Normalize();

            CurrentWeapon.ShootToDir(direction, GravityState.Down);
        }
        else if (Input.GetKeyDown(ShootGravityResetKey))
        {
            Vector3 mousePosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
            Vector3 direction = mousePosition - CurrentWeapon.GetBulletsSpawnPoint().position;
            direction.Normalize();

            CurrentWeapon.ShootToDir(direction, GravityState.Normal);
        }
    }

    public WeaponEntity GetCurrentWeapon()
    {
        return CurrentWeapon;
    }
}
