// Stand-in for the part of the Unity player that runs the scene: the host builds a world, marks
// its prefabs as assets, and runs it one frame at a time.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
  public static class Host
  {
    static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void NewWorld()
    {
      GameObject.scene.Clear();
      Object.destroying.Clear();
      started.Clear();
      touching.Clear();
      Time.time = 0;
      Time.timeScale = 1;
      Input.keys.Clear();
      Input.mouseDown = false;
    }

    // An asset, such as a prefab, is not in the scene: only its clones are.
    public static GameObject Asset(GameObject go)
    {
      GameObject.scene.Remove(go);
      return go;
    }

    /// <summary>
    /// Runs one frame at 60 frames a second: Start for new behaviours, Update for every behaviour
    /// of an active object, OnTriggerEnter for colliders that begin to overlap, then the destroys
    /// that are due. The keys and the click of the frame clear after it.
    /// </summary>
    public static void Frame()
    {
      Time.deltaTime = Time.timeScale / 60;
      Time.time += Time.deltaTime;
      List<MonoBehaviour> behaviours = GameObject.InScene<MonoBehaviour>();
      foreach (MonoBehaviour behaviour in behaviours)
        if (started.Add(behaviour))
          Send(behaviour, "Start");
      foreach (MonoBehaviour behaviour in behaviours)
        if (behaviour.gameObject.activeSelf && GameObject.scene.Contains(behaviour.gameObject))
          Send(behaviour, "Update");
      List<Collider> colliders = Physics.Colliders();
      HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
      for (int i = 0; i < colliders.Count; i++)
        for (int j = i + 1; j < colliders.Count; j++)
          if (colliders[i].Overlaps(colliders[j]) && now.Add((colliders[i], colliders[j])) && !touching.Contains((colliders[i], colliders[j])))
            foreach ((Collider self, Collider other) in new[] { (colliders[i], colliders[j]), (colliders[j], colliders[i]) })
              foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                Send(behaviour, "OnTriggerEnter", other);
      touching = now;
      foreach ((GameObject go, float time) in Object.destroying)
        if (time <= Time.time)
          GameObject.scene.Remove(go);
      Object.destroying.RemoveAll(d => d.Item2 <= Time.time);
      Input.keys.Clear();
      Input.mouseDown = false;
    }

    // Messages are found by name, as Unity finds them; a behaviour without the method is passed over.
    static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
      MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (method != null)
        method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
  }
}
