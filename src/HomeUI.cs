/*
 * Drives the theme-selection home screen. It keeps a cursor on the current theme index and shows
 * either the play and challenge controls or the single unlock button for that theme's purchase
 * type. Swipes and arrow clicks move the swipe controller, and Update polls the block holder's
 * index to follow the change. Button clicks are reported to other code by dispatching
 * GamePlayEvents. Start must run before Show, HideAll or ResetUI, since those use the
 * RectTransforms that Start caches.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Purchasing;
using DraronexFramework.Utils;

public class HomeUI : UIComponent
{
    public const string ON_HOME_CHALLENGE_CLICKED = "OnHomeChallengeClicked";
    public const string ON_HOME_WATCHAD_CLICKED= "OnHomeWatchadClicked";
    public const string ON_HOME_UNLOCK_CLICKED= "OnHomeUnlockClicked";
    public const string ON_HOME_SETTING_CLICKED = "OnHomeSettingClicked";

    /// <summary>
    /// Read for the current theme's price and for internet availability when picking the
    /// under-banner content.
    /// </summary>
    public GameController gameController;

    public SceneParticleGenerator sceneParticleGenerator;
    public UnderBannerUI underBannerUI;

    public UIButton settingButton;
    public UITextButton challengeIcon;
    public UIButton playButton;

    public UIButton leftArrow;
    public UIButton rightArrow;

    public UITextButton unlockButton;
    public UITextButton facebookButton;
    public UITextButton instagramButton;
    public UITextButton challengeButton;
    
    public IndicatorHolder indicatorHolder;
    

    public SwipeController swipeController;
    public BlockHolder blockHolder;

    public BackGround backGround;

    /// <summary>
    /// Kept out of Unity serialization. Show sets it, and Hide or pressing play or challenge clears
    /// it, so Update stops reacting to index changes while the game is starting.
    /// </summary>
    [System.NonSerialized]
    public bool updateEnabled;

    /// <summary>
    /// Index of the theme on display; Update keeps it in line with
    /// blockHolder.defaultBlockHolder.CurrentIndex.
    /// </summary>
    int cursor;
    /// <summary>
    /// Number of themes passed to Show; ResetUI uses it to hide the right arrow at the last theme.
    /// </summary>
    int themeCount;

    public int Index
    {
        get { return cursor; }
    }

    RectTransform playButtonTransform;
    RectTransform unlockTransform;
    RectTransform facebookTransform;
    RectTransform instagramTransform;
    RectTransform challengeTransform;
    RectTransform challengeIconTransform;

    public override void Start()
    {
        base.Start();

        playButtonTransform = playButton.GetComponent<RectTransform>();
        unlockTransform = unlockButton.GetComponent<RectTransform>();
        facebookTransform = facebookButton.GetComponent<RectTransform>();
        instagramTransform = instagramButton.GetComponent<RectTransform>();
        challengeTransform = challengeButton.GetComponent<RectTransform>();
        challengeIconTransform = challengeIcon.GetComponent<RectTransform>();

        playButton.button.onClick.AddListener(() =>
        {
            // Snaps the default block holder onto the shown theme with no animation, so the game
            // starts on the theme the player sees even if a swipe is still settling.
            swipeController.defaultBlockHolder.MoveToImmediately(cursor);
            updateEnabled = false;
            DispatchEvent(new GamePlayEvent("DoStartGame"));
        });

        challengeIcon.button.onClick.AddListener(() =>
        {
            swipeController.defaultBlockHolder.MoveToImmediately(cursor);
            updateEnabled = false;
            DispatchEvent(new GamePlayEvent(ON_HOME_CHALLENGE_CLICKED));
        });

        settingButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_SETTING_CLICKED));
        });

        unlockButton.button.onClick.AddListener(() =>
        {
            DispatchEvent(new GamePlayEvent(ON_HOME_UNLOCK_CLICKED));
        });

        facebookButton.button.onClick.AddListener(() =>
        {
            // Input stays blocked through a fixed timeline: at 0.2 s the analytics event is logged
            // and Facebook is opened, at 1 s the banner event is dispatched, and at 1.5 s input is
            // unblocked.
            GameController.Instance.ui.Block();
            float delayTime = 0.2f;
            DraronexFramework.Utils.DelayedCaller.DelayedCall(delayTime, () =>
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Facebook");
                GameController.Instance.socialManager.OpenFaceBook();
            });

            DraronexFramework.Utils.DelayedCaller.DelayedCall(1, () =>
            {
                DispatchEvent(new GamePlayEvent("OnUnderBannerFacebookClicked"));

                float delayTime2 = 0.5f;
                DraronexFramework.Utils.DelayedCaller.DelayedCall(delayTime2, () =>
                {
                    GameController.Instance.ui.DisBlock();
                });
            });
        });

        instagramButton.button.onClick.AddListener(() =>
        {
            // Same timeline as the Facebook button: open Instagram at 0.2 s, dispatch at 1 s,
            // unblock at 1.5 s.
            GameController.Instance.ui.Block();
            float delayTime = 0.2f;
            DraronexFramework.Utils.DelayedCaller.DelayedCall(delayTime, () =>
            {
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Instagram");
                GameController.Instance.socialManager.OpenInstaGram();
            });

            DraronexFramework.Utils.DelayedCaller.DelayedCall(1, () =>
            {
                DispatchEvent(new GamePlayEvent("OnUnderBannerInstagramClicked"));

                float delayTime2 = 0.5f;
                DraronexFramework.Utils.DelayedCaller.DelayedCall(delayTime2, () =>
                {
                    GameController.Instance.ui.DisBlock();
                });
            });
        });

        leftArrow.button.onClick.AddListener(() =>
        {
            // The flag lets the "Home:Button" design event be sent only while it is still false,
            // which is the first arrow press either way.
            if(!dataManager.playerData.everButtonClickAtHome)
            {
                dataManager.playerData.everButtonClickAtHome = true;
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Home:Button");
            }

            OnLeftButtonClicked();
        });
        rightArrow.button.onClick.AddListener(() =>
        {
            if (!dataManager.playerData.everButtonClickAtHome)
            {
                dataManager.playerData.everButtonClickAtHome = true;
                GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Home:Button");
            }

            OnRightButtonClicked();
        });

        // Pointer down and up on either arrow are also passed to the swipe controller. This needs
        // an EventTrigger component on both arrows, and the same two entries are shared by both
        // triggers.
        EventTrigger.Entry pointerDownEntry = new EventTrigger.Entry();
        pointerDownEntry.eventID = EventTriggerType.PointerDown;
        pointerDownEntry.callback.AddListener(swipeController.OnMouseDowned);

        EventTrigger.Entry pointerUpEntry = new EventTrigger.Entry();
        pointerUpEntry.eventID = EventTriggerType.PointerUp;
        pointerUpEntry.callback.AddListener(swipeController.OnMouseUped);

        leftArrow.GetComponent<EventTrigger>().triggers.Add(pointerDownEntry);
        rightArrow.GetComponent<EventTrigger>().triggers.Add(pointerDownEntry);

        leftArrow.GetComponent<EventTrigger>().triggers.Add(pointerUpEntry);
        rightArrow.GetComponent<EventTrigger>().triggers.Add(pointerUpEntry);

        // Starts with every action button at zero scale until Show or ResetUI picks which ones to
        // reveal.
        HideAll();
    }

    /// <summary>
    /// Moves the swipe controller to themeIndex and hides all buttons. It then rebuilds the page
    /// indicators for themeCount pages and reveals the controls for the current theme while fading
    /// the screen in.
    /// </summary>
    public void Show(int themeIndex, int themeCount)
    {
        updateEnabled = true;
        cursor = themeIndex;
        swipeController.MoveTo(cursor);
        this.themeCount = themeCount;

        HideAll();
        ResetText();
        indicatorHolder.Reset(themeCount);
        // Uses the block holder's index rather than themeIndex, so the indicator matches wherever
        // the holder actually sits.
        indicatorHolder.SetCursor(blockHolder.defaultBlockHolder.CurrentIndex);
        ResetUI(0);

        this.DoAlpha(1, 0.5f);
    }

    public void Hide()
    {
        updateEnabled = false;
        this.DoAlpha(0, 0.5f);
    }
    public override void ResetText()
    {
        // The <sprite=N> parts are TextMeshPro inline sprite tags placed next to the label, such
        // as the coin icon before the price.
        unlockButton.text.text = dataManager.gameTextData.Unlock.Text + " <sprite=2> " + gameController.CurrentTheme.price;
        facebookButton.text.text = dataManager.gameTextData.Unlock.Text + "    <sprite=0>";
        instagramButton.text.text = dataManager.gameTextData.Unlock.Text + "    <sprite=8>";
        challengeIcon.text.text = dataManager.gameTextData.Challenge.Text;
        // Produces text like "Challenge 3/10", where 10 is the length of the challengeCompleted
        // array.
        challengeButton.text.text = "<sprite=10>" + dataManager.gameTextData.Challenge.Text + " " 
            + dataManager.playerData.ChallengeScore + "/" + dataManager.playerData.challengeCompleted.Length;
    }

    /// <summary>
    /// Follows swipe-driven theme changes by polling. It does nothing while disabled, fully
    /// transparent, or when the swipe controller is empty.
    /// </summary>
    void Update()
    {
        if (!updateEnabled)
            return;

        if (Alpha == 0)
            return;

        if (swipeController.Length == 0)
            return;

        // When the holder has settled on a different theme, it plays the swipe sound, moves the
        // indicator, adopts the new index and rebuilds the controls.
        if (cursor != blockHolder.defaultBlockHolder.CurrentIndex)
        {
            soundEffector.PlaySound("Swipe", 1, 1);
            indicatorHolder.SetCursor(blockHolder.defaultBlockHolder.CurrentIndex);
            cursor = blockHolder.defaultBlockHolder.CurrentIndex;
            ResetUI(0.2f);
        }
    }

    /// <summary>
    /// Jumps to a given theme using the same sequence as the arrow buttons. It hides the controls
    /// and blocks the UI, then keeps the sound effector muted from 0.01 s to 0.1 s, and unblocks
    /// the UI at 0.1 s.
    /// </summary>
    public void MoveTo(int index)
    {
        swipeController.MoveTo(index);
        HideUI();

        DispatchEvent(new GamePlayEvent("DoBlockUI"));
        // The controls reappear only when Update sees the block holder's index change and calls
        // ResetUI.
        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.01f, () =>
        {
            soundEffector.Mute = true;
        }, false);

        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.1f, () =>
        {
            DispatchEvent(new GamePlayEvent("DoDisblockUI"));
            soundEffector.Mute = false;
        }, false);
    }

    public void OnLeftButtonClicked()
    {
        // At the first theme there is nothing to the left, so the click is ignored.
        if (cursor == 0)
            return;

        swipeController.MoveTo(cursor - 1);
        HideUI();

        DispatchEvent(new GamePlayEvent("DoBlockUI"));
        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.01f, () =>
        {
            soundEffector.Mute = true;
        }, false);

        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.1f, () =>
        {
            DispatchEvent(new GamePlayEvent("DoDisblockUI"));
            soundEffector.Mute = false;
        }, false);
    }

    public void OnRightButtonClicked()
    {
        if (cursor == themeCount)
            return;

        swipeController.MoveTo(cursor + 1);
        HideUI();

        DispatchEvent(new GamePlayEvent("DoBlockUI"));
        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.01f, () =>
        {
            soundEffector.Mute = true;
        }, false);

        DraronexFramework.Utils.DelayedCaller.DelayedCall(0.1f, () =>
        {
            DispatchEvent(new GamePlayEvent("DoDisblockUI"));
            soundEffector.Mute = false;
        }, false);
    }
    public void HideAll()
    {
        playButtonTransform.localScale = Vector3.zero;
        unlockTransform.localScale = Vector3.zero;
        facebookTransform.localScale = Vector3.zero;
        instagramTransform.localScale = Vector3.zero;
        challengeTransform.localScale = Vector3.zero;
        challengeIconTransform.localScale = Vector3.zero;
    }
    /// <summary>
    /// Stops any running scale tweens on the six controls so a pending hide from HideUI cannot
    /// shrink buttons this call reveals. It then shows the unlocked or locked layout and toggles
    /// the arrows at either end.
    /// </summary>
    public void ResetUI(float duration)
    {
        DOTween.Kill(unlockTransform);
        DOTween.Kill(facebookTransform);
        DOTween.Kill(instagramTransform);
        DOTween.Kill(playButtonTransform);
        DOTween.Kill(challengeTransform);
        DOTween.Kill(challengeIconTransform);


        // A theme counts as unlocked when its ID is in the player's availableThemes list.
        if (dataManager.playerData.availableThemes.Contains(dataManager.themeDatas[cursor].ID))
        {
            ShowUnlockedUI();
        }
        else
        {
            ShowLockedUI();
        }


        if (cursor == 0)
        {
            leftArrow.gameObject.SetActive(false);
        }
        else
        {
            leftArrow.gameObject.SetActive(true);
        }

        // The right arrow hides at the last index; for example, with 5 themes it hides when the
        // cursor is 4.
        if (cursor == themeCount - 1)
        {
            rightArrow.gameObject.SetActive(false);
        }
        else
        {
            rightArrow.gameObject.SetActive(true);
        }

        // Dispatched with the theme's data so other components can react to the newly shown theme.
        DispatchEvent(new GamePlayEvent("OnThemeChanged", dataManager.themeDatas[cursor]));
        ResetText();
    }

    void HideUI()
    {
        playButtonTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        unlockTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        facebookTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        instagramTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        challengeTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        challengeIconTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
    }

    /// <summary>
    /// Hides play and the challenge icon at once and grows only the unlock button that matches the
    /// theme's purchase type. The under banner shows the matching offer when online, or the
    /// no-reward share content when offline.
    /// </summary>
    void ShowLockedUI()
    {
        playButtonTransform.DOScale(0, 0f).SetEase(Ease.InSine);
        challengeIconTransform.DOScale(0, 0f).SetEase(Ease.InSine);

        switch (dataManager.themeDatas[cursor].purchaseType)
        {
            case PurchaseType.Coin:
                unlockTransform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
                facebookTransform.localScale = Vector3.zero;
                instagramTransform.localScale = Vector3.zero;
                challengeTransform.localScale = Vector3.zero;

                if (gameController.IsInternetAvailable)
                {
                    underBannerUI.ShowRewardAds();
                }
                else
                {
                    underBannerUI.ShowShareNoReward();
                }
                break;
            case PurchaseType.Facebook:
                unlockTransform.localScale = Vector3.zero;
                facebookTransform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
                instagramTransform.localScale = Vector3.zero;
                challengeTransform.localScale = Vector3.zero;

                if (gameController.IsInternetAvailable)
                {
                    underBannerUI.ShowFacebook();
                }
                else
                {
                    underBannerUI.ShowShareNoReward();
                }
                break;
            case PurchaseType.Instagram:
                unlockTransform.localScale = Vector3.zero;
                facebookTransform.localScale = Vector3.zero;
                instagramTransform.DOScale(1, 0.1f).SetEase(Ease.OutSine);
                challengeTransform.localScale = Vector3.zero;
                if (gameController.IsInternetAvailable)
                {
                    underBannerUI.ShowInstagram();
                }
                else
                {
                    underBannerUI.ShowShareNoReward();
                }
                break;
            // Challenge themes show the no-reward share banner whether or not the internet is
            // available.
            case PurchaseType.Challenge:
                unlockTransform.localScale = Vector3.zero;
                facebookTransform.localScale = Vector3.zero;
                instagramTransform.localScale = Vector3.zero;
                challengeTransform.DOScale(1, 0.1f).SetEase(Ease.OutSine);

                underBannerUI.ShowShareNoReward();
                break;
        }
    }

    /// <summary>
    /// Play grows to 1.1 rather than 1, and the under banner picks random content.
    /// </summary>
    void ShowUnlockedUI()
    {
        playButtonTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.1f).SetEase(Ease.OutSine);
        challengeIconTransform.DOScale(1f, 0.05f).SetEase(Ease.InSine);

        unlockTransform.localScale = Vector3.zero;
        facebookTransform.localScale = Vector3.zero;
        instagramTransform.localScale = Vector3.zero;
        challengeTransform.localScale = Vector3.zero;

        underBannerUI.ShowRandom();
    }


    /// <summary>
    /// Shrinks all unlock buttons over 0.15 s. Play starts growing only after a 0.2 s delay, so it
    /// appears once the unlock buttons are gone.
    /// </summary>
    public void UnLock()
    {
        unlockTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        facebookTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        instagramTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);
        challengeTransform.DOScale(0, 0.15f).SetEase(Ease.InSine);

        playButtonTransform.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.15f).SetDelay(0.2f).SetEase(Ease.OutSine);
        challengeIconTransform.DOScale(1, 0.1f).SetEase(Ease.InSine);

        GameController.Instance.ui.underBannerUI.ShowShareNoReward();
    }
}
