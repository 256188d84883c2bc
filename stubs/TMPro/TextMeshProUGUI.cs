// Stand-in for TextMeshPro's UI text: keeps its text and colour, draws nothing.
using UnityEngine;

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
        public Color color = Color.white;
    }
}
