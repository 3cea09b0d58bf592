/*
 * Lets code attach three callbacks for alert buttons and fires the one matching a button name. The
 * lazy instance getter reuses a component found in the scene or creates one on a new GameObject.
 */
using MobileBridge;
using System;
using UnityEngine;

public class MobileNativeBehaviour : MonoBehaviour
{
    public Action onClickButton1;
    public Action onClickButton2;
    public Action onClickButton3;

    static MobileNativeBehaviour mobileNativeBehaviour;
    public static MobileNativeBehaviour instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a destroyed instance
            // is looked up again or recreated.
            if (mobileNativeBehaviour == null)
            {
                mobileNativeBehaviour = FindObjectOfType<MobileNativeBehaviour>();
                // object is not yet instantiated
                if (mobileNativeBehaviour == null)
                {
                    // The new object is named after the MobileNative type, not this class.
                    var mobileNativeGO = new GameObject(typeof(MobileNative).Name);
                    mobileNativeBehaviour = mobileNativeGO.AddComponent<MobileNativeBehaviour>();
                }
            }

            return mobileNativeBehaviour;
        }
    }

    void OnClickAlert(string buttonName)
    {
        // Only "1", "2" and "3" map to a callback; other names and unset callbacks do nothing.
        switch (buttonName)
        {
            case "1":
                if (onClickButton1 != null) onClickButton1.Invoke();
                break;
            case "2":
                if (onClickButton2 != null) onClickButton2.Invoke();
                break;
            case "3":
                if (onClickButton3 != null) onClickButton3.Invoke();
                break;
            default:
                break;
        }
    }
}
