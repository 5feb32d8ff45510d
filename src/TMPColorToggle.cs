/*
 * Sets a TextMeshPro label to enterColor when Enter is called and to exitColor when Exit is
 * called.
 */
using TMPro;
using UnityEngine;

public class TMPColorToggle : MonoBehaviour
{
  public TextMeshProUGUI TMPText;

  public Color enterColor;
  public Color exitColor;




  public void Enter()
  {
    TMPText.color = enterColor;
  }

  public void Exit()
  {
    TMPText.color = exitColor;
  }
}
