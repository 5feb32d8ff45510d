/*
 * Checks Board.SetupBoard and FastAction on their own, without running any frames.
 */
using System;
using TMPro;
using Xunit;

// The stand-in world is static, as Unity's is, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RuleTests
{
  [Fact]
  public void SetupBoardUsesEveryColourOfTheLevelAndKeepsTheBoardOutsideOneToEight()
  {
    Board board = new Board();
    for (int level = 1; level <= 8; level++)
    {
      // Each level from 1 to 8 must use every colour from 0 to level - 1 on the nine boxes, and no
      // other colour.
      board.SetupBoard(level);
      Assert.Equal(9, board.TheBoard.Length);
      for (int colour = 0; colour < level; colour++)
        Assert.Contains(colour, board.TheBoard);
      Assert.All(board.TheBoard, colour => Assert.InRange(colour, 0, level - 1));
    }
    int[] kept = (int[])board.TheBoard.Clone();
    // Levels 0 and 9 must leave the previous board as it was.
    board.SetupBoard(0);
    board.SetupBoard(9);
    Assert.Equal(kept, board.TheBoard);
  }

  [Fact]
  public void FastActionCallsOnceEachInOrderAndStopsWhenTheCalledNodeIsRemoved()
  {
    FastAction actions = new FastAction();
    string calls = "";
    Action a = () => calls += "a";
    Action b = () => calls += "b";
    Action self = null;
    self = () => { calls += "s"; actions.Remove(self); };
    actions.Add(a);
    actions.Add(b);
    actions.Add(a);
    // Although a was added twice, this call gives "ab": each action runs once, in the order it was
    // first added.
    actions.Call();
    actions.Remove(a);
    actions.Remove(b);
    actions.Add(self);
    actions.Add(b);
    // The self action removes itself while it is being called, so this call stops after "s" and b
    // waits for the next call.
    actions.Call();
    actions.Call();
    Assert.Equal("ab" + "s" + "b", calls);
  }
}
