// Stands in for UnityEngine.Events (UnityEvent, UnityAction) and the pointer handlers of UnityEngine.EventSystems.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase {
		internal List<Delegate> calls = new List<Delegate>();

		public void RemoveAllListeners() { calls.Clear(); }
	}

	public class UnityEvent : UnityEventBase {
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void RemoveListener(UnityAction call) { calls.RemoveAll(call.Equals); }
		public void Invoke() {
			foreach (UnityAction call in calls.ToArray()) call();
		}
	}

	public class UnityEvent<T0> : UnityEventBase {
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		/// A listener without the argument, as the editor lets one wire.
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke(T0 arg0) {
			foreach (Delegate call in calls.ToArray()) {
				if (call is UnityAction action) action();
				else ((UnityAction<T0>)call)(arg0);
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>
	/// This is empty here, while Unity's pointer event data carries the position, the button and
	/// the pressed object.
	/// </summary>
	public class PointerEventData {}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}
