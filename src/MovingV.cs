/// <summary>
/// The vertical direction of the player's current step.
/// </summary>
public enum MovingV
{
  NO,
  UP,
  DOWN
}
