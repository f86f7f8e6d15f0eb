/*
 * Declares the gravity states shared by bullets, weapons and reactive objects, plus a weapon base
 * class whose members do nothing until a subclass such as GravityGun overrides them.
 */
using UnityEngine;

public enum GravityState { Normal, Up, Down }

public class WeaponEntity : MonoBehaviour
{
    public virtual void ShootToDir(Vector3 direction, GravityState bulletType)
    {

    }

    public virtual Transform GetBulletsSpawnPoint()
    {
        return null;
    }

    public virtual void SetLookTarget(Transform target)
    {

    }
}
