// Stand-in for Unity's UI (UnityEngine.UI): texts, images and buttons, drawn nowhere.
using System;

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	// CrossFadeAlpha moves the alpha to its target over the duration, in scaled time.
	public class Image : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
		float target, speed;

		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale) {
			target = alpha;
			speed = duration > 0 ? Math.Abs (alpha - color.a) / duration : float.MaxValue;
		}

		void Update () {
			float step = speed * Time.deltaTime;
			color.a = Math.Abs (target - color.a) <= step ? target : color.a + Math.Sign (target - color.a) * step;
		}
	}

	public class RawImage : Behaviour {
		public Texture texture;
	}

	public class Slider : Behaviour { }

	// The scene wires a click to its handler's method, as the editor's OnClick list does.
	public class Button : Behaviour {
		public Action onClick;
	}
}
