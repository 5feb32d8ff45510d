/*
 * Builds a shuffled nine-slot layout of colour indices, where level is the number of distinct
 * colours used.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

internal class Board
{
  private int? selectedIndex;

  public int[] TheBoard;
  private int BoardSize = 9;

  public Board()
  {
    InitializeBoard();
  }

  private void InitializeBoard()
  {
    TheBoard = new int[BoardSize];
  }

  /*Setting up the board*/
  public void SetupBoard(int level)
  {
    // A level outside 1..8 leaves TheBoard as it was.
    if ((level < 1) || (level > 8))
      return; // An invalid number of boxes

    List<int> Baseboard = new List<int>();
    for (int n = 0; n < level; n++)
      Baseboard.Add(n);

    List<int> board = new List<int>();

    for (int n = 0; n < Baseboard.Count; n++)
      board.Add(Baseboard[n]);

    // The remaining slots get random colours below level, so every colour 0..level-1 appears at
    // least once; level 3 gives 0, 1 and 2 plus six random picks from 0..2.
    for (int n = Baseboard.Count; n < BoardSize; n++)
    {
      board.Add(UnityEngine.Random.Range(0, Baseboard.Count));
    }

    // Each slot takes a random remaining entry, which shuffles the list.
    for (int n = 0; n < BoardSize; n++)
    {
      int i = UnityEngine.Random.Range(0, board.Count);
      TheBoard[n] = board[i];
      board.RemoveAt(i);
    }
  }
}
