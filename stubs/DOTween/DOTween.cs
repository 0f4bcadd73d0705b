// A small working replacement of DOTween (DG.Tweening), which NuGet does not serve: linear tweens
// of float, Vector2 and Color, and sequences of them, driven by Time.deltaTime each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
	public delegate void TweenCallback();

	public class Tween {
		internal float duration;

		internal virtual void Begin() {
		}

		internal virtual void Goto(float elapsed) {
		}
	}

	/// <summary>
	/// Reads its start value from the getter when it begins, and ends on exactly its end value.
	/// </summary>
	public class Tweener : Tween {
		readonly Action begin;
		readonly Action<float> apply;

		internal Tweener(float duration, Action begin, Action<float> apply) {
			this.duration = duration;
			this.begin = begin;
			this.apply = apply;
		}

		internal override void Begin() { begin(); }

		internal override void Goto(float elapsed) { apply(duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f); }
	}

	/// <summary>
	/// Append places a tween at the end of all so far, Join at the start of the tween added last,
	/// AppendInterval adds to the end, and AppendCallback runs once at the end so far.
	/// </summary>
	public class Sequence : Tween {
		class Step {
			public float start;
			public Tween tween;
			public TweenCallback callback;
			public bool begun, done;
		}

		readonly List<Step> steps = new List<Step>();
		float lastStart;
		internal readonly float startTime = Time.time;

		public Sequence Append(Tween t) { return Add(duration, t, null); }

		public Sequence Join(Tween t) { return Add(lastStart, t, null); }

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		public Sequence AppendCallback(TweenCallback callback) { return Add(duration, null, callback); }

		Sequence Add(float start, Tween tween, TweenCallback callback) {
			steps.Add(new Step { start = start, tween = tween, callback = callback });
			if (tween != null) {
				lastStart = start;
				duration = Math.Max(duration, start + tween.duration);
			}
			return this;
		}

		internal bool complete { get { return steps.TrueForAll(s => s.done); } }

		internal override void Goto(float elapsed) {
			foreach (Step s in steps) {
				if (s.done || elapsed < s.start) continue;
				if (s.callback != null) {
					s.done = true;
					s.callback();
					continue;
				}
				s.done = elapsed >= s.start + s.tween.duration;
				if (!s.begun) {
					s.begun = true;
					s.tween.Begin();
				}
				s.tween.Goto(elapsed - s.start);
			}
		}
	}

	public static class DOTween {
		static readonly List<Sequence> sequences = new List<Sequence>();
		static Updater updater;

		/// <summary>
		/// Puts the sequences forward each frame, from the frame after the one that made them.
		/// </summary>
		class Updater : MonoBehaviour {
			void Update() {
				foreach (Sequence s in sequences.ToArray()) {
					if (Time.time <= s.startTime) continue;
					s.Goto(Time.time - s.startTime);
					if (s.complete) sequences.Remove(s);
				}
			}
		}

		public static Sequence Sequence() {
			if (updater == null) updater = new GameObject("[DOTween]").AddComponent<Updater>();
			Sequence s = new Sequence();
			sequences.Add(s);
			return s;
		}

		/// <summary>
		/// Stops every sequence and forgets the updater, for a host that clears the scene.
		/// </summary>
		public static void KillAll() {
			sequences.Clear();
			updater = null;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
			return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		public static Tweener To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration) {
			return Make(getter, setter, endValue, duration, (a, b, t) => a + (b - a) * t);
		}

		public static Tweener To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration) {
			return Make(getter, setter, endValue, duration, (a, b, t) => new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t));
		}

		static Tweener Make<T>(DOGetter<T> getter, DOSetter<T> setter, T endValue, float duration, Func<T, T, float, T> lerp) {
			T from = default(T);
			return new Tweener(duration, () => from = getter(), t => setter(t >= 1f ? endValue : lerp(from, endValue, t)));
		}
	}

	public static class ShortcutExtensions {
		public static Tweener DOOrthoSize(this Camera target, float endValue, float duration) {
			return DOTween.To(() => target.orthographicSize, x => target.orthographicSize = x, endValue, duration);
		}
	}
}
