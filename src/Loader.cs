/*
 * Shows a splash screen drawn with immediate-mode GUI while the Fit scene loads in the background,
 * and stays alive across the scene switch until FadeOut is called. The Start coroutine waits,
 * fades the black cover away, loads with activation held back, and fills the progress bar before
 * letting the scene activate. OnGUI redraws every frame from the progress and logoOpacity fields
 * that the coroutine and tweens update.
 */
using DG.Tweening;
using DraronexFramework.Utils;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    [SerializeField]
    public Camera loaderCamera;
    [SerializeField]
    public Texture2D splashTexture;
    [SerializeField]
    public Texture2D splashBG;
    [SerializeField]
    public Texture2D whiteTexture;
    [SerializeField]
    public Texture2D blackTexture;
    [System.NonSerialized]
    public float progress = 0.0f;
    [System.NonSerialized]
    public float logoOpacity = 0.0f;



    private void Awake()
    {
        // The WaitForSeconds calls and default DOTween tweens below run on scaled time, so a
        // paused time scale would stall the loader.
        Time.timeScale = 1.0f;

        this.progress = 0.0f;
        this.logoOpacity = 0.0f;
        DontDestroyOnLoad(this);
    }

    private IEnumerator Start()
    {
        yield return new WaitForSeconds(1.0f);

        DOTween.To(()=> logoOpacity, x=> logoOpacity = x, 1.0f, 0.5f);
        yield return new WaitForSeconds(1.0f);
        /********* 로딩 코드 **********/
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync("Fit");
        // While activation is held, Unity stops progress at 0.9, which is what ends the loop
        // below.
        asyncOperation.allowSceneActivation = false;
        /********* 로딩 코드 **********/

        while (!asyncOperation.isDone && asyncOperation.progress != 0.9f)
        {
            // Halved, so the bar reaches at most 0.45 of the screen width while loading. For
            // example, progress 0.6 draws a bar 0.3 screens wide.
            progress = asyncOperation.progress / 2.0f;
            yield return new WaitForEndOfFrame();
        }
        
        Debug.Log("[Loader] Loading complete");
        // After loading, the bar creeps linearly towards 0.8 over five seconds while the new scene
        // activates.
        DOTween.To(()=> progress, (x)=> progress = x, 0.8f, 5.0f).SetEase(Ease.Linear).SetTarget(this);
        asyncOperation.allowSceneActivation = true;
    }

    private void OnGUI()
    {
        GUI.color = new Color(1, 1, 1, 1);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashBG);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), splashTexture, ScaleMode.ScaleToFit);
        GUI.color = Color.white;
        GUI.DrawTexture(new Rect(0, Screen.height - 2, NumberExtension.ToInt(Screen.width * progress), 2), whiteTexture);
        // A logoOpacity of 0 makes the black cover fully opaque and 1 hides it, so raising
        // logoOpacity reveals the splash.
        GUI.color = new Color(1, 1, 1, 1.0f - this.logoOpacity);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackTexture);
    }

    public void FadeOut()
    {
        DOTween.To(()=> logoOpacity, x=> logoOpacity = x, 0, 0.5f);
        // The destroy lands just after the 0.5 second fade ends, so the screen is fully black when
        // the loader disappears.
        DelayedCaller.DelayedCall(0.51f, ()=> {
            Destroy(gameObject);});
    }
}
