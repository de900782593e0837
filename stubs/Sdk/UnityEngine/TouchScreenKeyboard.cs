// Stand-in for UnityEngine.TouchScreenKeyboard: Open makes the one open keyboard; the host finishes it with a text (Host.FinishKeyboard).
namespace UnityEngine
{
    public class TouchScreenKeyboard
    {
        public enum Status
        {
            Visible,
            Done,
            Canceled,
            LostFocus
        }

        /// <summary>The keyboard the last Open returned, until it is finished.</summary>
        public static TouchScreenKeyboard Current { get; private set; }

        public string text { get; set; }
        public Status status { get; set; }
        public int characterLimit { get; set; }
        public bool active { get; set; }
        public TouchScreenKeyboardType type { get; private set; }

        private TouchScreenKeyboard(string text, TouchScreenKeyboardType type)
        {
            this.text = text ?? "";
            this.type = type;
            status = Status.Visible;
            active = true;
        }

        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection = true,
            bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "", int characterLimit = 0)
        {
            Current = new TouchScreenKeyboard(text, keyboardType) { characterLimit = characterLimit };
            return Current;
        }

        /// <summary>Ends the open keyboard as typed: Done with the text (cut to characterLimit), or Canceled when text is null.</summary>
        internal static bool Finish(string typed)
        {
            TouchScreenKeyboard k = Current;
            if (k == null) return false;
            if (typed == null)
            {
                k.status = Status.Canceled;
            }
            else
            {
                if (k.characterLimit > 0 && typed.Length > k.characterLimit) typed = typed.Substring(0, k.characterLimit);
                k.text = typed;
                k.status = Status.Done;
            }
            k.active = false;
            Current = null;
            return true;
        }
    }

    public enum TouchScreenKeyboardType
    {
        Default = 0
    }
}
