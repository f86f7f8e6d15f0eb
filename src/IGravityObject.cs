/*
 * Contract for objects that react to a GravityState being applied; GravityReactiveObject
 * implements it.
 */
using UnityEngine;

public interface IGravityObject
{
    void ChangeGravityState(GravityState gState);
}
