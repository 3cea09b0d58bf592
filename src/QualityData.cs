/*
 * A ScriptableObject of quality caps on displayed blocks and creatures, a target render height,
 * and overlay and particle switches.
 */
using UnityEngine;

[System.Serializable]
public class QualityData : ScriptableObject
{
    public int maximumDisplayingBlockAmount = 5;
    public int maximumDynamicCreatureAmount = 15;
    public int maximumDisplayingCreatureAmount = 30;
    public int targetHeightResolution = 1280;
    public bool showOverlayImage = true;
    public bool emitFittingParticle = true;
    public bool emitBlowerParticle = true;
}
