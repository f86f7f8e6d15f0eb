/*
 * Requires implementers to expose an integer HP that callers can both read and set.
 */
using UnityEngine;

public interface IDamageble
{
    int HP { get; set; }
}
