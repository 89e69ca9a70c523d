/*
 * Adds no members; every call runs the inherited AdMobBase methods.
 */
using UnityEngine;

public class IosAdMob : AdMobBase{

}
