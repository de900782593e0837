// Stand-in for TMPro.TMP_Text and TextMeshProUGUI: holds the text and its style as set; preferred size is estimated from text length and font size.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        private string _text = "";

        public virtual string text
        {
            get { return _text; }
            set { _text = value ?? ""; }
        }

        public TMP_FontAsset font { get; set; }
        public Material fontMaterial { get; set; }
        public float fontSize { get; set; } = 36f;
        public TextAlignmentOptions alignment { get; set; } = TextAlignmentOptions.TopLeft;
        public TextOverflowModes overflowMode { get; set; } = TextOverflowModes.Overflow;
        public bool enableWordWrapping { get; set; } = true;
        public bool enableVertexGradient { get; set; }
        public VertexGradient colorGradient { get; set; }

        /// <summary>Text with rich-text tags removed, as it would be shown.</summary>
        public string ShownText
        {
            get { return StripTags(_text); }
        }

        /// <summary>Width of the longest line: about 0.55 of the font size per character.</summary>
        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (string line in ShownText.Split('\n')) longest = Math.Max(longest, line.Length);
                return longest * fontSize * 0.55f;
            }
        }

        /// <summary>Line count (explicit breaks, plus wrapping at the rect width when wrapping is on) times 1.2 of the font size.</summary>
        public float preferredHeight
        {
            get
            {
                float width = rectTransform.sizeDelta.x;
                float charWidth = fontSize * 0.55f;
                int lines = 0;
                foreach (string line in ShownText.Split('\n'))
                {
                    if (enableWordWrapping && width > 0 && charWidth > 0)
                    {
                        int perLine = Math.Max(1, (int)(width / charWidth));
                        lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
                    }
                    else lines++;
                }
                return lines * fontSize * 1.2f;
            }
        }

        private static string StripTags(string s)
        {
            if (s.IndexOf('<') < 0) return s;
            var sb = new System.Text.StringBuilder();
            bool inTag = false;
            foreach (char c in s)
            {
                if (c == '<') inTag = true;
                else if (c == '>' && inTag) inTag = false;
                else if (!inTag) sb.Append(c);
            }
            return sb.ToString();
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
