// Stand-in for the Unity engine's objects and components: plain C# objects that hold names,
// positions and state, with no rendering. Only the members that the game, the example and the
// tests call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Object
  {
    public string name;
    internal static List<(GameObject, float)> destroying = new List<(GameObject, float)>();

    /// <summary>
    /// Clones a prefab, or a component's object, into the scene with copies of its components, and
    /// returns the clone or the clone's component. Children are not cloned.
    /// </summary>
    public static T Instantiate<T>(T original) where T : Object
    {
      GameObject source = original as GameObject ?? (original as Component).gameObject;
      GameObject copy = new GameObject(source.name + "(Clone)");
      copy.tag = source.tag;
      copy.SetActive(source.activeSelf);
      copy.components.Clear();
      foreach (Component component in source.components)
      {
        Component clone = (Component)component.MemberwiseClone();
        clone.gameObject = copy;
        copy.components.Add(clone);
      }
      copy.transform = copy.GetComponent<Transform>();
      copy.transform.parent = null;
      return (T)(original is GameObject ? copy : (Object)copy.GetComponent(original.GetType()));
    }

    /// <summary>
    /// Takes the object out of the scene at the end of the frame, or once the delay has passed.
    /// </summary>
    public static void Destroy(Object obj, float t = 0)
    {
      destroying.Add(((GameObject)obj, Time.time + t));
    }

    public static void DestroyImmediate(Object obj)
    {
      GameObject.scene.Remove((GameObject)obj);
    }
  }

  public class Component : Object
  {
    public GameObject gameObject { get; internal set; }
    public Transform transform { get { return gameObject.transform; } }
    public string tag { get { return gameObject.tag; } }

    public T GetComponent<T>()
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component
  {
  }

  public class GameObject : Object
  {
    // The scene: every object that is not an asset, in the order it was made.
    internal static List<GameObject> scene = new List<GameObject>();
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name = "GameObject")
    {
      this.name = name;
      transform = AddComponent<Transform>();
      scene.Add(this);
    }

    public GameObject gameObject { get { return this; } }

    public void SetActive(bool value)
    {
      activeSelf = value;
    }

    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      return component;
    }

    public T GetComponent<T>()
    {
      return components.OfType<T>().FirstOrDefault();
    }

    public Component GetComponent(Type type)
    {
      return components.Find(type.IsInstanceOfType);
    }

    // The components of type T on active scene objects.
    internal static List<T> InScene<T>()
    {
      return scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<T>()).ToList();
    }

    public static GameObject[] FindGameObjectsWithTag(string tag)
    {
      return scene.Where(go => go.activeSelf && go.tag == tag).ToArray();
    }
  }

  /// <summary>
  /// Position is the parent's plus the local one; rotation is kept but not applied to children.
  /// </summary>
  public class Transform : Component
  {
    public Vector3 localPosition;
    public Vector3 eulerAngles;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Transform parent;

    public Vector3 position
    {
      get { return parent == null ? localPosition : parent.position + localPosition; }
      set { localPosition = parent == null ? value : value - parent.position; }
    }

    public void Rotate(float x, float y, float z)
    {
      eulerAngles = eulerAngles + new Vector3(x, y, z);
    }

    public void SetParent(Transform newParent)
    {
      Vector3 keep = position;
      parent = newParent;
      position = keep;
    }
  }

  public class RectTransform : Transform
  {
    public Vector2 sizeDelta;
  }

  public class Renderer : Component
  {
    public bool enabled = true;
    public Material material = new Material();
  }

  public class Material : Object
  {
    public Color color = new Color(1, 1, 1);
    public Texture mainTexture;

    public void SetTexture(string name, Texture value)
    {
      mainTexture = value;
    }
  }

  /// <summary>
  /// A box collider: its box is the transform's position and localScale.
  /// </summary>
  public class Collider : Component
  {
    public bool enabled = true;

    internal bool Overlaps(Collider other)
    {
      for (int i = 0; i < 3; i++)
      {
        float apart = Math.Abs(transform.position[i] - other.transform.position[i]) * 2;
        if (apart >= Math.Abs(transform.localScale[i]) + Math.Abs(other.transform.localScale[i]))
          return false;
      }
      return true;
    }

    // The distance along the ray to where it enters the box; null when it misses or starts inside.
    internal float? Hit(Ray ray)
    {
      float enter = 0, exit = float.MaxValue;
      for (int i = 0; i < 3; i++)
      {
        float low = transform.position[i] - Math.Abs(transform.localScale[i]) / 2;
        float high = low + Math.Abs(transform.localScale[i]);
        float origin = ray.origin[i], direction = ray.direction[i];
        if (direction == 0)
        {
          if (origin <= low || origin >= high)
            return null;
          continue;
        }
        float toLow = (low - origin) / direction, toHigh = (high - origin) / direction;
        enter = Math.Max(enter, Math.Min(toLow, toHigh));
        exit = Math.Min(exit, Math.Max(toLow, toHigh));
      }
      return enter > 0 && enter <= exit ? enter : null;
    }
  }

  /// <summary>
  /// Screen x,y are world x,y, and the camera looks down +z.
  /// </summary>
  public class Camera : Component
  {
    public static Camera main
    {
      get { return GameObject.scene.Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
    }

    public Ray ScreenPointToRay(Vector3 screenPoint)
    {
      return new Ray(new Vector3(screenPoint.x, screenPoint.y, transform.position.z), new Vector3(0, 0, 1));
    }
  }

  /// <summary>
  /// There is no audio device: a clip that starts playing prints one line, sound NAME.
  /// </summary>
  public class AudioSource : Component
  {
    public float volume = 1;
    public AudioClip clip;
    public bool loop;
    public float pitch = 1;

    public void Play()
    {
      Console.WriteLine("sound " + clip.name);
    }

    public void PlayOneShot(AudioClip oneShot, float volumeScale)
    {
      Console.WriteLine("sound " + oneShot.name);
    }

    public static void PlayClipAtPoint(AudioClip oneShot, Vector3 position)
    {
      Console.WriteLine("sound " + oneShot.name);
    }
  }

  // Art and sound are named blank placeholders.
  public class AudioClip : Object
  {
  }

  public class Texture : Object
  {
  }

  public class HideInInspector : Attribute
  {
  }
}
