using TMPro;
using UnityEngine;

/// <summary>
/// A popup, such as "X2", that shows its text for a moment and then hides itself.
/// </summary>
public class MultiplyerIndicatorScript : MonoBehaviour
{
  public float showTime = 1.0f;
  private float hideTime;

  public void SetText(string text)
  {
    GetComponent<TextMeshProUGUI>().text = text;
    hideTime = Time.time + showTime;
    gameObject.SetActive(true);
  }

  void Update()
  {
    if (Time.time > hideTime)
      gameObject.SetActive(false);
  }
}
