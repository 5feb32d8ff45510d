using UnityEngine;

/// <summary>
/// Plays the sound effects through one AudioSource on its own object.
/// </summary>
public class AudioController : MonoBehaviour
{
  public static AudioController Instance;
  private AudioSource source;

  void Start()
  {
    Instance = this;
    source = gameObject.AddComponent<AudioSource>();
  }

  public void Play(AudioClip clip, float volume)
  {
    source.PlayOneShot(clip, volume);
  }
}
