using System.Text;

namespace ui.layout.windows.chat {
	/// <summary>
	/// Cleans text typed for the chat: control characters become spaces, characters outside the
	/// basic plane (emoji) are dropped, and the ends are trimmed.
	/// </summary>
	public static class Letters {
		public static string Filter(string text) {
			if (string.IsNullOrEmpty(text)) return string.Empty;
			var sb = new StringBuilder(text.Length);
			foreach (var c in text) {
				if (char.IsSurrogate(c)) continue;
				sb.Append(char.IsControl(c) ? ' ' : c);
			}
			return sb.ToString().Trim();
		}
	}
}
