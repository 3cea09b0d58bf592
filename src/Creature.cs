/*
 * Drives one creature object: it picks an animation for its mood state, swaps between an animated
 * high-detail body and a static replacement object, and keeps the creature upright and at a fixed
 * world size while it is attached to a block. Awake records the high body's local transform and
 * material so that SetQuality and ResetMaterial can restore them later. Update reads currentStatus
 * and parentBlock each frame, and OnDestroy sets the status to Deactivated, which stops that work.
 * MakeEnding switches back to the high form, because the static form disables the animator, and
 * may then start an endless hop loop through Jump.
 */
using UnityEngine;
using DG.Tweening;
using Event = eDriven.Core.Events.Event;

public class Creature : MonoBehaviour
{
    public string creatureName = string.Empty;
    public bool jumpAtEnding = true;

    /// <summary>
    /// SetQuality returns early when the requested value equals this one, so it must match the body
    /// that is actually shown.
    /// </summary>
    public CreatureQuality currentQuality;

    public CreatureStatus currentStatus = CreatureStatus.Start;
    public Animator animator;
    public Renderer shadowRenderer;
    public GameObject highObject;
    public SkinnedMeshRenderer highMesh;
    public GameObject staticObject;

    public const string DO_CHANGE_CREATURE_QUALITY_HIGH = "DoChangeCreatureQualityHigh";
    public const string DO_CHANGE_CREATURE_QUALITY_STATIC = "DoChangeCreatureQualityStatic";

    Material defaultMaterial;
    Renderer highRenderer;

    public static float Scale = 1;

    Block parentBlock;

    /// <summary>
    /// Frame counter that lets Update rescale only on every third frame.
    /// </summary>
    int counter = 0;
    void Awake()
    {
        // Saved before any quality change, because switching to Static unparents highObject and
        // its local transform would otherwise be lost.
        defaultHighObjectPosition = highObject.transform.localPosition;
        defaultHighObjectRotation = highObject.transform.localEulerAngles;
        defaultHighObjectScale = highObject.transform.localScale;

        highRenderer = highMesh.GetComponent<Renderer>();
        defaultMaterial = highRenderer.sharedMaterial;

        // Only Sad and Start play an animation here; any other status leaves the animator
        // untouched.
        switch (currentStatus)
        {
            case CreatureStatus.Sad:
                MakeSad();
                break;

            case CreatureStatus.Start:
                MakeStart();
                break;
        }
        // The creature starts in the high form, so the static body is hidden.
        staticObject.SetActive(false);
    }

    void OnDestroy()
    {
        transform.parent = null;
        ParentBlock = null;
        // Makes Update return early from now on.
        currentStatus = CreatureStatus.Deactivated;
        gameObject.SetActive(false);
    }

    public void Destroy()
    {
        Destroy(this.gameObject);
    }

    public void ResetMaterial()
    {
        highRenderer.sharedMaterial = defaultMaterial;
    }

    public void MakeStart()
    {
        gameObject.SetActive(true);
        currentStatus = CreatureStatus.Start;
        // Starts the clip at a random point between 0 and 1 of its normalized length.
        animator.Play("Start", 0, Random.Range(0f, 1f));
    }

    public void MakeSad()
    {

        gameObject.SetActive(true);
        currentStatus = CreatureStatus.Sad;
        // Random.Range with int bounds excludes the max, so clipIndex is 0 to 3, one per Sad clip;
        // adding a clip needs a wider range.
        var clipIndex = Random.Range(0, 4);
        if (clipIndex == 0)
            animator.Play("Sad0");
        if (clipIndex == 1)
            animator.Play("Sad1");
        if (clipIndex == 2)
            animator.Play("Sad2");
        if (clipIndex == 3)
            animator.Play("Sad3");
    }

    public void MakeHappy()
    {
        gameObject.SetActive(true);
        currentStatus = CreatureStatus.Happy;
        // clipIndex is 0 to 2, matching the three Happy clips.
        var clipIndex = Random.Range(0, 3);
        if (clipIndex == 0)
            animator.Play("Happy0");
        if (clipIndex == 1)
            animator.Play("Happy1");
        if (clipIndex == 2)
            animator.Play("Happy2");
    }

    public void MakeEnding()
    {
        gameObject.SetActive(true);
        // The static form has the animator disabled, so High is restored before the Ending clip
        // plays.
        if (currentQuality == CreatureQuality.Static)
            SetQuality(CreatureQuality.High);
        currentStatus = CreatureStatus.Ending;
        animator.Play("Ending", 0, Random.Range(0f, 1f));
        if (jumpAtEnding)
        {
            // Rises 0.5 units over 0.2 s and yoyos back, so one hop takes 0.4 s after a random 0
            // to 2 s delay; when it completes, Jump starts.
            transform.DOLocalMoveY(0.5f, 0.2f)
                .SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo).SetDelay(Random.Range(0f, 2f)).OnComplete(Jump);

        }
    }

    /// <summary>
    ///   점프
    /// </summary>
    public void Jump()
    {
        // Calls itself again on completion, so hops repeat indefinitely with a random 1 to 3 s
        // delay before each one.
        transform.DOLocalMoveY(0.5f, 0.2f)
                .SetEase(Ease.OutSine).SetLoops(2, LoopType.Yoyo).SetDelay(Random.Range(1f, 3f)).OnComplete(Jump);
    }

    void Update()
    {
        if (currentStatus == CreatureStatus.Deactivated)
            return;
        // While on a block, the world rotation is reset every frame so the creature stays upright
        // whatever the block's rotation.
        if (parentBlock != null)
            transform.eulerAngles = Vector3.zero;

        //크기 조정
        if (parentBlock != null && counter % 3 == 0)
        {
            // Divides the target size by the block's world scale so the creature's world size
            // stays near Scale: with Scale 1 and a block lossyScale of 2 on every axis, localScale
            // becomes 0.5.
            transform.localScale = new Vector3(Scale / parentBlock.transform.lossyScale.x, Scale / parentBlock.transform.lossyScale.y, Scale / parentBlock.transform.lossyScale.z);
        }

        counter++;
    }

    public void SetQuality(CreatureQuality quality)
    {
        // Returns without work when the quality is already the requested one, which also skips
        // restoring the saved transform.
        if (currentQuality == quality)
            return;

        switch (quality)
        {
            case CreatureQuality.Static:
                highObject.SetActive(false);
                // Detached while hidden; the High case reattaches it and restores the transform
                // saved in Awake.
                highObject.transform.parent = null;
                staticObject.SetActive(true);
                animator.enabled = false;
                shadowRenderer.enabled = false;
                break;

            case CreatureQuality.High:
                highObject.SetActive(true);
                highObject.transform.parent = transform;
                highObject.transform.localPosition = defaultHighObjectPosition;
                highObject.transform.localEulerAngles = defaultHighObjectRotation;
                highObject.transform.localScale = defaultHighObjectScale;
                staticObject.SetActive(false);
                animator.enabled = true;
                shadowRenderer.enabled = true;
                break;
        }
        currentQuality = quality;
    }



    #region EVENT
    /// <summary>
    /// These handler names equal the DO_CHANGE_CREATURE_QUALITY_* constant strings, and both
    /// handlers just route to SetQuality.
    /// </summary>
    private void DoChangeCreatureQualityHigh(Event evt)
    {
        SetQuality(CreatureQuality.High);
    }

    private void DoChangeCreatureQualityStatic(Event evt)
    {
        SetQuality(CreatureQuality.Static);
    }

    private void DoHideCreatureShadow(Event evt)
    {
        shadowRenderer.enabled = false;
    }
    #endregion

    Vector3 defaultHighObjectPosition;
    Vector3 defaultHighObjectRotation;
    Vector3 defaultHighObjectScale;

    #region PROPERTY
    /// <summary>
    /// When this is non-null, Update keeps the creature upright and scales it against this block;
    /// setting it to null stops that.
    /// </summary>
    public Block ParentBlock
    {
        get { return parentBlock; }
        set { parentBlock = value; }
    }
    #endregion
}
