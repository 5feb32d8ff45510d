/*
 * Builds a fresh world in which the player object carries the camera and GameController, nine
 * boxes hang under BoxHolder, and the removal effect, popup and power-up are prefabs kept out of
 * the scene so that only their clones update and show. Host.NewWorld runs first to clear the
 * static world left by an earlier Scene. Click only sets input, which the next Host.Frame
 * consumes.
 */
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Builds the game's scene in a new world, as the Unity scene holds it, with every public field of
/// GameController set. Art and sound are named blank placeholders.
/// </summary>
public class Scene
{
  public GameController game;
  public TMPColorToggle playToggle;

  public Scene()
  {
    Host.NewWorld();
    GameObject player = new GameObject("Player");
    // The collider box is the transform's position and scale, so the player fills half a unit in
    // each direction.
    player.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    player.AddComponent<Collider>();
    // The camera is the player's child, so rays cast from it start at the player's depth.
    new GameObject("Camera").AddComponent<Camera>().transform.SetParent(player.transform);
    game = player.AddComponent<GameController>();
    game.Walls = new GameObject("Walls");
    game.BoxHolder = new GameObject("BoxHolder");

    // The effect is made an asset before its components are added; only its clones run Fadeout.
    GameObject effect = Host.Asset(new GameObject("RemovalEffect"));
    effect.AddComponent<Renderer>();
    effect.AddComponent<Fadeout>();
    // Box N is in row N/3 from the top and column N%3 from the left.
    for (int n = 0; n < game.boxes.Length; n++)
    {
      GameObject box = new GameObject("Box" + n) { tag = "Box" };
      // The box is parented before it is placed, so its local position is relative to BoxHolder
      // and moving the holder in z moves all nine boxes. For example, n = 5 gives x = 5 % 3 - 1 =
      // 1 and y = 1 - 5 / 3 = 0.
      box.transform.SetParent(game.BoxHolder.transform);
      box.transform.position = new Vector3(n % 3 - 1, 1 - n / 3, 0);
      box.AddComponent<Renderer>();
      box.AddComponent<Collider>();
      ABox aBox = box.AddComponent<ABox>();
      aBox.removalEffect = effect;
      aBox.boxRemovalSound = new AudioClip { name = "BoxRemoval" };
      game.boxes[n] = box;
    }
    new GameObject("AudioController").AddComponent<AudioController>();

    // Instantiate copies activeSelf, so popup clones also start hidden.
    GameObject popup = Host.Asset(new GameObject("Popup") { tag = "Popup" });
    popup.SetActive(false);
    popup.AddComponent<TextMeshProUGUI>();
    game.indicatorController = new GameObject("IndicatorController").AddComponent<IndicatorController>();
    // The field holds a component, so instantiating it clones the popup's whole object and returns
    // the clone's script.
    game.indicatorController.Multiplyerprefab = popup.AddComponent<MultiplyerIndicatorScript>();

    // Power-ups start at the boxes' starting depth.
    game.powerUpPrefab = Host.Asset(new GameObject("PowerUp") { tag = "PowerUp" });
    game.powerUpPrefab.transform.position = new Vector3(0, 0, 60);
    game.powerUpPrefab.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    game.powerUpPrefab.AddComponent<PowerUpScript>();
    game.powerUpPrefab.AddComponent<Renderer>();
    game.powerUpPrefab.AddComponent<Collider>();

    game.scoreText = Text("ScoreText", null);
    game.speedIndicatorText = Text("SpeedText", null);
    game.levelIndicatorText = Text("LevelText", null);
    game.speedIndicatorMask = new GameObject("SpeedBar").AddComponent<RectTransform>();
    game.powerUpIndicator = new GameObject[3];
    for (int i = 0; i < game.powerUpIndicator.Length; i++)
      game.powerUpIndicator[i] = new GameObject("PowerUpIndicator" + i);
    // The high-score panel is this text's parent; the example and the tests read the panel's
    // activeSelf to tell whether the table shows.
    game.highScoreText = Text("HighScoreText", new GameObject("HighScorePanel"));
    game.informationText = new GameObject("InformationText");
    game.playButton = new GameObject("PlayButton");
    playToggle = game.playButton.AddComponent<TMPColorToggle>();
    playToggle.TMPText = Text("PlayLabel", game.playButton);
    playToggle.enterColor = new Color(1, 0.8f, 0);
    playToggle.exitColor = new Color(1, 1, 1);

    for (int i = 0; i < game.textures.Length; i++)
      game.textures[i] = new Texture { name = "Texture" + i };
    // Each AudioClip field gets a clip named after the field, so a sound prints as its field name,
    // such as "sound SFXCrash".
    foreach (FieldInfo field in typeof(GameController).GetFields())
      if (field.FieldType == typeof(AudioClip))
        field.SetValue(game, new AudioClip { name = field.Name });
  }

  // A left click on box N in the next frame, as the host feeds it.
  public void Click(int box)
  {
    Input.mouseDown = true;
    // The camera's ray starts at this x and y and runs along +z, so it meets the nearest collider
    // in the box's lane, which can be a power-up in front of the box.
    Input.mousePosition = game.boxes[box].transform.position;
  }

  static TextMeshProUGUI Text(string name, GameObject parent)
  {
    TextMeshProUGUI text = new GameObject(name).AddComponent<TextMeshProUGUI>();
    // A null parent leaves the text at the top level.
    text.transform.SetParent(parent?.transform);
    return text;
  }
}
