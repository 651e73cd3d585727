// Stand-in for TextMesh Pro's UI text (nothing is drawn here): it keeps the text and font size the game sets; colour and RectTransform come from Graphic.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] private string m_Text = string.Empty;
        [SerializeField] private float m_FontSize = 36f;

        public string text
        {
            get { return m_Text; }
            // This stub only stores the text, whereas TextMesh Pro also rebuilds its mesh.
            set { m_Text = value; }
        }

        public float fontSize
        {
            get { return m_FontSize; }
            set { m_FontSize = value; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
