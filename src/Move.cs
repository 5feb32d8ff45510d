/*
 * Moves the player in x and y from W, A, S and D. Each press starts a move of about one unit along
 * that axis, clamped to the range -1 to 1, and the two axes run on their own, so diagonal moves
 * are possible. Each axis keeps a direction and how much of its current move is left. UpdateMove
 * must run every frame with the same transform, and ResetPosition returns the player to the centre
 * at z -10.
 */
using UnityEngine;

public class Move
{
  private MovingV directionV;
  private MovingH directionH;
  private Vector3 position;
  /// <summary>
  /// This is the distance left in the current move on each axis; it is 1 at rest.
  /// </summary>
  private float moveLeftV, moveLeftH;
  public float movementSpeed = 3.5f;

  public Move(Transform transform)
  {
    ResetPosition(transform);
  }

  public void ResetPosition(Transform transform)
  {

    transform.position = new Vector3(0, 0, -10);
    directionH = MovingH.NO;
    directionV = MovingV.NO;
    moveLeftV = 1;
    moveLeftH = 1;

  }

  internal void UpdateMove(Transform transform)
  {
    if (Input.GetKey(KeyCode.A))
    {
      if (directionH == MovingH.RIGHT)
      {
        // Reversing mid-move swaps the distance left for the distance already covered, so the
        // player goes back to where the move began: 0.7 left after 0.3 travelled becomes 0.3.
        moveLeftH = 1.0f - moveLeftH;
      }
      directionH = MovingH.LEFT;
    }   
    // When A and D are both held, D is checked last and wins for that frame.
    if (Input.GetKey(KeyCode.D))
    {
      if (directionH == MovingH.LEFT)
      {
        moveLeftH = 1.0f - moveLeftH;
      }
      directionH = MovingH.RIGHT;
    }
    if (Input.GetKey(KeyCode.W))
    {
      if (directionV == MovingV.DOWN)
      {
        moveLeftV = 1.0f - moveLeftV;
      }
      directionV = MovingV.UP;
    }  
    if (Input.GetKey(KeyCode.S))
    {
      if (directionV == MovingV.UP)
      {
        moveLeftV = 1.0f - moveLeftV;
      }
      directionV = MovingV.DOWN;
    }  
    switch (directionV)
    {
      case MovingV.UP:
        if (moveLeftV > 0)
        {
          Vector3 npos = transform.position;
          npos.y += movementSpeed * Time.deltaTime;
          // A move ends when this budget drops to zero or the position would pass the bound;
          // either way the budget resets to 1 and the axis stops.
          moveLeftV -= movementSpeed * Time.deltaTime;
          // The clamp keeps the player inside -1 to 1 even when one frame's step overshoots.
          if (npos.y > 1f)
          {
            npos.y = 1f;
            moveLeftV = 1;
            directionV = MovingV.NO;
          }
          transform.position = npos;
        }
        else
        {
          moveLeftV = 1;
          directionV = MovingV.NO;
        }
        break;
      case MovingV.DOWN:
        if (moveLeftV > 0)
        {
          Vector3 npos = transform.position;
          npos.y -= movementSpeed * Time.deltaTime;
          moveLeftV -= movementSpeed * Time.deltaTime;
          if (npos.y < -1f)
          {
            npos.y = -1f;
            moveLeftV = 1;
            directionV = MovingV.NO;
          }
          transform.position = npos;
        }
        else
        {
          moveLeftV = 1;
          directionV = MovingV.NO;
        }
        break;
    }
    switch (directionH)
    {
      case MovingH.LEFT:
        if (moveLeftH > 0)
        {
          Vector3 npos = transform.position;
          npos.x -= movementSpeed * Time.deltaTime;
          // The horizontal axis follows the same budget-and-clamp rules as the vertical one.
          moveLeftH -= movementSpeed * Time.deltaTime;
          if (npos.x < -1f)
          {
            npos.x = -1f;
            moveLeftH = 1;
            directionH = MovingH.NO;
          }
          transform.position = npos;
        }
        else
        {
          moveLeftH = 1;
          directionH = MovingH.NO;
        }
        break;
      case MovingH.RIGHT:
        if (moveLeftH > 0)
        {
          Vector3 npos = transform.position;
          npos.x += movementSpeed * Time.deltaTime;
          moveLeftH -= movementSpeed * Time.deltaTime;
          if (npos.x > 1f)
          {
            npos.x = 1f;
            moveLeftH = 1;
            directionH = MovingH.NO;
          }
          transform.position = npos;
        }
        else
        {
          moveLeftH = 1;
          directionH = MovingH.NO;
        }
        break;
    }
  }
}
