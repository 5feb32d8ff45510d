/*
 * Keeps a pool of five indicator instances under this object and reuses them in turn, so a sixth
 * message overwrites the first.
 */
using UnityEngine;

public class IndicatorController : MonoBehaviour
{
  public MultiplyerIndicatorScript Multiplyerprefab;
  private MultiplyerIndicatorScript[] indicators;
  private int currentIndex;
  private int maxIndicators=5;
  // Use this for initialization
  void Start()
  {
    indicators = new MultiplyerIndicatorScript[maxIndicators];

    for (int i = 0; i < maxIndicators; i++)
    {
      MultiplyerIndicatorScript mis = GameObject.Instantiate(Multiplyerprefab);
      mis.transform.SetParent(transform);
      indicators[i] = mis;
    }
  }

  public void SetIndicatorText(string str)
  {
    // The index wraps before use, so it stays between 0 and 4.
    if (currentIndex >= maxIndicators)
    {
      currentIndex = 0;
    }
    indicators[currentIndex].SetText(str);
    currentIndex++;
  }
}
