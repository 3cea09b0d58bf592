/*
 * A serializable pair of height step values, both defaulting to one.
 */
using UnityEngine;

[System.Serializable]
public class StartBalance
{
    public float reduceHeightWhenFailed = 1f;
    public float addHeightWhenSucceed = 1f;
}
