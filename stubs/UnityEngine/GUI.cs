// Stand-in for the Unity engine: the immediate-mode GUI. Nothing is drawn; each OnGUI pass is
// recorded in order, and a button answers the host's click.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.white;
	}

	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public Font font;
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle { name = "label" };
		public Font font;
	}

	/// <summary>One thing an OnGUI pass drew: a texture, a label or a button.</summary>
	public sealed class GUIItem
	{
		public string kind;
		/// <summary>The texture's name, the label's text, or the button's GUIStyle name.</summary>
		public string text;
		/// <summary>The button style's background texture, if it has one.</summary>
		public string background;
		public Rect rect;
		public bool disabled;
	}

	public static class GUI
	{
		public static bool enabled = true;
		public static GUISkin skin = new GUISkin();

		internal static List<GUIItem> drawn = new List<GUIItem>();
		/// <summary>Where the host clicks this frame, in GUI coordinates; null once a button took it.</summary>
		internal static Vector2? click;

		static void Add(string kind, string text, Rect r)
		{
			drawn.Add(new GUIItem { kind = kind, text = text, rect = r });
		}

		public static void DrawTexture(Rect position, Texture image) { Add("texture", image == null ? "(none)" : image.name, position); }
		public static void Label(Rect position, string text) { Add("label", text, position); }
		public static void Label(Rect position, string text, GUIStyle style) { Add("label", text, position); }
		public static void Label(Rect position, Texture image) { Add("label", image == null ? "(none)" : image.name, position); }

		/// <summary>True in the frame in which the host clicks inside it while GUI.enabled is true.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(new GUIItem
			{
				kind = "button",
				text = style.name,
				background = style.normal.background == null ? null : style.normal.background.name,
				rect = position,
				disabled = !enabled
			});
			if (enabled && click.HasValue && position.Contains(click.Value))
			{
				click = null;
				return true;
			}
			return false;
		}
	}
}
