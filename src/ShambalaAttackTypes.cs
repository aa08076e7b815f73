/*
 * Lists attack kinds, with None first so it is the default zero value.
 */
using UnityEngine;

public enum ShambalaAttackTypes
{
    None,
    SmallRed,
    LargeRed,
    Green
}
