// Stand-in for TextMeshPro's UI text: it holds the text and its colour, with no rendering.
using UnityEngine;

namespace TMPro
{
  public class TextMeshProUGUI : Component
  {
    public string text = "";
    public Color color = new Color(1, 1, 1);
  }
}
