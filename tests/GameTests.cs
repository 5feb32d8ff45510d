using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test builds the example's scene in a new world, runs its first frame (Start), and plays
/// as the example does: input for the next frame, then frames.
/// </summary>
public class GameTests
{
  Scene scene;
  GameController game;
  StringWriter output = new StringWriter();

  public GameTests()
  {
    // Output is redirected before anything plays, and it keeps accumulating for the rest of the
    // test.
    Console.SetOut(output);
    scene = new Scene();
    game = scene.game;
    Host.Frame();
  }

  void Frames(int count)
  {
    for (int i = 0; i < count; i++)
      Host.Frame();
  }

  void Play()
  {
    game.InitGame();
    Host.Frame();
  }

  void Key(KeyCode key)
  {
    Input.keys.Add(key);
    Host.Frame();
  }

  void Click(int box)
  {
    scene.Click(box);
    Host.Frame();
  }

  // A power-up that meets the player.
  void PickUp()
  {
    // The clone runs one frame first, so its Start has already placed it in a random lane before
    // it is moved onto the player; the frames that follow let the trigger check see the overlap.
    GameObject powerUp = UnityEngine.Object.Instantiate(game.powerUpPrefab);
    Host.Frame();
    powerUp.transform.position = game.transform.position;
    Frames(2);
  }

  ABox Box(int n)
  {
    return game.boxes[n].GetComponent<ABox>();
  }

  bool Removed(int n)
  {
    return !game.boxes[n].GetComponent<Renderer>().enabled;
  }

  int Score
  {
    // The score is the number after the last space, so "Best : 00012  Score : 00345" gives 345.
    get { return int.Parse(game.scoreText.text.Substring(game.scoreText.text.LastIndexOf(' ') + 1)); }
  }

  float Depth
  {
    get { return game.BoxHolder.transform.position.z; }
  }

  string[] Popups()
  {
    return GameObject.FindGameObjectsWithTag("Popup").Select(popup => popup.GetComponent<TextMeshProUGUI>().text).ToArray();
  }

  [Fact]
  public void StartIsIdleAndPlayStartsLevelOneAtZeroKeepingTheBestScore()
  {
    Frames(10);
    Assert.True(game.playButton.activeSelf);
    Assert.Equal(60, Depth);
    Play();
    Assert.False(game.playButton.activeSelf);
    // At level one the board holds only colour 0, so any two clicks make a match.
    Click(0);
    Click(1);
    int best = Score;
    Play();
    // The best score survives the new round and is padded to five digits, while the score restarts
    // at zero.
    Assert.Equal("Best : " + best.ToString("00000") + "  Score : 00000", game.scoreText.text);
    Assert.Equal("01", game.levelIndicatorText.text);
  }

  [Fact]
  public void KeysMoveOneStepStopAtTheEdgeAndTurnBackToWhereTheStepBegan()
  {
    Play();
    Key(KeyCode.D);
    Frames(20);
    Assert.Equal(1, game.transform.position.x);
    Key(KeyCode.D);
    Frames(20);
    Assert.Equal(1, game.transform.position.x);
    Key(KeyCode.S);
    Frames(5);
    Key(KeyCode.W);
    Frames(20);
    // Reversing five frames into the step brings the player back near y = 0 rather than one row
    // down.
    Assert.InRange(game.transform.position.y, -0.001f, 0.06f);
  }

  [Fact]
  public void MatchesScoreByDepthLevelAndMultiplierAndMismatchesMoveTheSelection()
  {
    Play();
    Click(0);
    float depth = Depth;
    Click(1);
    Assert.True(Removed(0) && Removed(1));
    // With depth 58.5 read after the first click, this is (int)(1 * 68.5 * 1) + 500 = 568.
    Assert.Equal((int)(1 * (depth + 10) * 1) + 500, Score);
    Click(3);
    Click(4);
    Assert.Contains("X2", Popups());

    // Box 5 is given colour 1 so that 5 and 6 cannot match; afterwards 5 must be unselected, 6
    // selected, and neither removed.
    Box(5).colorIndex = 1;
    Click(5);
    Click(6);
    Click(6);
    Assert.Equal(BOXSTATE.VOID, Box(5).state);
    Assert.Equal(BOXSTATE.CLICKED, Box(6).state);
    Assert.False(Removed(5) || Removed(6));
  }

  [Fact]
  public void BoxesThatPassStartTheNextLevelWithMoreColoursAndSpeedAndMultiplierOne()
  {
    Play();
    // Only two boxes are cleared, so the others are left to pass the player, which ends the level.
    Click(4);
    Click(0);
    for (int i = 0; i < 450 && game.levelIndicatorText.text == "01"; i++)
      Host.Frame();
    Assert.Equal("02", game.levelIndicatorText.text);
    Assert.Equal(new[] { 0, 1 }, Enumerable.Range(0, 9).Select(n => Box(n).colorIndex).Distinct().OrderBy(c => c));
    Assert.Equal(60, Depth);
    Host.Frame();
    // In one 1/60 s frame the boxes move 11/60 closer, that is 11 units a second.
    Assert.Equal(60 - 11f / 60, Depth, 3);

    // With nine boxes and two colours, at least two share a colour, so both searches find a box.
    int first = Enumerable.Range(0, 9).First(a => Enumerable.Range(a + 1, 8 - a).Any(b => Box(b).colorIndex == Box(a).colorIndex));
    int second = Enumerable.Range(first + 1, 8 - first).First(b => Box(b).colorIndex == Box(first).colorIndex);
    // A power-up in front of a box would take the click.
    foreach (GameObject powerUp in GameObject.FindGameObjectsWithTag("PowerUp"))
      UnityEngine.Object.DestroyImmediate(powerUp);
    int before = Score;
    Click(first);
    float depth = Depth;
    Click(second);
    // Level two doubles the depth term of the same formula.
    Assert.Equal((int)(2 * (depth + 10) * 1) + 500, Score - before);
  }

  [Fact]
  public void FlyingIntoABoxEndsTheRound()
  {
    Play();
    // With no input, the player stays in the middle lane until the boxes reach it.
    Frames(450);
    Assert.Contains("sound SFXCrash", output.ToString());
    Assert.Equal(0.75f, Time.timeScale);
    Assert.True(game.playButton.activeSelf);
  }

  [Fact]
  public void PowerUpsSpawnAreStoredUpToThreeAndSpaceRemovesEveryBox()
  {
    Play();
    Click(4);
    Click(0);
    for (int i = 0; i < 600 && GameObject.FindGameObjectsWithTag("PowerUp").Length == 0; i++)
      Host.Frame();
    Assert.NotEmpty(GameObject.FindGameObjectsWithTag("PowerUp"));

    PickUp();
    PickUp();
    int before = Score;
    PickUp();
    // The third pick-up is expected to add 1000 to the score.
    Assert.Equal(before + 1000, Score);
    Assert.All(game.powerUpIndicator, indicator => Assert.True(indicator.activeSelf));
    Key(KeyCode.Space);
    // Space spends one stored power-up, leaving two indicators lit.
    Assert.Equal(2, game.powerUpIndicator.Count(indicator => indicator.activeSelf));
    Assert.All(Enumerable.Range(0, 9), n => Assert.True(Removed(n)));
  }

  [Fact]
  public void TheSixthPopupReusesTheFirstOfFiveAndPopupsHideAgain()
  {
    for (int i = 1; i <= 6; i++)
      game.indicatorController.SetIndicatorText("m" + i);
    // Popups are listed in the order their clones were made, so m6 stands where m1 was.
    Assert.Equal(new[] { "m6", "m2", "m3", "m4", "m5" }, Popups());
    // 61 frames pass the one-second show time at 60 frames a second.
    Frames(61);
    Assert.Empty(Popups());
  }

  [Fact]
  public void PassingTenThousandPlaysItsSoundOncePerRound()
  {
    for (int round = 1; round <= 2; round++)
    {
      Play();
      for (int i = 0; i < 14; i++)
        PickUp();
      Assert.True(Score > 10000);
      // The output accumulates across rounds, so the count equals the round number only if each
      // round plays the sound once.
      Assert.Equal(round, output.ToString().Split('\n').Count(line => line == "sound SFX10000"));
    }
  }

  [Fact]
  public void TheHighScoreTableShowsItsRowsBestFirstWhileIdle()
  {
    string path = Path.GetTempFileName();
    // The table-42 row is filtered out, and "bob b" keeps its space because each line is split
    // into at most three parts.
    File.WriteAllText(path, "199387 12345 ann\n42 99999 other\n199387 678 bob b\n199387 99000 cy\n");
    Environment.SetEnvironmentVariable("GAMEJOLT_SCORES", path);
    scene = new Scene();
    game = scene.game;
    Host.Frame();
    // The variable is cleared only after the first frame, which is when the table is read.
    Environment.SetEnvironmentVariable("GAMEJOLT_SCORES", null);
    File.Delete(path);
    Assert.True(game.highScoreText.transform.parent.gameObject.activeSelf);
    // Rows are numbered from 00, with each score padded to eight digits, best first.
    Assert.Equal("00 - 00099000 - cy\n01 - 00012345 - ann\n02 - 00000678 - bob b\n", game.highScoreText.text);
    Play();
    Assert.False(game.highScoreText.transform.parent.gameObject.activeSelf);
  }

  [Fact]
  public void FadeoutMovesAlphaOverTimeAndThePlayButtonLabelTogglesColour()
  {
    GameObject effect = new GameObject("Effect");
    effect.AddComponent<Renderer>();
    Fadeout fadeout = effect.AddComponent<Fadeout>();
    fadeout.overTime = 0.5f;
    Frames(15);
    // Fifteen frames make 0.25 s, half of overTime, so alpha is expected to be halfway at 0.5.
    Assert.Equal(0.5f, effect.GetComponent<Renderer>().material.color.a, 3);

    // Enter and Exit set the label colour at once, with no frame needed.
    scene.playToggle.Enter();
    Assert.Equal(scene.playToggle.enterColor, scene.playToggle.TMPText.color);
    scene.playToggle.Exit();
    Assert.Equal(scene.playToggle.exitColor, scene.playToggle.TMPText.color);
  }
}
