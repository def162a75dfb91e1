// Stand-in for DOTween, a small working replacement: a tween moves its value linearly over game time,
// frame by frame (the engine's loop steps it), and calls OnComplete when it ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening {
	public delegate void TweenCallback();

	public enum Ease { Linear }

	public class Tween {
		internal static List<Tween> running = new List<Tween>();
		internal float duration, elapsed;
		internal Action<float> apply;
		internal TweenCallback onComplete;
		internal static void Step(float delta) {
			foreach (Tween t in running.ToList()) {
				t.elapsed += delta;
				t.apply(Math.Min(t.elapsed / t.duration, 1));
				if (t.elapsed < t.duration) continue;
				running.Remove(t);
				t.onComplete?.Invoke();
			}
		}
	}

	public class Tweener : Tween { }

	public static class ShortcutExtensions {
		/// <summary>
		/// Every tween here runs linearly, while DOTween eases with OutQuad unless told otherwise;
		/// DOScale here also starts all axes from the x scale.
		/// </summary>
		static Tweener To(float duration, Action<float> apply) {
			Tweener t = new Tweener { duration = duration, apply = apply };
			Tween.running.Add(t);
			return t;
		}
		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration) {
			float from = target.localPosition.y;
			return To(duration, p => target.localPosition = new Vector3(target.localPosition.x, from + (endValue - from) * p, target.localPosition.z));
		}
		public static Tweener DOScale(this Transform target, float endValue, float duration) {
			float from = target.localScale.x;
			return To(duration, p => { float s = from + (endValue - from) * p; target.localScale = new Vector3(s, s, s); });
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T t, Ease ease) where T : Tween { return t; }
		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
	}
}
