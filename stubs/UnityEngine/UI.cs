// Stands in for UnityEngine.UI: Graphic, Text, Image, Button, Slider.
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
		private Tween _crossFade;

		public RectTransform rectTransform => transform as RectTransform;

		/// Moves color to targetColor over duration (alpha kept unless useAlpha); a new call replaces the running one.
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) {
			// ignoreTimeScale is unused here. The fade also writes color itself, whereas Unity's
			// CrossFadeColor tints the CanvasRenderer and leaves Graphic.color as it was.
			DOTween.tweens.Remove(_crossFade);
			_crossFade = DOTween.To(this, duration, () => {
				Color start = color;
				return p => {
					Color c = Color.Lerp(start, targetColor, p);
					if (!useAlpha) c.a = color.a;
					color = c;
				};
			}).SetEase(Ease.Linear);
		}
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Image : Graphic {
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : MonoBehaviour, IPointerClickHandler {
		public class ButtonClickedEvent : UnityEvent {}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;

		public Button() {}

		public virtual void OnPointerClick(PointerEventData eventData) {
			if (interactable && enabled && gameObject.activeInHierarchy) onClick.Invoke();
		}
	}

	public class Slider : MonoBehaviour {
		[SerializeField] private float m_Value;
		public UnityEvent<float> onValueChanged = new UnityEvent<float>();

		/// Clamped to 0..1; a change raises onValueChanged.
		public float value {
			get { return m_Value; }
			set {
				value = Mathf.Clamp01(value);
				if (m_Value == value) return;
				m_Value = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}
