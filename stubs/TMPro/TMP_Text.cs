// Stand-in for TextMeshPro's TMP_Text and TextMeshProUGUI: a UI text that holds its string, colour and size. No mesh
// is built; the preferred size is worked out from the text when it is read (see GetPreferredValues).
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Text : MaskableGraphic
    {
        // A plain font: every glyph advances half the font size, a line is 1.2 font sizes tall.
        const float Advance = 0.5f;
        const float LineHeight = 1.2f;
        static readonly Regex s_Tags = new Regex("<[^>]*>");

        public string text = "";
        /// <summary>Set by views; the preferred size is measured with it.</summary>
        public float fontSize = 36f;
        public bool enableWordWrapping = true;

        public void SetText(string sourceText) { text = sourceText ?? ""; }

        /// <summary>Nothing to build: the sizes are measured when read.</summary>
        public void ForceMeshUpdate() { }

        /// <summary>The width the text takes on one line per paragraph, and the height it takes when wrapped at the
        /// rect's width (rich-text tags do not count).</summary>
        public Vector2 GetPreferredValues()
        {
            string plain = s_Tags.Replace(text ?? "", "");
            if (plain.Length == 0) return Vector2.zero;
            float glyph = fontSize * Advance;
            string[] paragraphs = plain.Replace("\r", "").Split('\n');
            float limit = enableWordWrapping && rectTransform != null && rectTransform.rect.width > 0f ? rectTransform.rect.width : float.MaxValue;
            float width = 0f;
            int lines = 0;
            foreach (string paragraph in paragraphs)
            {
                width = Mathf.Max(width, paragraph.Length * glyph);
                lines += WrappedLines(paragraph, glyph, limit);
            }
            return new Vector2(width, lines * fontSize * LineHeight);
        }

        static int WrappedLines(string paragraph, float glyph, float limit)
        {
            int lines = 1;
            float used = 0f;
            foreach (string word in paragraph.Split(' '))
            {
                float w = word.Length * glyph;
                float needed = used > 0f ? used + glyph + w : w;
                if (used > 0f && needed > limit)
                {
                    lines++;
                    used = w;
                }
                else used = needed;
                // A word longer than the line breaks across lines.
                while (used > limit && limit >= glyph)
                {
                    lines++;
                    used -= Mathf.Floor(limit / glyph) * glyph;
                }
            }
            return lines;
        }
    }

    public class TextMeshProUGUI : TMP_Text { }
}
