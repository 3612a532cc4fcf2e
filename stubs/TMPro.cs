// Stand-in for the TextMesh Pro asset (TMPro): text components that hold their text and colour.
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(1f, 1f, 1f, 1f);

        public void SetText(string sourceText) {
            text = sourceText;
        }

        /// <summary>
        /// Fills {0}, {1}, ... of the format with the numbers.
        /// </summary>
        public void SetText(string format, params float[] numbers) {
            text = string.Format(CultureInfo.InvariantCulture, format, numbers.Cast<object>().ToArray());
        }
    }

    public class TextMeshPro : TMP_Text
    {
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
