// Stand-in for DOTween's Tween, Tweener, Ease and their settings (DG.Tweening): a tween stepped by the frame loop.
using System;
using UnityEngine;

namespace DG.Tweening
{
	/// <summary>
	/// DOTween's Ease also has the Flash eases and two internal members after InOutBounce, but this
	/// stub stops at InOutBounce. EaseValue depends on this order: it takes each three members from
	/// InSine on as one family's In, Out and InOut.
	/// </summary>
	public enum Ease
	{
		Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, InCubic, OutCubic, InOutCubic,
		InQuart, OutQuart, InOutQuart, InQuint, OutQuint, InOutQuint, InExpo, OutExpo, InOutExpo, InCirc, OutCirc, InOutCirc,
		InElastic, OutElastic, InOutElastic, InBack, OutBack, InOutBack, InBounce, OutBounce, InOutBounce
	}

	public abstract class Tween
	{
		internal object target, id;
		internal float duration, delay, delayed, time;
		internal int loops = 1, loopsDone;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal bool started, done;

		internal abstract void Begin();
		internal abstract void Apply(float e);

		internal void Step(float dt)
		{
			if (delayed < delay)
			{
				delayed += dt;
				if (delayed < delay)
				{
					return;
				}
				dt = delayed - delay;
			}
			if (!Start())
			{
				return;
			}
			time += dt;
			while (time >= duration)
			{
				loopsDone++;
				if (loops >= 0 && loopsDone >= loops || duration <= 0f)
				{
					Finish();
					return;
				}
				time -= duration;
			}
			float f = time / duration;
			Set(EaseValue(ease, loopType == LoopType.Yoyo && loopsDone % 2 == 1 ? 1f - f : f));
		}

		// Jumps to the end of the last loop (Kill with complete).
		internal void Complete()
		{
			if (Start())
			{
				// With infinite loops (-1) this still jumps to the end value and runs OnComplete.
				// DOTween's Complete has no effect on tweens with infinite loops.
				loopsDone = Math.Max(loops, 1);
				Finish();
			}
		}

		bool Start()
		{
			if (!started)
			{
				started = true;
				try
				{
					Begin();
				}
				catch (Exception)
				{
					done = true;
				}
			}
			return !done;
		}

		void Set(float e)
		{
			try
			{
				Apply(e);
			}
			catch (Exception)
			{
				done = true;
			}
		}

		void Finish()
		{
			Set(loopType == LoopType.Yoyo && (loopsDone - 1) % 2 == 1 ? 0f : 1f);
			if (done)
			{
				return;
			}
			done = true;
			if (onComplete != null)
			{
				try
				{
					onComplete();
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween: an error in OnComplete was caught: " + e);
				}
			}
		}

		// In-curve of each ease family; Out and InOut are made from it.
		static float In(int family, float t)
		{
			switch (family)
			{
				case 0: return 1f - (float)Math.Cos(t * Math.PI / 2);
				case 1: return t * t;
				case 2: return t * t * t;
				case 3: return t * t * t * t;
				case 4: return t * t * t * t * t;
				case 5: return t <= 0f ? 0f : (float)Math.Pow(2, 10 * (t - 1));
				case 6: return 1f - (float)Math.Sqrt(Math.Max(0f, 1f - t * t));
				case 7: return t <= 0f || t >= 1f ? t : -(float)(Math.Pow(2, 10 * (t - 1)) * Math.Sin((t - 1.075) * 2 * Math.PI / 0.3));
				case 8: return t * t * (2.70158f * t - 1.70158f);
				default: return 1f - OutBounce(1f - t);
			}
		}

		static float OutBounce(float t)
		{
			const float k = 7.5625f;
			if (t < 1f / 2.75f) return k * t * t;
			if (t < 2f / 2.75f) return k * (t -= 1.5f / 2.75f) * t + .75f;
			if (t < 2.5f / 2.75f) return k * (t -= 2.25f / 2.75f) * t + .9375f;
			return k * (t -= 2.625f / 2.75f) * t + .984375f;
		}

		internal static float EaseValue(Ease e, float t)
		{
			if (e == Ease.Linear)
			{
				return t;
			}
			int k = e == Ease.Unset || e > Ease.InOutBounce ? (int)Ease.OutQuad - 2 : (int)e - 2, f = k / 3;
			switch (k % 3)
			{
				case 0: return In(f, t);
				case 1: return 1f - In(f, 1f - t);
				default: return t < .5f ? In(f, 2f * t) / 2f : 1f - In(f, 2f - 2f * t) / 2f;
			}
		}
	}

	public abstract class Tweener : Tween
	{
	}

	// A tween of one value through a getter and a setter; the start value is read when the delay ends.
	sealed class ValueTweener<T> : Tweener
	{
		internal Func<T> getter;
		internal Action<T> setter;
		internal Func<T, T, float, T> lerp;
		internal T from, to;

		internal override void Begin() { from = getter(); }
		internal override void Apply(float e) { setter(lerp(from, to, e)); }
	}

	sealed class TweenWait : CustomYieldInstruction
	{
		readonly Tween tween;
		public TweenWait(Tween t) { tween = t; }
		public override bool keepWaiting { get { return !tween.done; } }
	}

	public static class TweenSettingsExtensions
	{
		public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
		public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

		// loops -1 repeats for ever; 0 counts as 1.
		public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
		{
			t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
			t.loopType = loopType;
			return t;
		}

		// Yieldable in a coroutine; ends when the tween completes or is killed.
		public static CustomYieldInstruction WaitForCompletion(this Tween t) { return new TweenWait(t); }
	}
}
