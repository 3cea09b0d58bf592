/*
 * An asset pairing an id and ratio label with low, medium and high resolutions. Each Resolution
 * defaults to 720 by 1280.
 */
using UnityEngine;

[System.Serializable]
public class ResolutionData : ScriptableObject
{
    public string id = string.Empty;
    public string ratio = string.Empty;
    public Resolution lowResolution = new Resolution();
    public Resolution mediumResolution = new Resolution();
    public Resolution highResolution = new Resolution();
}

[System.Serializable]
public class Resolution
{
    public int width = 720;
    public int height = 1280;
}
