/// <summary>
/// The states a box goes through; ABox.Update acts on each.
/// </summary>
public enum BOXSTATE
{
  RESTART,
  VOID,
  CLICKED,
  REMOVE,
  REMOVING
}
