// Stand-in for the Unity engine's clock, input, random numbers and physics queries.
using System.Collections.Generic;

namespace UnityEngine
{
  public static class Time
  {
    public static float time;
    public static float deltaTime;
    public static float timeScale = 1;
  }

  /// <summary>
  /// The host sets the keys, the left click and the mouse position for the next frame; the keys and
  /// the click last that one frame.
  /// </summary>
  public static class Input
  {
    public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    public static bool mouseDown;
    public static Vector3 mousePosition;

    public static bool GetKey(KeyCode key)
    {
      return keys.Contains(key);
    }

    public static bool GetKeyDown(KeyCode key)
    {
      return keys.Contains(key);
    }

    public static bool GetMouseButtonDown(int button)
    {
      return button == 0 && mouseDown;
    }
  }

  public static class Random
  {
    static System.Random random = new System.Random();

    // The maximum is exclusive.
    public static int Range(int min, int max)
    {
      return random.Next(min, max);
    }

    public static float Range(float min, float max)
    {
      return min + (float)random.NextDouble() * (max - min);
    }
  }

  public static class Physics
  {
    // The nearest enabled collider of an active scene object that the ray meets within the distance.
    public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
    {
      hit = new RaycastHit();
      foreach (Collider collider in Colliders())
      {
        float? distance = collider.Hit(ray);
        if (distance <= maxDistance)
        {
          maxDistance = distance.Value;
          hit.transform = collider.transform;
        }
      }
      return hit.transform != null;
    }

    internal static List<Collider> Colliders()
    {
      return GameObject.InScene<Collider>().FindAll(c => c.enabled);
    }
  }
}
