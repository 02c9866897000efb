// A plain stand-in for the Unity 3 engine API: immediate-mode GUI, recorded as text lines for the host.
namespace UnityEngine
{
	public class GUISkin : Object
	{
	}

	// Calls made in OnGUI go to Engine.GuiDrawn; a Button is pressed when Engine.ClickPoint lies in its Rect.
	public static class GUI
	{
		public static GUISkin skin;

		static string Show(Texture a_texture)
		{
			return a_texture == null ? "(none)" : a_texture.name;
		}

		public static bool Button(Rect a_rect, string a_text)
		{
			Engine.GuiDrawn.Add("Button " + a_rect + " " + a_text);
			return Engine.ClickPoint.HasValue && a_rect.Contains(Engine.ClickPoint.Value);
		}

		public static bool Button(Rect a_rect, Texture a_texture)
		{
			return Button(a_rect, Show(a_texture));
		}

		public static void Label(Rect a_rect, string a_text)
		{
			Engine.GuiDrawn.Add("Label " + a_rect + " " + a_text);
		}

		public static void Label(Rect a_rect, Texture a_texture)
		{
			Label(a_rect, Show(a_texture));
		}

		public static void DrawTexture(Rect a_rect, Texture a_texture)
		{
			Engine.GuiDrawn.Add("DrawTexture " + a_rect + " " + Show(a_texture));
		}
	}
}
