// Stand-in for DOTween's shortcut extension methods (DG.Tweening) on Transform, Component and Graphic (Image, TextMeshProUGUI).
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localScale, x => target.localScale = x, endValue, duration).SetTarget(target);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		public static Tweener DOScaleX(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localScale.x, x => { Vector3 v = target.localScale; v.x = x; target.localScale = v; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localScale.y, y => { Vector3 v = target.localScale; v.y = y; target.localScale = v; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOScaleZ(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localScale.z, z => { Vector3 v = target.localScale; v.z = z; target.localScale = v; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.To(() => target.localPosition, x => target.localPosition = x, endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localPosition.x, x => { Vector3 v = target.localPosition; v.x = x; target.localPosition = v; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.localPosition.y, y => { Vector3 v = target.localPosition; v.y = y; target.localPosition = v; }, endValue, duration).SetTarget(target);
		}

		public static Tweener DOMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.To(() => target.position.y, y => { Vector3 v = target.position; v.y = y; target.position = v; }, endValue, duration).SetTarget(target);
		}

		// Turns each axis the short way round.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			Tw<Vector3> t = (Tw<Vector3>)DOTween.To(() => target.localEulerAngles, x => target.localEulerAngles = x, endValue, duration).SetTarget(target);
			t.fix = (a, b) => a + new Vector3(Turn(b.x - a.x), Turn(b.y - a.y), Turn(b.z - a.z));
			return t;
		}

		static float Turn(float d)
		{
			d %= 360;
			return d > 180 ? d - 360 : d < -180 ? d + 360 : d;
		}

		// Shakes the local position through vibrato random points a second, weaker towards the end when fadeOut, back to where it was.
		public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			// The randomness and snapping arguments are ignored in this stub, unlike DOTween,
			// where randomness sets how random each shake's direction is and snapping rounds the
			// values to whole numbers.
			int n = Math.Max(2, (int)(vibrato * duration));
			Vector3[] points = new Vector3[n + 1];
			for (int i = 1; i < n; i++)
			{
				float f = fadeOut ? (float)(n - i) / n : 1;
				points[i] = new Vector3((float)DOTween.random.NextDouble() * 2 - 1, (float)DOTween.random.NextDouble() * 2 - 1, (float)DOTween.random.NextDouble() * 2 - 1).normalized * strength * f;
			}
			Tw<Vector3> t = new Tw<Vector3>(() => target.localPosition, x => target.localPosition = x, Vector3.zero, duration, (a, b, k) =>
			{
				float p = Mathf.Clamp01(k) * n;
				int i = Math.Min((int)p, n - 1);
				return a + points[i] + (points[i + 1] - points[i]) * (p - i);
			}, (a, b) => a);
			return DOTween.Add(t).SetTarget(target);
		}

		public static Tweener DOFade(this Graphic target, float endValue, float duration)
		{
			return DOTween.To(() => target.color.a, a => { Color c = target.color; c.a = a; target.color = c; }, endValue, duration).SetTarget(target);
		}

		/// <summary>
		/// This stub returns nothing and takes no complete flag, unlike DOTween, whose DOKill can
		/// complete the tweens it kills and returns how many it killed.
		/// </summary>
		public static void DOKill(this Component target)
		{
			DOTween.Kill(target);
		}
	}
}
