// Stands in for DOTween (DG.Tweening): tweens move their value over game time, stepped by Host.Frame.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	/// <summary>
	/// Only four of DOTween's many eases exist here.
	/// </summary>
	public enum Ease { Linear, OutQuad, InBack, OutBack }

	/// <summary>
	/// DOTween also has FastBeyond360 and WorldAxisAdd; only these two modes exist here.
	/// </summary>
	public enum RotateMode { Fast, LocalAxisAdd }

	public delegate void TweenCallback();

	public class Tween {
		internal object target;
		internal float duration, delay, time, overshoot = 1.70158f;
		internal Ease ease = Ease.OutQuad;
		internal Func<Action<float>> start;
		internal Action<float> apply;
		internal TweenCallback onComplete;

		internal float Eased(float t) {
			float s = overshoot;
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.InBack: return t * t * ((s + 1) * t - s);
				case Ease.OutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				default: return t * (2 - t);
			}
		}
	}

	public class Tweener : Tween {}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease, float overshoot = 1.70158f) where T : Tween {
			t.ease = ease;
			t.overshoot = overshoot;
			return t;
		}

		public static T SetDelay<T>(this T t, float delay) where T : Tween {
			t.delay = delay;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
			t.onComplete = action;
			return t;
		}
	}

	public static class DOTween {
		internal static List<Tween> tweens = new List<Tween>();

		public static int Kill(object target) {
			return tweens.RemoveAll(t => t.target == target);
		}

		internal static void Clear() { tweens.Clear(); }

		/// start runs when the delay is over: it reads the start value and returns the setter for an eased 0..1.
		internal static Tweener To(object target, float duration, Func<Action<float>> start) {
			Tweener t = new Tweener { target = target, duration = duration, start = start };
			tweens.Add(t);
			return t;
		}

		internal static void Step(float dt) {
			foreach (Tween t in tweens.ToArray()) {
				if (!tweens.Contains(t)) continue;
				if (t.target is UnityEngine.Object o && o == null) {
					tweens.Remove(t);
					continue;
				}
				t.time += dt;
				if (t.time < t.delay) continue;
				if (t.apply == null) t.apply = t.start();
				float p = t.duration > 0 ? Math.Min(1, (t.time - t.delay) / t.duration) : 1;
				t.apply(t.Eased(p));
				if (p < 1) continue;
				tweens.Remove(t);
				try {
					if (t.onComplete != null) t.onComplete();
				} catch (Exception e) {
					Debug.Log("Exception: " + e);
				}
			}
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOFade(this Graphic target, float endValue, float duration) {
			return DOTween.To(target, duration, () => {
				float s = target.color.a;
				return p => {
					Color c = target.color;
					c.a = s + (endValue - s) * p;
					target.color = c;
				};
			});
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			return DOTween.To(target, duration, () => {
				Vector3 s = target.localScale;
				return p => target.localScale = s + (Vector3.one * endValue - s) * p;
			});
		}

		public static Tweener DOScaleY(this Transform target, float endValue, float duration) {
			return DOTween.To(target, duration, () => {
				float s = target.localScale.y;
				return p => {
					Vector3 v = target.localScale;
					v.y = s + (endValue - s) * p;
					target.localScale = v;
				};
			});
		}

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration) {
			return DOTween.To(target, duration, () => {
				Vector3 s = target.anchoredPosition;
				return p => target.anchoredPosition = s + ((Vector3)endValue - s) * p;
			});
		}

		/// LocalAxisAdd adds endValue to the local euler angles; Fast turns them to endValue.
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
			return DOTween.To(target, duration, () => {
				Vector3 s = target.localEulerAngles;
				// Fast here subtracts the angles without wrapping, so going from 350 to 10 degrees
				// turns back by 340, while DOTween's Fast takes the short 20-degree way.
				Vector3 d = mode == RotateMode.LocalAxisAdd ? endValue : endValue - s;
				return p => target.localEulerAngles = s + d * p;
			});
		}
	}
}
