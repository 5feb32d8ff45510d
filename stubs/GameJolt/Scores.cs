// Stand-in for Game Jolt's score service, a game's score server that is not rebuilt here. The
// tables are read from the text file that the environment variable GAMEJOLT_SCORES names, a line
// each: table id, score and player name, separated by spaces.
using System;
using System.IO;
using System.Linq;
using GameJolt.API.Objects;

namespace GameJolt.API
{
  public static class Scores
  {
    // Calls back with the table's best scores, best first, at most limit; no file is an empty table.
    public static void Get(Action<Score[]> callback, int table, int limit)
    {
      string path = Environment.GetEnvironmentVariable("GAMEJOLT_SCORES");
      string[] lines = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
      callback(lines.Select(line => line.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries))
        .Where(row => row.Length == 3 && row[0] == table.ToString() && int.TryParse(row[1], out _))
        .Select(row => new Score { Value = int.Parse(row[1]), PlayerName = row[2].Trim() })
        .OrderByDescending(score => score.Value).Take(limit).ToArray());
    }
  }
}
