// A stand-in for the Unity engine (it is not the engine): the immediate-mode GUI, drawn as data.
// Each frame's calls are kept in GUI.drawn, which stands in for the screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { LowerLeft, MiddleCenter }

	public class GUIStyle
	{
		public string name;
		public TextAnchor alignment;
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUISkin : Object
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin;
		public static Color color = Color.white;
		public static List<string> drawn = new List<string>();
		static Stack<Rect> groups = new Stack<Rect>();

		internal static void BeginFrame() {
			drawn.Clear();
			groups.Clear();
		}

		public static void DrawTexture(Rect position, Texture image) { drawn.Add("[" + (image ? image.name : "") + "]"); }
		public static void Label(Rect position, string text) { drawn.Add(text); }
		/// <summary>
		/// The style is ignored here, unlike Unity, which draws the label with it.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
		public static void Box(Rect position, string text) { drawn.Add("box(" + text + ")"); }
		public static void BeginGroup(Rect position) { groups.Push(position); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) {
			drawn.Add("box(" + text + ")");
			groups.Push(position);
		}
		public static void EndGroup() { groups.Pop(); }

		// True in the frame that the mouse is pressed inside it; GUI y runs down from the top of the screen.
		public static bool Button(Rect position, string text) {
			foreach (Rect g in groups) {
				position.x += g.x;
				position.y += g.y;
			}
			float x = position.x + position.width / 2, y = Screen.height - position.y - position.height / 2;
			drawn.Add("button(" + text + " at " + x + " " + y + ")");
			Vector3 mouse = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && mouse.x >= position.x && mouse.x <= position.x + position.width
				&& Screen.height - mouse.y >= position.y && Screen.height - mouse.y <= position.y + position.height;
		}
	}
}
