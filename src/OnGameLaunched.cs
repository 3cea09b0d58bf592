/*
 * Handles game launch. It logs screen and language info, caps the frame rate at 60, selects the
 * first theme, loads saved data and starts the analytics, purchase, ads and social services with
 * the loaded configuration. It then records the first and last play dates using UnbiasedTime and
 * saves them. If a loader is present, its progress bar is filled and faded out. The command ends
 * by dispatching quality, theme and title events, in that order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using eDriven.Core.Events;
using Event = eDriven.Core.Events.Event;

public class OnGameLaunched : DraronexFramework.MVC.Command
{
    public GameController gameController;
    public DataManager dataManager;
    public IAPManager iapManager;
    public SocialManager socialManager;
    public ADSManager adsManager;

    public override void Execute(Event evt)
    {
        StartCoroutine(ExecuteCoroutine());
    }

    public IEnumerator ExecuteCoroutine()
    {
        LogSystemInfo();

        Application.targetFrameRate = 60;

        // The first theme is set before loading, and the saved theme index is applied only through
        // the event dispatched at the end.
        gameController.CurrentTheme = dataManager.themeDatas[0];

        // Data must be loaded before any line below reads configurationData or playerData.
        dataManager.LoadData();
        Tenjin.getInstance(dataManager.configurationData.tenjinApiKey).Connect();

        iapManager.Initialize(dataManager.productDatas);
        adsManager.Initialize(dataManager.configurationData);
        socialManager.Initialize(dataManager.configurationData);

        // This is null when no Loader is in the scene, and then the progress and fade waits are
        // skipped.
        Loader loader = FindObjectOfType<Loader>();

        if (dataManager.configurationData.validateCertificate)
        {
            gameController.dynamicScript.GetCertificateFingerprint();
        }

        // The first play date is written only when the stored value equals the empty string.
        if (dataManager.playerData.firstPlayDate == string.Empty)
        {
            dataManager.playerData.firstPlayDate = UnbiasedTime.Instance.Now().ToString();
        }

        // This measures the time since the previous session's saved date, for example 50 hours
        // gives day = floor(50 / 24) = 2. Both values are only logged.
        float hours = (float)(UnbiasedTime.Instance.Now() - dataManager.playerData.lastPlayDate.ToDateTime()).TotalHours;
        Debug.Log("[GameController] elapsed time since last session : " + hours);

        int day = Mathf.Floor(hours / 24f).ToInt();
        Debug.Log("[GameController] elasped day since last session : " + day);

        // The last play date is overwritten only after the elapsed time has been measured from the
        // old value.
        dataManager.playerData.lastPlayDate = UnbiasedTime.Instance.Now().ToString();

        dataManager.SaveData();

        if (loader != null)
        {
            DOTween.Kill(loader);
            // Progress jumps to 0.8 and then eases to 1 over 3 s, and the 3 s wait matches that
            // tween before the fade and its 1 s wait.
            loader.progress = 0.8f;
            DOTween.To(() => loader.progress, x => loader.progress = x, 1f, 3f).SetEase(Ease.InQuad);
            yield return new WaitForSeconds(3f);
            loader.FadeOut();

            yield return new WaitForSeconds(1f);
        }


        DraronexFramework.MVC.CommandManager.DispatchEvent(new Event("OnQualityChanged"));
        // The theme comes from the saved currentThemeIndex, which must be a valid index into
        // themeDatas.
        DraronexFramework.MVC.CommandManager.DispatchEvent(new GamePlayEvent("OnThemeChanged", dataManager.themeDatas[dataManager.playerData.currentThemeIndex]));
        DraronexFramework.MVC.CommandManager.DispatchEvent(new GamePlayEvent("DoStartTitle"));
    }

    public void LogSystemInfo()
    {
        Debug.Log("[SystemInfo] Language : " + Application.systemLanguage);
        Debug.Log("[SystemInfo] Screen Resolution : " + Screen.width + " x " + Screen.height);
    }
}
