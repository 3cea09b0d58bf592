/*
 * Shows a promotion by calling a static method on an Android Java helper class, then disposes the
 * class handle.
 */
using UnityEngine;

internal class KetchappPromotionAndroid {

    public static void Show()
    {
        using (AndroidJavaClass plugin = new AndroidJavaClass("com.ketchapp.promotion.Unity3d.Unity3dHelper"))
        {
            plugin.CallStatic("showPromotion");
        }
    }
}
