/*
 * Runs the per-frame game loop as a lazily found singleton: it reads input, sends gameplay events
 * through CommandManager and, once a current and a next block both exist, runs the steps for the
 * current phase that drop, rotate and check the fit of blocks. Speeds are capped by limits in
 * gamePlayData. The combo counter raises falling and rotation speed through FitLevel, and its
 * setter also drives the background scroll, particle blowers and choir volume. Pause and Resume
 * share the isPaused flag with Update, which otherwise writes gameSpeed into Time.timeScale on
 * every frame.
 */
using System;
using UnityEngine;
using DG.Tweening;
using DraronexFramework.MVC;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    /// <summary>
    /// Filled on the first access to Instance.
    /// </summary>
    private static GameController instance;
    public DataManager dataManager;
    public SocialManager socialManager;
    public BlockHolder blockHolder;
    public SoundEffector soundEffector;
    public BGMPlayer bgmPlayer;
    public SceneParticleGenerator sceneParticleGenerator;
    public BackGround backGround;
    public FPSCalculator fpsCalculator;
    public SnapFitCamera snapFitCamera;
    public DynamicScript dynamicScript;
    public UI ui;
    [Range(0.0f, 1.0f)]
    public float gameSpeed = 1.0f;

    public GamePhase CurrentPhase { get; set; }
    public ThemeData CurrentTheme { get; set; }
    /// <summary>
    /// Reset sets this to 1, and ProcessFitting treats a score of 1 as the first tutorial block.
    /// </summary>
    public ObscuredInt CurrentScore { get; set; }
    public ObscuredInt EarnedCoin { get; set; }
    public ObscuredInt CumulativeFit { get; set; }
    public bool SaveLifeUsed { get; set; }
    public float NextTurnAdditionalFallingSpeed { get; set; }
    public float NextTurnAdditionalRotationSpeed { get; set; }
    public bool AutoPauseOnFocus { get; set; }
    public float PlayedTime { get; set; }
    public float OriginalScreenWidth { get; set; }
    public float OriginalScreenHeight { get; set; }

    public float fallingSpeed;
    public float rotationSpeed;
    /// <summary>
    /// Raw combo count; FitLevel is the capped value used for speed bonuses.
    /// </summary>
    private int fitCombo;
    /// <summary>
    /// Holds whether the previous fitting check matched, so the guide sound and tap guide fire only
    /// when a fit begins.
    /// </summary>
    private bool isFitted = false;
    /// <summary>
    /// Rotation accumulated since the combo last changed; in the Waiting phase the combo drops to
    /// zero once this passes comboResetRotation.
    /// </summary>
    private float elapsedRotationAfterFit;
    private bool isPaused = false;
    private float elapsedTime;
    /// <summary>
    /// The setter clamps only from above, to maximumFallingSpeed, and reads dataManager, so
    /// dataManager has to be assigned first.
    /// </summary>
    public float FallingSpeed
    {
        get
        {
            return fallingSpeed;
        }
        set
        {
            fallingSpeed = Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed, value);
        }
    }
    public float RotationSpeed
    {
        get
        {
            return rotationSpeed;
        }
        set
        {
            rotationSpeed = Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, value);
        }
    }
    /// <summary>
    /// Every assignment, even of the same value, clears the rotation timer and restarts the
    /// background tween.
    /// </summary>
    public int FitCombo
    {
        get
        {
            return fitCombo;
        }
        set
        {
            fitCombo = value;
            elapsedRotationAfterFit = 0.0f;
            // Stops running tweens on backGround without completing them, so the new tween does
            // not compete with an older one.
            DOTween.Kill(backGround, false);
            // Eases the background fall speed to FitLevel * -0.1 over half a second; for example,
            // level 5 gives -0.5.
            DOTween.To(() => backGround.fallSpeed, x => backGround.fallSpeed = x, FitLevel * -0.1f, 0.5f).SetEase(Ease.Linear).SetTarget(backGround);
            if(fitCombo > 7)
            {
                // Combo 10 with a maximum fit level of at least 10 gives gravity -0.5 and 80
                // particles.
                sceneParticleGenerator.BlowerGravity = -FitLevel * 0.05f;
                sceneParticleGenerator.BlowerParticles = FitLevel * 8;
            }
            else
            {
                sceneParticleGenerator.BlowerGravity = 0;
                sceneParticleGenerator.BlowerParticles = 0;
            }

            if (fitCombo > 14)
            {
                // The choir fades in from combo 15 and reaches full volume at combo 29; for
                // example, combo 20 gives 6/15 = 0.4.
                bgmPlayer.ChoirVolume = Mathf.Min(1.0f, (fitCombo - 14) / 15.0f);
            }
            else
            {
                bgmPlayer.ChoirVolume = 0;
            }
            // The music and choir volumes always add up to 1.
            bgmPlayer.Volume = 1 - bgmPlayer.ChoirVolume;
        }
    }
    public float CalculatedFallingSpeed
    {
        get
        {
            // The combo bonus is added and then the cap is applied again; for example, base 2,
            // level 3 and multiplier 0.5 give 3.5 unless the maximum is lower.
            return Mathf.Min(dataManager.gamePlayData.maximumFallingSpeed, FallingSpeed + FitLevel * dataManager.gamePlayData.fallingSpeedComboMultiplier);
        }
    }
    public float CalculatedRotationSpeed
    {
        get
        {
            return Mathf.Min(dataManager.gamePlayData.maximumRotationSpeed, RotationSpeed + FitLevel * dataManager.gamePlayData.rotationSpeedComboMultiplier);
        }
    }
    public int FitLevel
    {
        get
        {
            return Mathf.Min(dataManager.gamePlayData.maximumFitLevel, fitCombo);
        }
    }
    public int FitParticleAmount
    {
        get
        {
            // Uses the uncapped combo, so combo 10 gives 50 particles.
            return 20 + fitCombo * 3;
        }
    }
    public bool IsInternetAvailable
    {
        get
        {
            // True when the device reports any network route, carrier or local.
            return Application.internetReachability != NetworkReachability.NotReachable;
        }
    }
    public bool IsPaused { get { return isPaused; } }
    public System.Action OnTapped;

    public static GameController Instance
    {
        get
        {
            // If the scene has no GameController, this returns null and searches again on the next
            // access.
            if (instance == null)
            {
                instance = FindObjectOfType<GameController>();
            }
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {
        // OnApplicationFocus reads this flag.
        AutoPauseOnFocus = true;
        OriginalScreenWidth = Screen.width;
        OriginalScreenHeight = Screen.height;
        CommandManager.DispatchEvent(new GamePlayEvent("OnGameLaunched"));
        Application.logMessageReceived += HandleLog;
        Application.lowMemory += OnLowMemory;
    }
    void OnLowMemory()
    {
        // Unloads unreferenced assets, then forces a garbage collection to release their memory.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    void HandleLog(string logString, string stackTrace, LogType type)
    {
    }

    void OnApplicationFocus(bool focus)
    {
        // When auto-pause is off, focus changes leave the time scale and audio as they are.
        if (AutoPauseOnFocus == false)
        {
            return;
        }
        if (focus)
        {
            Resume();
        }
        else
        {
            Pause();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // When paused, the time scale stays at 0; otherwise a change to gameSpeed takes effect on
        // the next frame.
        if (isPaused == false)
        {
            Time.timeScale = gameSpeed;
        }
        // A left-button or touch press sends the event first and then calls the OnTapped callback.
        if (Input.GetMouseButtonDown(0))
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnTapped"));
            if (OnTapped != null)
            {
                OnTapped();
            }
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnBackKeyClicked"));
        }
        // Debug builds only: C grants 10000 coins and R resets settings.
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.C))
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnCoinReceived", 10000));
        }
        if (Debug.isDebugBuild && Input.GetKeyDown(KeyCode.R))
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnSettingResetClicked"));
        }
        // Keeps Creature.Scale from going below the configured minimum on every frame.
        if (Creature.Scale < dataManager.blockFormatData.minimumCreatureScale)
        {
            Creature.Scale = dataManager.blockFormatData.minimumCreatureScale;
        }
        // Uses scaled delta time, so played time stops while paused and runs slower when gameSpeed
        // is lower.
        PlayedTime += Time.deltaTime;
        // Nothing below runs until both the current block and the next block exist.
        if (blockHolder.CurrentBlock == null || blockHolder.NextBlock == null)
        {
            return;
        }
        switch (CurrentPhase)
        {
            case GamePhase.Tutorial:
                ProcessFitting();
                ProcessMovement();
                break;
            case GamePhase.Starting:
                ProcessMovement();
                break;
            case GamePhase.Waiting:
                // Distance is shown in units of a third; for example, a distance of 1.5 fills half
                // of the indicator. The value is not clamped here.
                ui.playUI.lifeIndicator.FillRate = blockHolder.DistanceBetweenBlocks / 3f;
                // Counts with the base rotation speed, not the combo-boosted speed.
                elapsedRotationAfterFit += Time.deltaTime * RotationSpeed;
                if (elapsedRotationAfterFit > dataManager.gamePlayData.comboResetRotation)
                {
                    // The guard avoids running the setter and its tweens on every frame while the
                    // combo is already zero.
                    if (FitCombo > 0)
                    {
                        FitCombo = 0;
                    }
                }
                // Waiting is the only phase that checks the fit and drops the current block.
                ProcessFitting();
                ProcessFalling();
                ProcessMovement();
                break;
            case GamePhase.Inserting:
                ProcessMovement();
                break;
            case GamePhase.Moving:
                ProcessMovement();
                break;
        }
    }

    public void Reset()
    {
        PlayedTime = 0;
        elapsedRotationAfterFit = 0;
        // The score starts at 1, not 0.
        CurrentScore = 1;
        SaveLifeUsed = false;
        // Going through the setter also resets the background speed, the particle blowers and the
        // music volumes.
        FitCombo = 0;
        EarnedCoin = 0;
        isFitted = false;
        CumulativeFit = 0;
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0;
        NextTurnAdditionalRotationSpeed = 0;
    }
    public void Pause()
    {
        isPaused = true;
        // A time scale of 0 freezes scaled time, which halts falling, rotation and PlayedTime.
        Time.timeScale = 0f;
        AudioListener.volume = 0f;
    }
    public void Resume()
    {
        isPaused = false;
        // Restores gameSpeed, which may be below 1 during the tutorial, rather than a fixed speed
        // of 1.
        Time.timeScale = gameSpeed;
        AudioListener.volume = 1f;
    }
    public void DispatchEvent(eDriven.Core.Events.Event evt)
    {
        CommandManager.DispatchEvent(evt);
    }

    #region Speed

    public void ResetSpeed()
    {
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        NextTurnAdditionalFallingSpeed = 0;
        NextTurnAdditionalRotationSpeed = 0;
    }
    /// <summary>
    /// Compounds from the initial speeds: initial * ratio^level, with the setter clamping after
    /// each step. For example, initial 2, ratio 1.1 and level 2 give 2.42. The next-turn bonuses
    /// are then added and clamped again.
    /// </summary>
    public void ChangeSpeed(int level)
    {
        FallingSpeed = dataManager.gamePlayData.initialFallingSpeed;
        RotationSpeed = dataManager.gamePlayData.initialRotationSpeed;
        for (int i = 0; i < level; i++)
        {
            FallingSpeed *= dataManager.gamePlayData.additionalNextTurnFallingSpeedRatio;
            RotationSpeed *= dataManager.gamePlayData.additionalNextTurnRotationSpeedRatio;
        }
        FallingSpeed += NextTurnAdditionalFallingSpeed;
        RotationSpeed += NextTurnAdditionalRotationSpeed;
    }
    public void StartGame()
    {
        PlayedTime = 0.0f;
        ResetSpeed();
    }
    #endregion
    #region Process
    void ProcessFalling()
    {
        // The block falls only after the tutorial has been played, but the failure check still
        // runs during the tutorial.
        if (dataManager.playerData.tutorialPlayed)
        {
            blockHolder.CurrentBlock.transform.Translate(new Vector3(0, -CalculatedFallingSpeed * Time.deltaTime, 0));
        }
        // A negative distance means the current block has passed the next block, and
        // OnInsertFailed is sent.
        if (blockHolder.DistanceBetweenBlocks < 0)
        {
            CommandManager.DispatchEvent(new GamePlayEvent("OnInsertFailed"));
        }
    }
    void ProcessMovement()
    {
        // Moves the four blocks nearest the current one if they are Waiting, with the farther two
        // slower; for example, speed 100 gives 100, 100, 80 and 60.
        float actualSpeed = CalculatedRotationSpeed;
        if (blockHolder.GetBlockRelatively(0).currentStatus == BlockStatus.Waiting)
        {
            blockHolder.GetBlockRelatively(0).Movement(actualSpeed);
        }
        if (blockHolder.GetBlockRelatively(1).currentStatus == BlockStatus.Waiting)
        {
            blockHolder.GetBlockRelatively(1).Movement(actualSpeed);
        }
        if (blockHolder.GetBlockRelatively(2).currentStatus == BlockStatus.Waiting)
        {
            blockHolder.GetBlockRelatively(2).Movement(actualSpeed * 0.8f);
        }
        if (blockHolder.GetBlockRelatively(3).currentStatus == BlockStatus.Waiting)
        {
            blockHolder.GetBlockRelatively(3).Movement(actualSpeed * 0.6f);
        }
    }
    void ProcessFitting()
    {
        if (blockHolder.NextBlock.CheckFitting(blockHolder.CurrentBlock, dataManager.gamePlayData.fitThreshold))
        {
            // Moves the colour part of the way toward the target on each frame, so it fades in
            // over several frames instead of jumping.
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, dataManager.blockFormatData.fittingHighlightColor, 0.6f);
            if (dataManager.playerData.tutorialPlayed == false)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 1, 0.2f);
            }
            if (isFitted == false)
            {
                soundEffector.PlaySound("FitGuide");
                if (dataManager.playerData.tutorialPlayed == false)
                {
                    // On the first tutorial block the game slows to 0.2 so the player can tap
                    // during the fit window.
                    if (CurrentScore == 1)
                    {
                        gameSpeed = 0.2f;
                        ui.tutorialUI.PlayTapGuide(true);
                    }
                    else
                    {
                        ui.tutorialUI.PlayTapGuide(false);
                    }
                }
            }
            isFitted = true;
        }
        else
        {
            blockHolder.CurrentBlock.Color = Color.Lerp(blockHolder.CurrentBlock.Color, Color.grey, 0.3f);
            if (dataManager.playerData.tutorialPlayed == false)
            {
                blockHolder.NextBlock.FitGuideAlpha = Mathf.Lerp(blockHolder.NextBlock.FitGuideAlpha, 0.2f, 0.2f);
                ui.tutorialUI.StopTapGuide();
            }
            // Leaving a fit during the tutorial restores normal game speed.
            if (isFitted && dataManager.playerData.tutorialPlayed == false)
            {
                gameSpeed = 1.0f;
            }
            isFitted = false;
        }
    }
    #endregion
}
