// Stand-in for Game Jolt's score service, a game's score server that is not rebuilt here.
namespace GameJolt.API.Objects
{
  public class Score
  {
    public int Value;
    public string PlayerName;
  }
}
