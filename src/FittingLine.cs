/*
 * Declares a type that adds no members to TransparentObject.
 */
using UnityEngine;

public class FittingLine : TransparentObject
{
}
