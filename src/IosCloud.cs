/*
 * Cloud backend type that adds nothing to CloudBase.
 */
using UnityEngine;

public class IosCloud : CloudBase
{
}
