// Stand-in for DOTween's shortcut extensions (DG.Tweening: Transform, RectTransform, AudioSource, tk2d, TextMesh Pro):
// each tween's target is the object it is called on.
using System;
using UnityEngine;
using TMPro;

namespace DG.Tweening
{
	public static class ShortcutExtensions
	{
		static Vector2 L2(Vector2 a, Vector2 b, float t) { return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t); }
		static Vector3 L3(Vector3 a, Vector3 b, float t) { return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t); }
		static float L1(float a, float b, float t) { return a + (b - a) * t; }
		static Color LC(Color a, Color b, float t) { return new Color(L1(a.r, b.r, t), L1(a.g, b.g, t), L1(a.b, b.b, t), L1(a.a, b.a, t)); }

		// Each angle goes the short way (less than 180 degrees), as DOTween's RotateMode.Fast does.
		static Vector3 LE(Vector3 a, Vector3 b, float t)
		{
			return L3(a, new Vector3(a.x + Wrap(b.x - a.x), a.y + Wrap(b.y - a.y), a.z + Wrap(b.z - a.z)), t);
		}

		static float Wrap(float d)
		{
			d %= 360f;
			return d > 180f ? d - 360f : d < -180f ? d + 360f : d;
		}

		// Unclamped spherical interpolation, so OutBack and the like overshoot.
		static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = d < 0f ? -1f : 1f;
			double th = Math.Acos(Math.Min(1f, d * s)), sin = Math.Sin(th);
			float wa = 1f - t, wb = t;
			if (sin > 1e-5)
			{
				wa = (float)(Math.Sin((1 - t) * th) / sin);
				wb = (float)(Math.Sin(t * th) / sin);
			}
			wb *= s;
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}

		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.position, v => target.position = v, endValue, duration, L3);
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, L3);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration)
		{
			return DOTween.Add(target, () => target.localPosition.x, x =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(x, p.y, p.z);
			}, endValue, duration, L1);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration)
		{
			return DOTween.Add(target, () => target.localPosition.y, y =>
			{
				Vector3 p = target.localPosition;
				target.localPosition = new Vector3(p.x, y, p.z);
			}, endValue, duration, L1);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration, L3);
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.eulerAngles, v => target.rotation = Quaternion.Euler(v), endValue, duration, LE);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.localEulerAngles, v => target.localRotation = Quaternion.Euler(v), endValue, duration, LE);
		}

		public static Tweener DOLocalRotateQuaternion(this Transform target, Quaternion endValue, float duration)
		{
			return DOTween.Add(target, () => target.localRotation, q => target.localRotation = q, endValue, duration, Slerp);
		}

		public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration)
		{
			return DOTween.Add(target, () => target.sizeDelta, v => target.sizeDelta = v, endValue, duration, L2);
		}

		public static Tweener DOFade(this AudioSource target, float endValue, float duration)
		{
			return DOTween.Add(target, () => target.volume, v => target.volume = v, Math.Max(0f, Math.Min(1f, endValue)), duration, L1);
		}

		public static Tweener DOFade(this tk2dBaseSprite target, float endValue, float duration)
		{
			return DOTween.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}

		public static Tweener DOColor(this tk2dBaseSprite target, Color endValue, float duration)
		{
			return DOTween.Add(target, () => target.color, c => target.color = c, endValue, duration, LC);
		}

		public static Tweener DOScale(this tk2dBaseSprite target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, () => target.scale, v => target.scale = v, endValue, duration, L3);
		}

		public static Tweener DOFade(this TextMeshPro target, float endValue, float duration)
		{
			return DOTween.Alpha(target, () => target.color, c => target.color = c, endValue, duration);
		}
	}
}
