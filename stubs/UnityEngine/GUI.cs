// A stand-in for the Unity engine's immediate-mode GUI: it draws nothing, but records what each
// frame drew and answers a button with the tap queued for that frame.
namespace UnityEngine {
	public static class Screen {
		public const int width = 960, height = 640;
	}

	public class Texture2D {
		public string name;
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin {
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		public static int depth;
		public static GUISkin skin;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void Box(Rect position, string text, GUIStyle style) {
			Draw(style.name, position);
		}

		// A tap is used by the first button it falls in.
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect placed = Draw(style.name, position);
			if (Engine.tap == null || !placed.Contains(Engine.tap.Value))
				return false;
			Engine.tap = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture2D image) {
			Draw(image.name, position);
		}

		// Places the rect on the screen as the matrix does, before its turn, which is noted.
		static Rect Draw(string name, Rect r) {
			Rect placed = new Rect(matrix.position.x + r.x * matrix.scale.x, matrix.position.y + r.y * matrix.scale.y, r.width * matrix.scale.x, r.height * matrix.scale.y);
			Engine.drawn.Add(string.Format("{0} {1:0},{2:0} {3:0}x{4:0}", name, placed.x, placed.y, placed.width, placed.height) + (matrix.turn == 0 ? "" : string.Format(" turned {0:0}", matrix.turn)));
			return placed;
		}
	}
}
