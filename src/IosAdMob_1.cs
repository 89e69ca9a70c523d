/*
 * Adds no members, so AdMobBase's methods handle every call.
 */
using UnityEngine;

public class IosAdMob_1 : AdMobBase{
}
