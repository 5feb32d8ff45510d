using UnityEngine;

/// <summary>
/// A power-up in one of the nine lanes. It flies toward the player at the speed GameController
/// gives it, and is gone once it has passed the player.
/// </summary>
public class PowerUpScript : MonoBehaviour
{
  public float speed;

  void Start()
  {
    // A random lane of the 3x3 grid, at the prefab's depth.
    transform.position = new Vector3(Random.Range(-1, 2), Random.Range(-1, 2), transform.position.z);
  }

  void Update()
  {
    Vector3 temp = transform.position;
    temp.z -= speed * Time.deltaTime;
    transform.position = temp;
    // The player flies at depth -10.
    if (temp.z < -11)
      Destroy(gameObject);
  }
}
