// Stands in for Unity's legacy Animation: clips play over game time, send their events as messages and stop at their length.
using System.Collections.Generic;

namespace UnityEngine {
	/// <summary>
	/// Unity's events can also carry parameters; these two fields are all this stub has.
	/// </summary>
	public class AnimationEvent {
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object {
		public float length;
		internal List<AnimationEvent> events = new List<AnimationEvent>();

		public void AddEvent(AnimationEvent evt) { events.Add(evt); }
	}

	public class Animation : Behaviour {
		private static List<Animation> _playing = new List<Animation>();

		/// <summary>
		/// This stub never reads it, while Unity plays the default clip on start when it is set.
		/// </summary>
		public bool playAutomatically = true;
		[SerializeField] private List<AnimationClip> _clips = new List<AnimationClip>();
		[SerializeField] private List<string> _names = new List<string>();
		private AnimationClip _clip;
		private float _time;

		public bool isPlaying => _clip != null;

		public void AddClip(AnimationClip clip, string newName) {
			_clips.Add(clip);
			_names.Add(newName);
		}

		public bool Play(string animation) {
			int i = _names.IndexOf(animation);
			if (i < 0) return false;
			_clip = _clips[i];
			_time = 0;
			if (!_playing.Contains(this)) _playing.Add(this);
			return true;
		}

		public void Stop() { _clip = null; }

		internal static void StepAll(float dt) {
			foreach (Animation anim in _playing.ToArray()) {
				if (anim == null || anim._clip == null) _playing.Remove(anim);
				else if (anim.enabled && anim.gameObject.activeInHierarchy) anim.Step(dt);
			}
		}

		private void Step(float dt) {
			AnimationClip clip = _clip;
			float from = _time;
			_time += dt;
			bool end = _time >= clip.length;
			foreach (AnimationEvent evt in clip.events.ToArray()) {
				if (evt.time >= from && (evt.time < _time || end)) gameObject.SendMessage(evt.functionName);
				if (_clip != clip) return;
			}
			if (end) _clip = null;
		}
	}
}
