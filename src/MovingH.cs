/// <summary>
/// The horizontal direction of the player's current step.
/// </summary>
public enum MovingH
{
  NO,
  LEFT,
  RIGHT
}
