// Stand-in for the DOTween tweening library (DG.Tweening): a small working replacement, driven every frame in scaled time.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T x);
}

namespace DG.Tweening
{
	using DG.Tweening.Core;

	public delegate void TweenCallback();

	public enum LoopType { Restart, Yoyo }

	// The eases the game names, numbered as families of three (In, Out, InOut) after Linear (Sine, Quad,
	// Cubic, Quart, Quint, Expo, Circ, Back, Elastic, Bounce), so the curve is found by arithmetic.
	public enum Ease
	{
		Linear = 1, InSine, OutSine, InOutSine, InQuad, OutQuad, InCubic = 8, OutCubic, InQuart = 11,
		OutExpo = 18, InBack = 23, OutBack, OutElastic = 27, OutBounce = 30
	}

	public static class DOTween
	{
		internal static readonly List<Tween> tweens = new List<Tween>();
		static TweenRunner runner;
		internal static System.Random random = new System.Random(0);

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(new Tw<float>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b));
		}

		public static Tweener To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
		{
			return Add(new Tw<int>(getter, setter, endValue, duration, (a, b, k) => (int)Math.Round(a + (b - a) * k), (a, b) => a + b));
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
		{
			return Add(new Tw<Color>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b));
		}

		public static Tweener To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
		{
			return Add(new Tw<Vector3>(getter, setter, endValue, duration, (a, b, k) => a + (b - a) * k, (a, b) => a + b));
		}

		public static Sequence Sequence()
		{
			return Add(new Sequence());
		}

		// Kills every running tween whose target equals the given one (Equals, so a boxed value works too).
		public static void Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null) return;
			foreach (Tween t in tweens.ToArray())
				if (t.target != null && targetOrId.Equals(t.target)) t.Kill(complete);
		}

		internal static T Add<T>(T t) where T : Tween
		{
			if (runner == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				runner = go.AddComponent<TweenRunner>();
			}
			tweens.Add(t);
			// A tween of zero duration takes its end value at once.
			if (t.duration <= 0 && t is Tweener) t.Goto(0);
			return t;
		}

		internal static void Step(float dt)
		{
			foreach (Tween t in tweens.ToArray())
			{
				if (t.killed || !t.playing) continue;
				if (t.Dead()) { t.Kill(); continue; }
				try { t.Step(dt); }
				catch (Exception e)
				{
					Debug.LogWarning("[tween] dropped: " + e);
					t.Kill();
				}
			}
		}

		internal static void Clear(TweenRunner r)
		{
			if (runner != r) return;
			tweens.Clear();
			runner = null;
			random = new System.Random(0);
		}

		internal static float Evaluate(Ease ease, float t)
		{
			if (ease == Ease.Linear) return t;
			int family = ((int)ease - 2) / 3, kind = ((int)ease - 2) % 3;
			if (kind == 0) return In(family, t);
			if (kind == 1) return 1 - In(family, 1 - t);
			return t < 0.5f ? In(family, 2 * t) / 2 : 1 - In(family, 2 - 2 * t) / 2;
		}

		static float In(int family, float t)
		{
			switch (family)
			{
				case 0: return 1 - Mathf.Cos(t * Mathf.PI / 2);
				case 1: return t * t;
				case 2: return t * t * t;
				case 3: return t * t * t * t;
				case 5: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
				case 7: return t * t * (2.70158f * t - 1.70158f);
				case 8: return t <= 0 || t >= 1 ? t : -Mathf.Pow(2, 10 * (t - 1)) * Mathf.Sin((t - 1.075f) * 2 * Mathf.PI / 0.3f);
				default: return 1 - OutBounce(1 - t);
			}
		}

		static float OutBounce(float t)
		{
			if (t < 1 / 2.75f) return 7.5625f * t * t;
			if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
			if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
			t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
		}
	}

	// The hidden component that advances every tween once a frame; when it goes, every tween goes with it.
	internal class TweenRunner : MonoBehaviour
	{
		void Update() { DOTween.Step(Time.deltaTime); }
		void OnDestroy() { DOTween.Clear(this); }
	}
}
