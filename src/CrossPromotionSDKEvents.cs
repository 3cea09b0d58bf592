/*
 * Pauses the game when a cross-promotion opens and resumes it when it closes.
 */
using UnityEngine;

public class CrossPromotionSDKEvents : MonoBehaviour {

    public void onStartCrosspromotion()
    {
        GameController.Instance.Pause();
    }

    public void onCloseCrosspromotion()
    {
        GameController.Instance.Resume();
    }
}
