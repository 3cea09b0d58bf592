/*
 * Moves the game camera between default, result and home poses with DOTween, and scales the fader,
 * cover and background so each fills the camera's view at its own distance. Awake records the
 * local position, rotation and field of view that MoveToDefault and Reset return to, so those must
 * run after Awake. Because of ExecuteInEditMode, Update resizes every frame in the editor, while
 * players resize once in Start. FaderIntensity and ApplyTheme change materials on the child
 * renderers.
 */
using DG.Tweening;
using DraronexFramework.PostEffects;
using UnityEngine;

[ExecuteInEditMode]
public class SnapFitCamera : MonoBehaviour
{
    public Camera cameraComponent;
    public CameraFader cameraFader;
    public Transform fader;
    public Transform cover;
    public Transform backGround;
    public Material sceneParticleMaterial1;
    public Material sceneParticleMaterial2;

    private Vector3 defaultPosition;
    private Vector3 defaultRotation;
    private Material faderMaterial;

    private float defaultFOV;

    public float FieldOfView
    {
        set
        {
            cameraComponent.fieldOfView = value;
        }
        get
        {
            return cameraComponent.fieldOfView;
        }
    }

    public float FaderIntensity
    {
        set
        {
            if (faderMaterial == null)
            {
                // Renderer.material returns a per-renderer instance, which is fetched once and
                // cached. The getter does the same, so either accessor may be used first.
                faderMaterial = fader.GetComponent<Renderer>().material;
            }
            faderMaterial.SetFloat("_Alpha", value);
        }
        get
        {
            if (faderMaterial == null)
            {
                faderMaterial = fader.GetComponent<Renderer>().material;
            }
            return faderMaterial.GetFloat("_Alpha");
        }
    }

    private void Awake()
    {
        defaultPosition = transform.localPosition;
        defaultRotation = transform.localEulerAngles;
        defaultFOV = cameraComponent.fieldOfView;
    }

    private void Start()
    {
        Resize();
    }

    public void ApplyTheme(ThemeData themeData)
    {
        cover.GetComponent<Renderer>().material.mainTexture = themeData.BlockSkin.coverTexture;
        sceneParticleMaterial1.SetColor("_TintColor", themeData.BlockSkin.particleColor1);
        sceneParticleMaterial2.SetColor("_TintColor", themeData.BlockSkin.particleColor2);
    }

    public void MoveToDefault()
    {
        // Players who still see ads and have finished the tutorial get a pose one unit lower.
        // Everyone else gets the exact recorded position.
        if (!GameController.Instance.dataManager.playerData.noads && GameController.Instance.dataManager.playerData.tutorialPlayed)
        {
            transform.DOLocalMove(defaultPosition + new Vector3(0, -1, 0), 1.0f).SetEase(Ease.OutCubic);
        }
        else
        {
            transform.DOLocalMove(defaultPosition, 1.0f).SetEase(Ease.OutCubic);
        }
        transform.DOLocalRotate(defaultRotation, 1.0f).SetEase(Ease.OutCubic);
        DOTween.To(()=> FieldOfView, (x)=>FieldOfView = x, defaultFOV, 1.0f).SetEase(Ease.OutCubic);
    }

    public void MoveToResult()
    {
        // The target FOV shrinks with the creature scale: Scale 1 gives 14 degrees and Scale 0.5
        // gives 13.
        DOTween.To(()=> FieldOfView, (x)=>FieldOfView = x, 15.0f - (1.0f / Creature.Scale), 0.5f).SetEase(Ease.OutCubic);
        transform.DOLocalMoveY(defaultPosition.y + 1, 0.5f).SetEase(Ease.OutCubic);
    }

    public void MoveToHome(float duration = 0.3f)
    {
        transform.DOLocalMove(new Vector3(0f, 14.5f, -18.8f), duration).SetEase(Ease.InOutSine);
        transform.DOLocalRotate(new Vector3(30f, 0f, 0f), duration).SetEase(Ease.InOutSine);
        this.DoFOV(19f, duration).SetEase(Ease.InOutSine);
    }

    public void Reset()
    {
        // Snaps without tweening and leaves rotation unchanged. Tweens still running on this
        // transform are not stopped here.
        transform.localPosition = defaultPosition;
        FieldOfView = defaultFOV;
    }

    void Update()
    {
        if (Application.isEditor)
            Resize();
    }

    public void Resize()
    {
        if (fader != null)
        {
            // The visible height at distance z is 2 times z times tan(fov/2). With FOV 60 and z 10
            // that is about 11.55; with aspect 0.5625 and the division by 10, the scale becomes
            // about 0.65 by 1.15.
            float width = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * fader.localPosition.z * 2;
            fader.localScale = new Vector3(width * cameraComponent.aspect / 10.0f, 1, width / 10.0f);
        }

        if (cover != null)
        {
            float width = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * cover.localPosition.z * 2;
            cover.localScale = new Vector3(width * cameraComponent.aspect / 10.0f, 1, width / 10.0f);
        }

        if (backGround != null)
        {
            float width = Mathf.Tan(cameraComponent.fieldOfView * Mathf.Deg2Rad * 0.5f) * backGround.localPosition.z * 2;

            backGround.localScale = new Vector3(width * cameraComponent.aspect / 10.0f, 1, width / 10.0f);
        }
    }
}
