/*
 * DOTween extension tweens for alpha, camera field of view and a block's model offset; each reads
 * the current value as its start and writes through the setter every frame.
 */
using DG.Tweening;

/// <summary>
/// Tweens of the game's own types, each targeting the object it changes so DOTween.Kill finds it.
/// </summary>
public static class DOTweenShortcut
{
	public static Tweener DoAlpha(this UIComponent target, float endValue, float duration)
	{
		return DOTween.To(() => target.Alpha, x => target.Alpha = x, endValue, duration).SetTarget(target);
	}

	public static Tweener DoAlpha(this TransparentObject target, float endValue, float duration)
	{
		return DOTween.To(() => target.alpha, x => target.alpha = x, endValue, duration).SetTarget(target);
	}

	public static Tweener DoFOV(this SnapFitCamera target, float endValue, float duration)
	{
		return DOTween.To(() => target.cameraComponent.fieldOfView, x => target.cameraComponent.fieldOfView = x, endValue, duration).SetTarget(target);
	}

	/// <summary>
	/// Targets the Block, not its transform, so DOTween.Kill on the transform leaves this dip
	/// running; OffsetY moves only the model, so fitted children stay put.
	/// </summary>
	public static Tweener DOBlockOffsetY(this Block target, float endValue, float duration)
	{
		return DOTween.To(() => target.OffsetY, x => target.OffsetY = x, endValue, duration).SetTarget(target);
	}
}
