/*
 * Fades the renderer's material alpha in a straight line from alphaStart toward alphaEnd over
 * overTime seconds.
 */
using UnityEngine;

public class Fadeout : MonoBehaviour
{
  private float alpha;

  private float deltaAlpha;

  public float alphaStart = 1.0f;

  public float alphaEnd;

  public float overTime = 1.0f;

  // Use this for initialization
  void Start()
  {
    alpha = alphaStart;

    // The rate is fixed once here; going from 1 to 0 over 1 second gives -1 per second.
    deltaAlpha = ((alphaEnd - alphaStart) / overTime);
  }

  // Update is called once per frame
  void Update()
  {
    alpha += deltaAlpha * Time.deltaTime;

    Color color = transform.GetComponent<Renderer>().material.color;
    color.a = alpha;
    transform.GetComponent<Renderer>().material.color = color;
  }
}
