// The start: does what the Unity host does. It builds the scene, runs frames, turns typed commands
// into the play button's events, keys and clicks, and prints what the screen shows after each.
using System;
using System.Linq;
using TMPro;
using UnityEngine;

// The first frame runs Start on every behaviour, so the first printout shows the state after
// setup.
Scene scene = new Scene();
GameController game = scene.game;
Host.Frame();
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
  string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
  // The argument is taken only when the line has exactly two words; otherwise it is empty and the
  // key, click and wait branches below cannot match.
  string argument = words.Length == 2 ? words[1] : "";
  // Every accepted command except wait advances one frame.
  int frames = 1;
  if (line == "play")
    game.InitGame();
  else if (line == "hover")
    scene.playToggle.Enter();
  else if (line == "leave")
    scene.playToggle.Exit();
  else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(argument, true, out KeyCode key) && key.ToString().Equals(argument, StringComparison.OrdinalIgnoreCase))
    Input.keys.Add(key);
  else if (words.Length == 2 && words[0] == "click" && int.TryParse(argument, out int n) && n >= 0 && n < game.boxes.Length)
    scene.Click(n);
  else if (!(words.Length == 2 && words[0] == "wait" && int.TryParse(argument, out frames)))
    continue;
  // The key or click set above lasts only the first of these frames, since Host.Frame clears input
  // at its end; "wait 0" prints without advancing.
  for (int i = 0; i < frames; i++)
    Host.Frame();
  Print();
}

void Print()
{
  Console.WriteLine(game.scoreText.text + "   level " + game.levelIndicatorText.text + "   speed " + game.speedIndicatorText.text + "   bar " + game.speedIndicatorMask.sizeDelta.x.ToString("0.0"));
  if (game.playButton.activeSelf)
  {
    Color label = scene.playToggle.TMPText.color;
    Console.WriteLine("play button (label colour " + label.r + "," + label.g + "," + label.b + ")");
  }
  Console.WriteLine("power-ups " + game.powerUpIndicator.Count(indicator => indicator.activeSelf));
  // The table counts as shown while its parent panel is active; its text already ends each row
  // with a newline, hence Write.
  if (game.highScoreText.transform.parent.gameObject.activeSelf)
    Console.Write("high scores\n" + game.highScoreText.text);
  // FindGameObjectsWithTag gives only active scene objects, so hidden popups and the prefab asset
  // are not listed.
  foreach (GameObject popup in GameObject.FindGameObjectsWithTag("Popup"))
    Console.WriteLine("popup " + popup.GetComponent<TextMeshProUGUI>().text.Replace("\r\n", " "));
  Console.WriteLine("boxes at depth " + game.BoxHolder.transform.position.z.ToString("0.0") + " (colour, [selected], . removed)");
  // Box N sits at row N/3, so Skip(row * 3).Take(3) gives one row of the 3x3 grid.
  for (int row = 0; row < 3; row++)
    Console.WriteLine(string.Concat(game.boxes.Skip(row * 3).Take(3).Select(box => Box(box.GetComponent<ABox>()))));
  Console.WriteLine("player " + XY(game.transform.position));
  foreach (GameObject powerUp in GameObject.FindGameObjectsWithTag("PowerUp"))
    Console.WriteLine("power-up " + XY(powerUp.transform.position) + " at depth " + powerUp.transform.position.z.ToString("0.0"));
  Console.WriteLine();
}

string Box(ABox box)
{
  // A box whose renderer is disabled counts as removed.
  if (!box.GetComponent<Renderer>().enabled)
    return "  . ";
  // Both forms are four characters wide, such as "  2 " and " [2]", so the columns line up.
  return box.state == BOXSTATE.CLICKED ? " [" + box.colorIndex + "]" : "  " + box.colorIndex + " ";
}

string XY(Vector3 position)
{
  // "0.##" drops trailing zeros: 1 prints as "1", 0.5 as "0.5", 0.333 as "0.33".
  return position.x.ToString("0.##") + "," + position.y.ToString("0.##");
}
