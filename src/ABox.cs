/*
 * Drives one box through a small state machine that Update reads every frame. VOID idles, CLICKED
 * spins and squashes the box, and REMOVE plays the removal sound and effect once. REMOVING then
 * keeps the box hidden until Restart puts it back to its starting look.
 */
using UnityEngine;

internal class ABox : MonoBehaviour
{
  [HideInInspector]
  internal BOXSTATE state;

  // Use this for initialization
  void Start()
  {
    Restart();
  }

  // Update is called once per frame
  void Update()
  {
    switch (state)
    {
      case BOXSTATE.RESTART:
        this.Restart();
        break;
      case BOXSTATE.VOID:
        break;
      case BOXSTATE.CLICKED:
        PlayClickedAnimation();
        break;
      case BOXSTATE.REMOVE:
        this.Remove();
        break;
      case BOXSTATE.REMOVING:
        this.Removing();
        break;
      default:
        break;
    }
  }

  private float? removingTime;

  private void Removing()
  {
    if (removingTime== null)
    {
      removingTime = Time.time;
    }
    
    transform.GetComponent<Renderer>().enabled = false;
  }

  private void PlayClickedAnimation()
  {
    // While selected, the box turns 500 degrees per second around Y and is narrowed to 0.75 in x
    // and z; Restart undoes both.
    transform.Rotate(0,Time.deltaTime * 500, 0);
    transform.localScale = new Vector3(0.75f, 1, 0.75f);
  }

  public int colorIndex { get; set; }

  /*Setting everything to starting values*/
  internal void Restart()
  {
    state = BOXSTATE.VOID;
    transform.eulerAngles = new Vector3(0, 0, 0);
    transform.localScale = new Vector3(1, 1, 1);
    removingTime = null;
    transform.GetComponent<Renderer>().enabled = true;
    transform.GetComponent<Collider>().enabled = true;
  }

  internal void Clicked()
  {
    state = BOXSTATE.CLICKED;
  }

  public GameObject removalEffect;
  private Vector3 audioPosition;

  internal void Remove()
  {
    // The collider is disabled first, so a removed box can no longer be clicked or hit the player.
    transform.GetComponent<Collider>().enabled = false;

    audioPosition = transform.position;
    audioPosition.z = -8;
    AudioSource.PlayClipAtPoint(boxRemovalSound, audioPosition);

    GameObject effect = Instantiate(removalEffect);
    effect.transform.position = transform.position;
    Destroy(effect, 1);

    // Because the state moves on to REMOVING, the sound and effect fire only once when Remove runs
    // from the REMOVE case in Update.
    state = BOXSTATE.REMOVING;
  }
  public AudioClip boxRemovalSound;
}
