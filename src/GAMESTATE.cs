/// <summary>
/// Whether a round is being played, or the game waits for the play button.
/// </summary>
public enum GAMESTATE
{
  PLAYING,
  DEAD
}
