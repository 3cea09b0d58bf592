/*
 * Shows one promotional strip at a time under the game, picked from nine UnderBannerButton
 * variants (social follow, share, like, review, no-ads purchase, rewarded ad), and wires what each
 * one does when tapped. Start sets up every click handler once. Later, a Show* method or
 * ShowRandom turns on a single variant, refreshes its text and fades it in. Each handler blocks
 * the global UI, runs its action after 0.2 and then releases the UI, grants coins or dispatches an
 * event after further delays. Most handlers also call this component's own Block, so the strip
 * stays non-interactable until the next Show* call re-enables it.
 */
using System;
using DG.Tweening;
using TMPro;
using UnityEngine;

public class UnderBannerUI : UIComponent
{
	/// <summary>
	/// Event names dispatched one second after the Facebook or Instagram action runs.
	/// </summary>
	public const string ON_UNDERBANNER_FACEBOOK_CLICKED = "OnUnderBannerFacebookClicked";

	public const string ON_UNDERBANNER_INSTAGRAM_CLICKED = "OnUnderBannerInstagramClicked";

	public ShareManager shareManager;

	public IAPManager iapManager;

	public ADSManager adsManager;

	public UnderBannerButton underBannerFacebook;

	public UnderBannerButton underBannerInstagram;

	public UnderBannerButton underBannerShare;

	public UnderBannerButton underBannerShareNoReward;

	public UnderBannerButton underBannerLike;

	public UnderBannerButton underBannerReview;

	public UnderBannerButton underBannerNoAds;

	public UnderBannerButton underBannerNoAdsSale;

	public UnderBannerButton underBannerRewardAds;

	/// <summary>
	/// Picks a variant with equal odds among three branches. Offline, the no-reward share strip is
	/// always shown. Choice 1 shows Review only if the review reward has not been paid, and choice
	/// 2 shows NoAds only if no-ads is not already owned. Otherwise it falls back to the no-reward
	/// share, so that strip also covers taken rewards. For example, choice 2 with noads already
	/// true shows the no-reward share.
	/// </summary>
	public void ShowRandom()
	{
		HideAll();
		if (!GameController.Instance.IsInternetAvailable)
		{
			ShowShareNoReward();
			return;
		}
		int choice = UnityEngine.Random.Range(0, 3);
		if (choice == 0)
		{
			ShowShareNoReward();
		}
		else if (choice == 1 && !dataManager.playerData.reviewRewarded)
		{
			ShowReview();
		}
		else if (choice == 2 && !dataManager.playerData.noads)
		{
			ShowNoAds();
		}
		else
		{
			ShowShareNoReward();
		}
	}

	/// <summary>
	/// Only toggles interactable on this component's canvasGroup; GameController.Instance.ui.Block
	/// is a separate, global lock.
	/// </summary>
	public void Block()
	{
		canvasGroup.interactable = false;
	}

	public void Disblock()
	{
		canvasGroup.interactable = true;
	}

	/// <summary>
	/// Fills each variant's label from gameTextData and swaps the "&lt;coin&gt;" placeholder for
	/// the configured reward. For example, "Get &lt;coin&gt; coins" with rewardShareCoin 50 becomes
	/// "Get 50 coins". Facebook and Instagram look up children named "FreeCharacterText" and
	/// "LikeText"; Transform.Find returns null when no child matches, and the GetComponent call
	/// then throws.
	/// </summary>
	public override void ResetText()
	{
		underBannerFacebook.transform.Find("FreeCharacterText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.FreeCharacter.Text;
		underBannerFacebook.transform.Find("LikeText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.FacebookLike.Text;
		underBannerInstagram.transform.Find("FreeCharacterText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.FreeCharacter.Text;
		underBannerInstagram.transform.Find("LikeText").GetComponent<TextMeshProUGUI>().text = dataManager.gameTextData.InstagramLike.Text;
		underBannerShare.Text.text = dataManager.gameTextData.UnderBannerShare.Text.Replace("<coin>", dataManager.configurationData.rewardShareCoin.ToString());
		underBannerShareNoReward.Text.text = dataManager.gameTextData.UnderBannerShareNoReward.Text;
		underBannerLike.Text.text = dataManager.gameTextData.UnderBannerLike.Text.Replace("<coin>", dataManager.configurationData.rewardLikeCoin.ToString());
		underBannerReview.Text.text = dataManager.gameTextData.UnderBannerReview.Text.Replace("<coin>", dataManager.configurationData.rewardReviewCoin.ToString());
		underBannerNoAds.Text.text = dataManager.gameTextData.UnderBannerNoAds.Text;
		underBannerNoAdsSale.Text.text = dataManager.gameTextData.UnderBannerNoAdsSale.Text;
		underBannerRewardAds.Text.text = dataManager.gameTextData.UnderBannerRewardAds.Text.Replace("<coin>", dataManager.configurationData.bannerRewardAdCoin.ToString());
	}

	public override void Start()
	{
		// HideAll right after setup keeps every variant off until a Show* method picks one.
		base.Start();
		HideAll();
		// Timeline from the tap: 0.2 logs analytics, opens Facebook and blocks this strip. 1
		// dispatches the clicked event. 1 + 0.5 releases the global UI.
		underBannerFacebook.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Facebook");
				GameController.Instance.socialManager.OpenFaceBook();
				Block();
			});
			DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
			{
				DispatchEvent(new GamePlayEvent(ON_UNDERBANNER_FACEBOOK_CLICKED));
				DraronexFramework.Utils.DelayedCaller.DelayedCall(0.5f, delegate
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		};
		underBannerInstagram.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Instagram");
				GameController.Instance.socialManager.OpenInstaGram();
				Block();
			});
			DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
			{
				DispatchEvent(new GamePlayEvent(ON_UNDERBANNER_INSTAGRAM_CLICKED));
				DraronexFramework.Utils.DelayedCaller.DelayedCall(0.5f, delegate
				{
					GameController.Instance.ui.DisBlock();
				});
			});
		};
		// Coins are dispatched on the one-second timer, whatever the outcome of the share sheet.
		underBannerShare.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Share");
				shareManager.Share("OMG! I scored " + GameController.Instance.CurrentScore + " points in #Fit ! Can you beat my score?" + GameController.Instance.dataManager.configurationData.storeLink);
				Block();
			});
			DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
			{
				GameController.Instance.ui.DisBlock();
				DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardShareCoin));
			});
		};
		// Unlike the other handlers, this one never calls the local Block, so the strip stays
		// tappable after sharing.
		underBannerShareNoReward.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Share");
				shareManager.SharePromotionShot("Fit shapes and collect characters. " + GameController.Instance.dataManager.configurationData.storeLink);
			});
			DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
			{
				GameController.Instance.ui.DisBlock();
			});
		};
		// At the one-second mark it pays rewardLikeCoin, sets likeRewarded and saves, so the flag
		// is stored along with the reward.
		underBannerLike.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Like");
				Application.OpenURL(dataManager.configurationData.facebookLink);
				Block();
			});
			DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
			{
				DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardLikeCoin));
				GameController.Instance.ui.DisBlock();
				dataManager.playerData.likeRewarded = true;
				dataManager.SaveData();
			});
		};
		// The reward timer is nested inside the 0.2 callback, so coins, the reviewRewarded flag
		// and the save land about 1.2 after the tap. Setting reviewRewarded is what makes
		// ShowRandom stop offering this variant.
		underBannerReview.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:Review");
				Application.OpenURL(dataManager.configurationData.reviewPlayStoreLink);
				DraronexFramework.Utils.DelayedCaller.DelayedCall(1f, delegate
				{
					DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.rewardReviewCoin));
					GameController.Instance.ui.DisBlock();
					dataManager.playerData.reviewRewarded = true;
					dataManager.SaveData();
				});
				Block();
			});
		};
		// When no-ads is already owned, the tap does nothing and the UI is never blocked. The
		// purchase callbacks are assigned again on every tap, so each purchase uses the latest
		// handlers. Success stores noads and saves. Failure only releases the global UI and leaves
		// the strip tappable for a retry.
		underBannerNoAds.OnUnderBannerClicked = delegate
		{
			if (!dataManager.playerData.noads)
			{
				GameController.Instance.ui.Block();
				DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
				{
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:NoAds");
					iapManager.OnPurchaseSucceed = delegate
					{
						GameController.Instance.ui.DisBlock();
						dataManager.playerData.noads = true;
						dataManager.SaveData();
						Block();
					};
					iapManager.OnPurchaseFail = delegate
					{
						GameController.Instance.ui.DisBlock();
					};
					iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
				});
			}
		};
		// Same flow as NoAds, but it buys the NO_ADS_SALE product; success sets the same noads
		// flag.
		underBannerNoAdsSale.OnUnderBannerClicked = delegate
		{
			if (!dataManager.playerData.noads)
			{
				GameController.Instance.ui.Block();
				DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
				{
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:NoAdsSale");
					iapManager.OnPurchaseSucceed = delegate
					{
						GameController.Instance.ui.DisBlock();
						dataManager.playerData.noads = true;
						dataManager.SaveData();
						Block();
					};
					iapManager.OnPurchaseFail = delegate
					{
						GameController.Instance.ui.DisBlock();
					};
					iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS_SALE));
				});
			}
		};
		// The game is paused before the rewarded video and resumed on both success and failure, so
		// a failed ad does not leave it paused. The coin amount dispatched is bannerRewardAdCoin,
		// the value shown in this strip's label. The analytics events record rewardAdCoin.
		underBannerRewardAds.OnUnderBannerClicked = delegate
		{
			GameController.Instance.ui.Block();
			DraronexFramework.Utils.DelayedCaller.DelayedCall(0.2f, delegate
			{
				GameController.Instance.Pause();
				adsManager.OnAdsSucceed = delegate
				{
					GameController.Instance.Resume();
					GameController.Instance.ui.DisBlock();
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Banner:RewardAds", dataManager.configurationData.rewardAdCoin);
					GameAnalyticsSDK.GameAnalytics.NewDesignEvent("Ads:UnderBannerRewardAds", dataManager.configurationData.rewardAdCoin);
					DispatchEvent(new GamePlayEvent("OnCoinReceived", dataManager.configurationData.bannerRewardAdCoin));
				};
				adsManager.OnAdsFailed = delegate
				{
					GameController.Instance.Resume();
					GameController.Instance.ui.DisBlock();
				};
				adsManager.ShowRewardedVideo();
			});
		};
	}

	/// <summary>
	/// ResetText runs on every show, so labels pick up the current text data and reward amounts.
	/// The fade-in is set to OutSine.
	/// </summary>
	public void Show()
	{
		ResetText();
		this.DoAlpha(1f, 0.3f).SetEase(Ease.OutSine);
	}

	public void Hide()
	{
		this.DoAlpha(0f, 0.5f).SetEase(Ease.OutSine);
	}

	/// <summary>
	/// Each Show* variant follows the same order: re-enable interaction cleared by an earlier
	/// Block, deactivate all variants, activate exactly one, then fade in.
	/// </summary>
	public void ShowFacebook()
	{
		Disblock();
		HideAll();
		underBannerFacebook.gameObject.SetActive(true);
		Show();
	}

	public void ShowInstagram()
	{
		Disblock();
		HideAll();
		underBannerInstagram.gameObject.SetActive(true);
		Show();
	}

	public void ShowShare()
	{
		Disblock();
		HideAll();
		underBannerShare.gameObject.SetActive(true);
		Show();
	}

	public void ShowShareNoReward()
	{
		Disblock();
		HideAll();
		underBannerShareNoReward.gameObject.SetActive(true);
		Show();
	}

	public void ShowLike()
	{
		Disblock();
		HideAll();
		underBannerLike.gameObject.SetActive(true);
		Show();
	}

	public void ShowReview()
	{
		Disblock();
		HideAll();
		underBannerReview.gameObject.SetActive(true);
		Show();
	}

	public void ShowNoAds()
	{
		Disblock();
		HideAll();
		underBannerNoAds.gameObject.SetActive(true);
		Show();
	}

	public void ShowNoAdsSale()
	{
		Disblock();
		HideAll();
		underBannerNoAdsSale.gameObject.SetActive(true);
		Show();
	}

	public void ShowRewardAds()
	{
		Disblock();
		HideAll();
		underBannerRewardAds.gameObject.SetActive(true);
		Show();
	}

	/// <summary>
	/// Turns off all nine variants; each Show* method relies on this to keep a single strip
	/// visible.
	/// </summary>
	public void HideAll()
	{
		underBannerFacebook.gameObject.SetActive(false);
		underBannerInstagram.gameObject.SetActive(false);
		underBannerShare.gameObject.SetActive(false);
		underBannerShareNoReward.gameObject.SetActive(false);
		underBannerReview.gameObject.SetActive(false);
		underBannerLike.gameObject.SetActive(false);
		underBannerNoAdsSale.gameObject.SetActive(false);
		underBannerNoAds.gameObject.SetActive(false);
		underBannerRewardAds.gameObject.SetActive(false);
	}
}
