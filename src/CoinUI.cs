/*
 * The coin counter display, whose on-screen labels hold the state. CurrentCoinInt and
 * ReceivedCoinInt parse their text and write back to it, so tweens and the counting coroutine
 * animate the numbers by assigning these properties. The Add methods show the received amount
 * beside the total, then count the total up and the received amount down before hiding it.
 * ConsumeCoin counts the total down, and Beep shakes it and flashes it red. Reset caches the
 * canvas groups that show or hide the extra labels and must run before those methods; Start runs
 * it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using DraronexFramework.Utils;

public class CoinUI : UIComponent {
    public TextMeshProUGUI currentCoin;
    public TextMeshProUGUI receivedCoin;
    public TextMeshProUGUI resultCoin;

    CanvasGroup receivedCoinCanvasGroup;
    CanvasGroup resultCoinCanvasGroup;
    
    public override void Start () {
        Reset();
    }

    public void Reset() {
        if (receivedCoinCanvasGroup == null)
            receivedCoinCanvasGroup = receivedCoin.GetComponent<CanvasGroup>();
        if (resultCoinCanvasGroup == null)
            resultCoinCanvasGroup = resultCoin.GetComponent<CanvasGroup>();

        receivedCoinCanvasGroup.alpha = 0;
        resultCoinCanvasGroup.alpha = 0;
    }

    public void SetCoin(int coin) {
        currentCoin.text = coin.ToString();
    }

    public void ShowResultCoin(int coin) {
        resultCoinCanvasGroup.alpha = 1;
        resultCoin.text = coin.ToString();
    }

    public void Beep() {
        soundEffector.PlaySound("Beep");
        // Completing any running tweens on the transform first stops repeated beeps from stacking
        // their offsets.
        DOTween.Kill(transform, true);
        transform.DOLocalMoveX(10, 0.5f).From().SetEase(Ease.OutElastic);
        // Ten yoyo loops of 0.04 s flash the total red for 0.4 s, and the completion handler sets
        // it back to white.
        DOTween.To(() => currentCoin.color, x => currentCoin.color = x, Color.red, 0.04f).SetEase(Ease.Linear).SetLoops(10, LoopType.Yoyo).OnComplete(() => { currentCoin.color = Color.white; });
    }

    public void AddCoinImmediately(int coinAmount) {
        receivedCoinCanvasGroup.alpha = 1;
        receivedCoin.text = coinAmount.ToString();
        soundEffector.PlaySound("Coins");
        // The target is fixed when this is called: with 5 shown and 3 added, the coroutine writes
        // 6, 7 and 8, one every 0.02 s.
        StartCoroutine(AnimateCurrentCoin(CurrentCoinInt + coinAmount));
    }

    IEnumerator AnimateCurrentCoin(int targetValue) {
        for(int i = CurrentCoinInt + 1; i <= targetValue; i++) {
            currentCoin.text = i.ToString();
            yield return new WaitForSeconds(0.02f);
        }

        receivedCoinCanvasGroup.alpha = 0;

        yield break;
    }
    
    public void AddResultCoin(int coinAmount)
    {
        resultCoin.GetComponent<CanvasGroup>().alpha = 0;
        receivedCoinCanvasGroup.alpha = 1;
        receivedCoin.text = coinAmount.ToString();

        DelayedCaller.DelayedCall(this, 2f, () => {
            soundEffector.PlaySound("Coins");
            DOTween.To(() => CurrentCoinInt, x => CurrentCoinInt = x, CurrentCoinInt + coinAmount, 1f);
            DOTween.To(() => ReceivedCoinInt, x => ReceivedCoinInt = x, 0, 1f);
        });
        DelayedCaller.DelayedCall(this, 2f, () => {
            receivedCoinCanvasGroup.alpha = 0;
        });
    }

    public void AddCoin(int coinAmount) {
        resultCoin.GetComponent<CanvasGroup>().alpha = 0;
        soundEffector.PlaySound("Coin");
        receivedCoinCanvasGroup.alpha = 1;
        receivedCoin.text = coinAmount.ToString();

        // After one second the total counts up and the received amount counts down over one
        // second, so hiding it at two seconds comes as both counts finish.
        DelayedCaller.DelayedCall(this, 1f, () => {
            soundEffector.PlaySound("Coins");
            DOTween.To(() => CurrentCoinInt, x => CurrentCoinInt = x, CurrentCoinInt + coinAmount, 1f);
            DOTween.To(() => ReceivedCoinInt, x => ReceivedCoinInt = x, 0, 1f);
        });
        DelayedCaller.DelayedCall(this, 2f, () => {
            receivedCoinCanvasGroup.alpha = 0;
        });
    }

    public void ConsumeCoin(int coinAmount) {
        soundEffector.PlaySound("Coins");
        receivedCoinCanvasGroup.alpha = 0;
        // The target is taken when this is called, so the total tweens down to the value shown at
        // that moment minus coinAmount.
        DOTween.To(() => CurrentCoinInt, x => CurrentCoinInt = x, CurrentCoinInt - coinAmount, 1f);
    }

    public int CurrentCoinInt {
        get { return currentCoin.text.ToInt(); }
        set { currentCoin.text = value.ToString(); }
    }

    public int ReceivedCoinInt {
        get { return receivedCoin.text.ToInt(); }
        set { receivedCoin.text = value.ToString(); }
    }

    public void Show() {
        DOTween.To(() => Alpha, x => Alpha = x, 1f, 0.5f);
    }

    public void ShowImmediately() {
        Alpha = 1f;
    }

    public void Hide() {
        DOTween.To(() => Alpha, x => Alpha = x, 0f, 0.5f);
    }
}
