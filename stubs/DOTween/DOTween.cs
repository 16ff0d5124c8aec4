// Stand-in for DOTween's DOTween class and enums (DG.Tweening): keeps the running tweens and steps them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }
	public enum LoopType { Restart, Yoyo }
	public delegate void TweenCallback();

	public interface IDOTweenInit
	{
		IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity);
	}

	public class DOTween
	{
		sealed class Settings : IDOTweenInit
		{
			public IDOTweenInit SetCapacity(int tweenersCapacity, int sequencesCapacity) { return this; }
		}

		static readonly List<Tween> tweens = new List<Tween>();
		static DOTweenComponent ticker;

		public static IDOTweenInit Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
		{
			EnsureTicker();
			return new Settings();
		}

		public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
		{
			return Add(null, getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		public static Tweener To(Func<Vector2> getter, Action<Vector2> setter, Vector2 endValue, float duration)
		{
			return Add(null, getter, setter, endValue, duration, (a, b, t) => new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t));
		}

		public static Tweener To(Func<Rect> getter, Action<Rect> setter, Rect endValue, float duration)
		{
			return Add(null, getter, setter, endValue, duration, (a, b, t) => new Rect(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t,
				a.width + (b.width - a.width) * t, a.height + (b.height - a.height) * t));
		}

		// Tweens only the alpha; the other channels are read afresh at each step.
		public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
		{
			return Alpha(null, getter, setter, endValue, duration);
		}

		internal static Tweener Alpha(object target, Func<Color> getter, Action<Color> setter, float endValue, float duration)
		{
			return Add(target, () => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		// Kills the tweens with this target or id; with complete they first jump to their end and run OnComplete.
		public static int Kill(object targetOrId, bool complete = false)
		{
			if (targetOrId == null)
			{
				return 0;
			}
			int n = 0;
			foreach (Tween t in tweens.ToArray())
			{
				if (!t.done && (t.target == targetOrId || Equals(t.id, targetOrId)))
				{
					n++;
					if (complete)
					{
						t.Complete();
					}
					t.done = true;
				}
			}
			return n;
		}

		internal static Tweener Add<T>(object target, Func<T> getter, Action<T> setter, T endValue, float duration, Func<T, T, float, T> lerp)
		{
			EnsureTicker();
			ValueTweener<T> t = new ValueTweener<T>();
			t.target = target;
			t.getter = getter;
			t.setter = setter;
			t.to = endValue;
			t.duration = duration;
			t.lerp = lerp;
			tweens.Add(t);
			return t;
		}

		static void EnsureTicker()
		{
			if (ticker == null)
			{
				GameObject go = new GameObject("[DOTween]");
				UnityEngine.Object.DontDestroyOnLoad(go);
				ticker = go.AddComponent<DOTweenComponent>();
			}
		}

		// One frame: tweens made during it start with the next one; a tween whose target was destroyed, or whose
		// getter or setter fails, is dropped quietly.
		internal static void Tick(float dt)
		{
			int n = tweens.Count;
			for (int i = 0; i < n; i++)
			{
				Tween t = tweens[i];
				if (t.done)
				{
					continue;
				}
				UnityEngine.Object o = t.target as UnityEngine.Object;
				if (t.target != null && (o == null || o is Component && ((Component)o).gameObject == null))
				{
					t.done = true;
					continue;
				}
				t.Step(dt);
			}
			tweens.RemoveAll(t => t.done);
		}
	}
}

namespace DG.Tweening.Core
{
	// The hidden behaviour on "[DOTween]" that moves every tween by Time.deltaTime.
	public class DOTweenComponent : MonoBehaviour
	{
		void Update()
		{
			DOTween.Tick(Time.deltaTime);
		}
	}
}
