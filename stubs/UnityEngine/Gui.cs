// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUILayout, GUIStyle). Nothing is drawn:
// each frame's controls are recorded in order so the host can print the screen. A click goes to
// the first enabled button, toggle or grid entry with its text; a slider is set by its order.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TextAnchor { MiddleLeft, MiddleCenter, LowerRight }

	public class RectOffset {
		public int top;
	}

	public class GUIStyleState {
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle {
		public int fontSize;
		public TextAnchor alignment;
		public bool wordWrap;
		public float fixedWidth;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public RectOffset padding = new RectOffset();
	}

	/// <summary>One control drawn in a frame: its kind, its text or texture name, its state.</summary>
	public class GUIControl {
		public string kind, text, state;
		public bool enabled;
	}

	public static class GUI {
		public static GUISkin skin;
		public static bool enabled = true;
		public static List<GUIControl> drawn = new List<GUIControl>();
		/// <summary>Set by the host; the control that takes the click clears it.</summary>
		public static string click;
		/// <summary>Set by the host: the slider of this number in the next frame, counted from 1, returns slideValue.</summary>
		public static int slideNumber;
		public static float slideValue;
		private static int sliders;

		internal static void BeginFrame() {
			drawn = new List<GUIControl>();
			sliders = 0;
		}

		internal static void Record(string kind, string text, string state = null) {
			drawn.Add(new GUIControl { kind = kind, text = text, state = state, enabled = enabled });
		}

		internal static bool Take(string text) {
			if (!enabled || click == null || click != text)
				return false;
			click = null;
			return true;
		}

		public static void Label(Rect position, string text) { Record("label", text); }
		public static void Label(Rect position, string text, GUIStyle style) { Record("label", text); }
		public static void Box(Rect position, string text) { Record("box", text); }
		public static void Box(Rect position, string text, GUIStyle style) { Record("box", text); }
		public static void DrawTexture(Rect position, Texture image) { Record("texture", image == null ? "none" : image.name); }
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }

		public static bool Button(Rect position, string text) {
			bool taken = Take(text);
			Record("button", text);
			return taken;
		}

		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }

		public static bool Toggle(Rect position, bool value, string text) {
			if (Take(text))
				value = !value;
			Record("toggle", text, value ? "on" : "off");
			return value;
		}

		internal static float Slider(float value) {
			if (++sliders == slideNumber && enabled) {
				value = slideValue;
				slideNumber = 0;
			}
			Record("slider", "#" + sliders, value.ToString("F2"));
			return value;
		}

		internal static int SelectionGrid(int selected, string[] texts) {
			for (int i = 0; i < texts.Length; i++)
				if (Take(texts[i]))
					selected = i;
			Record("grid", string.Join("|", texts), texts[selected]);
			return selected;
		}
	}

	public static class GUILayout {
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { }
		public static void EndHorizontal() { }
		public static void Space(float pixels) { }
		public static void Label(string text) { GUI.Label(default(Rect), text); }
		public static void Label(string text, GUIStyle style) { GUI.Label(default(Rect), text); }
		public static bool Button(string text) { return GUI.Button(default(Rect), text); }
		public static bool Toggle(bool value, string text) { return GUI.Toggle(default(Rect), value, text); }
		public static float HorizontalSlider(float value, float leftValue, float rightValue) { return GUI.Slider(value); }
		public static int SelectionGrid(int selected, string[] texts, int xCount) { return GUI.SelectionGrid(selected, texts); }
	}
}
