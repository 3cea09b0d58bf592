// Stand-in for DOTween's Tween, Tweener and Sequence (DG.Tweening) and their chained settings.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public abstract class Tween
	{
		internal object target;
		internal float duration, delay, elapsed;
		internal int loops = 1, lastLoop = -1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal bool autoKill = true, playing = true, back, started, relative, isFrom, killed, completed;
		internal TweenCallback onComplete;

		internal float Full { get { return delay + duration * Math.Max(loops, 1); } }

		internal abstract void Startup();
		internal abstract void Apply(float k);
		internal abstract void Rewind();
		internal virtual bool Dead() { return target is UnityEngine.Object o && o == null; }

		// Puts the tween at time t (delay included).
		internal void Goto(float t)
		{
			if (t < delay) return;
			if (!started) { started = true; Startup(); }
			if (duration <= 0) { Apply(1); return; }
			float tt = t - delay;
			int loop = (int)(tt / duration), n = Math.Max(loops, 1);
			float pos = tt - loop * duration;
			if (loops >= 0 && loop >= n) { loop = n - 1; pos = duration; }
			if (loop != lastLoop && lastLoop >= 0) EndLoop(lastLoop);
			lastLoop = loop;
			back = loopType == LoopType.Yoyo && loop % 2 == 1;
			Apply(DOTween.Evaluate(ease, (back ? duration - pos : pos) / duration));
		}

		internal virtual void EndLoop(int loop) { }

		internal void Step(float dt)
		{
			elapsed += dt;
			// A tween of zero duration was put in place when it was made.
			if (duration > 0 || !started) Goto(elapsed);
			if (loops >= 0 && elapsed >= Full) Finish();
		}

		void Finish()
		{
			playing = false;
			completed = true;
			if (onComplete != null) onComplete();
			if (autoKill) Kill();
		}

		public void Kill(bool complete = false)
		{
			if (killed) return;
			if (complete && !completed) { Goto(Full); Finish(); }
			killed = true;
			DOTween.tweens.Remove(this);
		}

		public void Restart()
		{
			if (killed) return;
			Rewind();
			elapsed = 0;
			lastLoop = -1;
			completed = false;
			playing = true;
		}

		public void Pause() { playing = false; }
	}

	public abstract class Tweener : Tween
	{
		internal abstract void MakeFrom();
		internal abstract void MakeRelative();
	}

	internal sealed class Tw<T> : Tweener
	{
		readonly DOGetter<T> get;
		readonly DOSetter<T> set;
		readonly Func<T, T, float, T> lerp;
		readonly Func<T, T, T> add;
		internal Func<T, T, T> fix;
		readonly T arg;
		T start, end;

		internal Tw(DOGetter<T> get, DOSetter<T> set, T endValue, float duration, Func<T, T, float, T> lerp, Func<T, T, T> add)
		{
			this.get = get; this.set = set; arg = endValue; this.duration = duration; this.lerp = lerp; this.add = add;
		}

		internal override void Startup()
		{
			start = get();
			end = relative ? add(start, arg) : arg;
			if (fix != null) end = fix(start, end);
		}

		internal override void Apply(float k) { set(lerp(start, end, k)); }
		// Going back past a tween of zero duration leaves its end value, as it is always complete.
		internal override void Rewind() { if (started) set(duration <= 0 ? end : start); lastLoop = -1; }

		// The current value becomes the end; the given value is put in place now and is the start.
		internal override void MakeFrom()
		{
			T current = started ? start : get();
			start = relative ? add(current, arg) : arg;
			end = current;
			started = isFrom = true;
			set(start);
		}

		internal override void MakeRelative()
		{
			if (!started || isFrom) return;
			end = add(start, arg);
			if (duration <= 0) set(end);
		}
	}

	public sealed class Sequence : Tween
	{
		class Item { public float at, last = -1; public Tween tween; public TweenCallback callback; }
		readonly List<Item> items = new List<Item>();
		float cursor, lastInsert;

		internal Sequence() { ease = Ease.Linear; }

		// As DOTween does, Append goes at the end so far (cursor) and Join where the last Append went; the sequence
		// lasts until its last item ends.
		public Sequence Append(Tween t) { lastInsert = cursor; Insert(cursor, t); return this; }
		public Sequence Join(Tween t) { Insert(lastInsert, t); return this; }
		public Sequence AppendCallback(TweenCallback callback) { Put(new Item { at = cursor, callback = callback }); return this; }

		// A negative interval moves the insertion point back, so the next Append overlaps what came before.
		public Sequence AppendInterval(float interval)
		{
			lastInsert = cursor;
			cursor += interval;
			duration = Math.Max(duration, cursor);
			return this;
		}

		void Insert(float at, Tween t)
		{
			DOTween.tweens.Remove(t);
			Put(new Item { at = at, tween = t });
		}

		void Put(Item item)
		{
			items.Add(item);
			cursor = Math.Max(cursor, item.at + (item.tween == null ? 0 : item.tween.Full));
			duration = Math.Max(duration, cursor);
		}

		internal override void Startup() { }

		// Items after the play head (or all of them, going back to the start) are rewound in reverse order; items
		// before it are put in place in order, each callback called once when reached.
		internal override void Apply(float k)
		{
			float at = k * duration;
			for (int i = items.Count - 1; i >= 0; i--)
			{
				Item it = items[i];
				if ((at < it.at || back && at <= 0) && it.last >= 0) { if (it.tween != null) it.tween.Rewind(); it.last = -1; }
			}
			foreach (Item it in items)
			{
				if (at < it.at || back && at <= 0) continue;
				float local = it.tween == null ? 0 : Math.Min(at - it.at, it.tween.Full);
				if (local == it.last) continue;
				if (it.tween != null) it.tween.Goto(local);
				else if (it.last < 0) it.callback();
				it.last = local;
			}
		}

		// Finishes a loop before the next begins: its end is reached (its start, going back), and a restarting loop rewinds.
		internal override void EndLoop(int loop)
		{
			back = loopType == LoopType.Yoyo && loop % 2 == 1;
			Apply(back ? 0 : 1);
			if (loopType == LoopType.Restart) RewindItems();
		}

		internal override void Rewind()
		{
			RewindItems();
			lastLoop = -1;
		}

		void RewindItems()
		{
			for (int i = items.Count - 1; i >= 0; i--)
			{
				if (items[i].last >= 0 && items[i].tween != null) items[i].tween.Rewind();
				items[i].last = -1;
			}
		}

		internal override bool Dead()
		{
			foreach (Item it in items) if (it.tween != null && it.tween.Dead()) return true;
			return base.Dead();
		}
	}

	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetAutoKill<T>(this T t, bool autoKill = true) where T : Tween { t.autoKill = autoKill; return t; }
		public static T SetTarget<T>(this T t, object target) where T : Tween { t.target = target; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops == 0 ? 1 : loops;
			t.loopType = loopType;
			return t;
		}

		public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tweener
		{
			t.relative = isRelative;
			if (isRelative) t.MakeRelative();
			return t;
		}

		public static T From<T>(this T t) where T : Tweener { t.MakeFrom(); return t; }
	}
}
