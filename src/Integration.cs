/*
 * Connects a test screen's buttons and input fields to the data, purchase, ad, social, share and
 * native-alert managers. Awake subscribes to OnPlayerDataLoaded before Start runs. Start first
 * loads saved data, then passes its product and configuration data to each manager's Initialize
 * call, and then attaches the click and edit listeners. When player data loads, the coin field is
 * refreshed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DraronexFramework.MVC;
using eDriven.Core.Events;

public class Integration : MonoBehaviour {
	public DataManager dataManager;
	public IAPManager iapManager;
	public ADSManager adsManager;
	public SocialManager socialManager;
	public ShareManager shareManager;
	public NotificationManager notificationManager;

	public Button FBLoginButton;
    public Button FBLogoutButton;
    public Button FBShareButton;

    public Button interstitialsButton;
    public Button rewardButton;

    public Button showAchieveButton;
    public Button unlockAchieveButton;
    public Button showLeaderButton;
    public Button reportHiscoreButton;

    public Button loadButton;
    public Button saveButton;

    public Button shareButton;
    public Button alertButton;

    public Button buyDiamondsButton;
    public Button buyNoADSButton;

    public InputField coinInputField;
    public InputField diamondInputField;

	void Awake() {
		// Subscribing in Awake puts the handler in place before any Start method runs, including
		// this one's LoadData call.
		CommandManager.AddEventListener("OnPlayerDataLoaded", OnPlayerDataLoaded);
	}

    void Start() {
        Debug.Log("[SnapFit] App Started.");
		Application.targetFrameRate=60;
        // LoadData must run before the Initialize calls because they read productDatas and
        // configurationData from the data manager.
        dataManager.LoadData();
        iapManager.Initialize(dataManager.productDatas);
        adsManager.Initialize(dataManager.configurationData);
        socialManager.Initialize(dataManager.configurationData);

        loadButton.onClick.AddListener(() => {
			// The empty delegate is the completion callback, so nothing follows a finished load or
			// save.
			socialManager.LoadGame(dataManager.playerData, delegate() { });
        });
       	saveButton.onClick.AddListener(() => {
			socialManager.SaveGame(dataManager.playerData, delegate() { });
        });
        interstitialsButton.onClick.AddListener(() => {
			adsManager.ShowInterstitial();
        });
        rewardButton.onClick.AddListener(() => {
			adsManager.ShowRewardedVideo();
        });
       	showAchieveButton.onClick.AddListener(() => {
			socialManager.ShowAchievements();
        });
        unlockAchieveButton.onClick.AddListener(() => {
			socialManager.UnlockAchievements();
        });
		showLeaderButton.onClick.AddListener(() => {
			socialManager.ShowLeaderBoard();
        });
		reportHiscoreButton.onClick.AddListener(() => {
			socialManager.ReportBestscore(0);
        });
		shareButton.onClick.AddListener(() => {
			shareManager.Share("Integration share test " + dataManager.configurationData.storeLink);
        });
		alertButton.onClick.AddListener(() => {
			// The three callbacks replace any handlers already set on the shared
			// MobileNativeBehaviour instance, and must be set before showAlert runs.
			MobileNativeBehaviour.instance.onClickButton1 = () => Debug.Log("[Integration] Alert button 1 clicked.");
			MobileNativeBehaviour.instance.onClickButton2 = () => Debug.Log("[Integration] Alert button 2 clicked.");
			MobileNativeBehaviour.instance.onClickButton3 = () => Debug.Log("[Integration] Alert button 3 clicked.");
			MobileBridge.MobileNative.showAlert("Integration", "Alert test", "1", "2", "3");
        });
		buyDiamondsButton.onClick.AddListener(() => {
        });
        buyNoADSButton.onClick.AddListener(() => {
			iapManager.PurchaseProduct(dataManager.GetProductDataByType(ProductDataType.NO_ADS));
        });
        coinInputField.onEndEdit.AddListener((result) => {
			// Convert.ToInt32 throws on non-numeric or empty text. For example, "150" sets coin to
			// 150 before SaveData runs.
			dataManager.playerData.coin = Convert.ToInt32(result);
			dataManager.SaveData();
        });
        diamondInputField.onEndEdit.AddListener((result) => {
			dataManager.SaveData();
        });

    }

	void OnPlayerDataLoaded(eDriven.Core.Events.Event evt) {
		// Shows the loaded coin count in the input field.
		coinInputField.text = dataManager.playerData.coin.ToString();
	}
}
