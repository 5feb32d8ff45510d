/*
 * Runs the game loop. While playing, each frame handles clicks and movement, scrolls the walls and
 * a row of nine boxes toward the player, and starts a new level with more colours and higher speed
 * once the boxes pass behind. Matching two boxes of the same colour removes them and scores by
 * level, remaining distance and a per-level multiplier; running into a box ends the run. Power-ups
 * spawn at random intervals, up to three can be stored, and spending one clears the row. InitGame
 * resets all state before play, and high scores come from a Game Jolt table through Scores.Get.
 */
using GameJolt.API;
using GameJolt.API.Objects;
using TMPro;
using UnityEngine;

public class GameController : MonoBehaviour
{
  /// <summary>
  /// Identifies the online score table; both fetches use it.
  /// </summary>
  const int GAMEJOLTHIGHSCORELISTID = 199387;

  private GAMESTATE CurrentGameState; // Are we dead or playing?
  public RectTransform speedIndicatorMask;
  public TextMeshProUGUI levelIndicatorText;
  public TextMeshProUGUI speedIndicatorText;
  public GameObject[] powerUpIndicator;
  public TextMeshProUGUI highScoreText;
  public TextMeshProUGUI scoreText;
  public GameObject informationText;
  public GameObject playButton;
  public GameObject[] boxes = new GameObject[9];
  private GameObject firstClicked; // The first box the user has clicked on to find a match
  public GameObject Walls;
  public GameObject BoxHolder;
  public IndicatorController indicatorController;
  public Texture[] textures = new Texture[8];
  private int powerUpCount;
  private Board board;
  private Move move;
  public GameObject powerUpPrefab;

  public AudioClip GameMusic;
  AudioSource MusicSource;
  public AudioClip SFX2X;
  public AudioClip SFX3X;
  public AudioClip SFX4X;
  public AudioClip SFXFastBonus;
  public AudioClip SFXRoundWeGo;
  public AudioClip SFXCrash;
  public AudioClip SFX10000;
  public AudioClip PowerUpSFX;
  /// <summary>
  /// Each Played flag keeps its clip from replaying every frame once its threshold is reached;
  /// InitGame clears all of them.
  /// </summary>
  bool SFX10000Played = false;
  public AudioClip SFX15000;
  bool SFX15000Played = false;
  public AudioClip SFX20000;
  bool SFX20000Played = false;
  public AudioClip SFXLevel10;
  bool SFXLevel10Played = false;
  public AudioClip SFXLevel15;
  bool SFXLevel15Played = false;
  public AudioClip SFXLevel20;
  bool SFXLevel20Played = false;

  void Start()
  {
    // adds AudioSource
    MusicSource = gameObject.AddComponent<AudioSource>();
    MusicSource.volume = 0.5f;
    MusicSource.clip = GameMusic;    
    MusicSource.loop = true;
    MusicSource.Play();

    move = new Move(transform);

    board = new Board();
    InitGame();
    // InitGame sets PLAYING, so the state is set to DEAD afterwards to hold the game on the play
    // screen.
    CurrentGameState = GAMESTATE.DEAD;
    UpdateGui();
    // Requests up to 10 scores and hands them to UpdateScore when the request completes.
    Scores.Get(UpdateScore, GAMEJOLTHIGHSCORELISTID, 10);
  }

  private float boxesPosition;
  private float wallsPosition;
  private float bestScore;
  private bool ScoreUpdated;
  private int score;
  private int scoreMultiplier;
  private int level;
  private float speed;
  private float fakeSpeed;
  private float LastPowerUpSpawntime;
  private float powerUpSpawnTime;
  private float currentGameTime;
  private float currentGameStartTime;

  void Update()
  {
    // Outside play, the score table and play button are shown and nothing moves or updates.
    if (CurrentGameState != GAMESTATE.PLAYING)
    {
      highScoreText.transform.parent.gameObject.SetActive(true);
      playButton.gameObject.SetActive(true);
      return;
    }
    currentGameTime = Time.time- currentGameStartTime;
    highScoreText.transform.parent.gameObject.SetActive(false);

    ScoreUpdated = false;

    MouseCheck();
    move.UpdateMove(transform);

    if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Q))
    {
      if (powerUpCount > 0)
      {
        // Spending a charge removes every box not already being removed, then relights the
        // indicators to match the new count.
        powerUpCount -= 1;
        for (int i = 0; i < boxes.Length; i++)
        {
          if (boxes[i].GetComponent<ABox>().state != BOXSTATE.REMOVING)
            boxes[i].GetComponent<ABox>().Remove();
        }

        for (int i = 0; i < powerUpIndicator.Length; i++)
        {
          // Indicator i stays lit only while i is below the remaining count, so a count of 1
          // lights only the first.
          if (i < powerUpCount) powerUpIndicator[i].SetActive(true);
          else powerUpIndicator[i].SetActive(false);
        }
      }      
    }

    /*Moving the boxes and walls*/
    wallsPosition -= speed * Time.deltaTime;
    // The walls loop: once they pass 0 they jump back to 24.
    if (wallsPosition < 0)
      wallsPosition = 24;
    Vector3 temp = Walls.transform.position;
    temp.z = wallsPosition;
    Walls.transform.position = temp;

    boxesPosition -= speed * Time.deltaTime;
    // Once the row travels past -10 it is reset to 60 and the next level begins.
    if (boxesPosition < -10)
    {
      MixTextures();

      // The multiplier resets each level, so combos count only within one row.
      scoreMultiplier = 1;
      // Reset the position of the boxes
      boxesPosition = 60;
      // New level
      level++;
      // The colour count caps at 8, matching SetupBoard's limit, so from level 8 on every row can
      // use all eight colours.
      board.SetupBoard(level >= 8 ? 8 : level);
      for (int i = 0; i < boxes.Length; i++)
      {
        boxes[i].GetComponent<ABox>().Restart();
        boxes[i].GetComponent<ABox>().colorIndex = board.TheBoard[i];
        boxes[i].GetComponent<Renderer>().material.SetTexture("_MainTex", textures[board.TheBoard[i]]);
        firstClicked = null;
      }
      // Scroll speed rises by one unit per second with each level, starting from the 10 set in
      // InitGame.
      speed++;
      if (level == 9)
      {
        PlaySFX(SFXRoundWeGo);
        indicatorController.SetIndicatorText("Round we go!");
      }
    }

    // A power-up spawns once the random 5–10 second interval since the last spawn has passed, and
    // it is given the current speed.
    if (LastPowerUpSpawntime + powerUpSpawnTime < Time.time)
    {
      LastPowerUpSpawntime = Time.time;

      powerUpSpawnTime = UnityEngine.Random.Range(5f, 10f);

      Instantiate(powerUpPrefab).GetComponent<PowerUpScript>().speed = speed;

    }

    temp = BoxHolder.transform.position;
    temp.z = boxesPosition;
    BoxHolder.transform.position = temp;


    /* Rotating the playing area*/
    if (level > 8)
    {
      // From level 9 on, the play area rolls around Z at 1.25 degrees per second for each level
      // above 8, so level 10 turns 2.5 degrees per second.
      transform.Rotate(0, 0, Time.deltaTime * 1.25f * (level - 8));
    }

    /* SFX bij scores*/
    if ((score > 10000) && (SFX10000Played == false))
    {
      SFX10000Played = true;
      PlaySFX(SFX10000);
    }
    if ((score > 15000) && (SFX15000Played == false))
    {
      SFX15000Played = true;
      PlaySFX(SFX15000);
    }
    if ((score > 20000) && (SFX20000Played == false))
    {
      SFX20000Played = true;
      PlaySFX(SFX20000);
    } 
    /* SFX bij levels*/
    if ((level == 10) && (SFXLevel10Played == false))
    {
      SFXLevel10Played = true;
      PlaySFX(SFXLevel10);
    }
    if ((level == 15) && (SFXLevel15Played == false))
    {
      SFXLevel15Played = true;
      PlaySFX(SFXLevel15);
    }
    if ((level == 20) && (SFXLevel20Played == false))
    {
      SFXLevel20Played = true;
      PlaySFX(SFXLevel20);
    }
    UpdateGui();
  }

  private void UpdateScore(Score[] scores)
  {
    string table = string.Empty;
    for (int i = 0; i < scores.Length; i++)
    {
      // Each row holds a two-digit rank counted from 00, the score padded to eight digits and the
      // player name, such as "00 - 00012345 - name".
      table += i.ToString("d2") + " - " + scores[i].Value.ToString("d8") +" - "+ scores[i].PlayerName+"\n";
    }
    highScoreText.text = table;
  }

  void PlaySFX(AudioClip ac)
  {
    AudioController.Instance.Play(ac, 1);
  }

  /*If the bike hits a box or an power-up*/
  void OnTriggerEnter(Collider other)
  {
    // Do nothing if we are already dead
    if (CurrentGameState == GAMESTATE.DEAD)
      return;
    if (other.transform.tag == "Box")
    {
      PlaySFX(SFXCrash);
      CurrentGameState = GAMESTATE.DEAD;
      // slow everything down a bit
      MusicSource.pitch = Time.timeScale = 0.75f;
      Scores.Get(UpdateScore, GAMEJOLTHIGHSCORELISTID, 10);
    }
    if (other.transform.tag == "PowerUp")
    {
      // The count caps at 3, and any pickup that leaves it at 3, whether it fills the last slot or
      // arrives when already full, also adds 1000 points.
      powerUpCount = powerUpCount >= 3 ? 3 : powerUpCount + 1;
      if (powerUpCount == 3)
      {
        score += 1000;
      }
      PlaySFX(PowerUpSFX);
      for (int i = 0; i < powerUpCount; i++)
      {
        powerUpIndicator[i].SetActive(true);
      }
      Destroy(other.transform.gameObject);
    }
  }

  /*If the player clicks on a box*/
  void MouseCheck()
  {
    if (Input.GetMouseButtonDown(0))
    {
      GameObject clicked = null;
      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
      RaycastHit hit;
      // The ray reaches 100 units from the camera through the cursor; if it hits nothing, no box
      // was clicked.
      if (Physics.Raycast(ray, out hit, 100.0f))
      {
        clicked = hit.transform.gameObject;
      }
      if (clicked == null)
        return; // we clicked on the floor
      if (clicked.tag != "Box")
          return; // we clicked on something else
      if (firstClicked == null) // this is the first time we have clicked on a block
      {
        firstClicked = clicked;
        firstClicked.GetComponent<ABox>().Clicked();
        return;
      }
      if (clicked == firstClicked) // Don't click on the same block twice!
        return;

      if (clicked.GetComponent<ABox>().colorIndex == firstClicked.GetComponent<ABox>().colorIndex) // We have a match!
      {
        clicked.GetComponent<ABox>().Remove();
        firstClicked.GetComponent<ABox>().Remove();
        firstClicked = null;       
        // For example, level 2 with boxes at 50 on the second match of a row (×2) gives 2 × 60 × 2
        // = 240, and earlier matches are worth more because boxesPosition falls from 60 toward
        // -10.
        float scorePoints = level * (boxesPosition + 10) * scoreMultiplier;
        score += (int)scorePoints;
        if (scoreMultiplier > 1)
        {
          indicatorController.SetIndicatorText("X" + scoreMultiplier.ToString("0"));
          // Only multipliers 2 to 4 have a sound; higher values show text silently.
          switch (scoreMultiplier)
          {
            case 2:
              PlaySFX(SFX2X);
              break;
            case 3:
              PlaySFX(SFX3X);
              break;
            case 4:
              PlaySFX(SFX4X);
              break;
          }
        }
        // The fast bonus applies while the row is still beyond 40, within its first 20 units after
        // a reset.
        if (boxesPosition > 40)
        {
          score += 500;
          indicatorController.SetIndicatorText("Fast bonus\r\n500 points");
          PlaySFX(SFXFastBonus);
        }
        scoreMultiplier++;
      }
      else // No match, move firstclicked
      {
        // On a mismatch, the old box returns to idle and the new one becomes the selection, so
        // only one box is ever highlighted.
        firstClicked.GetComponent<ABox>().Restart();
        firstClicked = clicked;
        clicked.GetComponent<ABox>().Clicked();
      }
    }
  }

  /*Update score and other GUI stuff*/
  void UpdateGui()
  {
    // These are hidden on every playing frame; Update shows them again once play stops.
    informationText.SetActive(false);
    playButton.gameObject.SetActive(false);
    scoreText.text = "Best : " + bestScore.ToString("00000") +"  Score : " + score.ToString("00000");
    // fakeSpeed is only displayed: it climbs by 3.1 per second from 100 and has no effect on the
    // real scroll speed.
    fakeSpeed += 3.1f * Time.deltaTime;
    speedIndicatorText.text = fakeSpeed.ToString("000000.0")+ "m/s";
    // The bar width grows linearly from 10.5 with the time since InitGame.
    speedIndicatorMask.sizeDelta = new Vector2(10.5f+2.6583333f*currentGameTime, speedIndicatorMask.sizeDelta.y);
    levelIndicatorText.text = level.ToString("d2");

  }

  /*Before we start the game*/
  public void InitGame()
  {
    // This start time anchors currentGameTime, which drives the speed bar.
    currentGameStartTime = Time.time;

    fakeSpeed = 100;
    // Remove power ups
    for (int i = 0; i < powerUpIndicator.Length; i++)
      powerUpIndicator[i].SetActive(false);
    powerUpCount = 0;

    MixTextures();

    CurrentGameState = GAMESTATE.PLAYING;

    // The best score must be taken before score is reset below.
    if (bestScore < score)
      bestScore = score;

    scoreMultiplier = 1;
    level = 1;
    wallsPosition = 30;
    boxesPosition = 60;
    firstClicked = null;
    score = 0;
    speed = 10;

    MusicSource.pitch = 1;
    Time.timeScale = 1;

    transform.eulerAngles = new Vector3(0, 0, 0);
    move.ResetPosition(transform);

    // SetupBoard(1) can only pick colour 0, so on level 1 all nine boxes match one another.
    board.SetupBoard(level);

    /*reset the position of the boxes*/
    BoxHolder.transform.position = new Vector3(0, 0, boxesPosition);
    for (int i = 0; i < boxes.Length; i++)
    {
      Vector3 temp = boxes[i].transform.position;
      temp.z = boxesPosition;
      boxes[i].transform.position = temp;

      boxes[i].GetComponent<ABox>().Restart();

      boxes[i].GetComponent<ABox>().colorIndex = board.TheBoard[i];
      // The colour index and texture come from the same board entry, so boxes that match also look
      // alike; textures must hold at least eight entries.
      boxes[i].GetComponent<Renderer>().material.SetTexture("_MainTex", textures[board.TheBoard[i]]);
    }

    SFX10000Played = false;
    SFX15000Played = false;
    SFX20000Played = false;
    SFXLevel10Played = false;
    SFXLevel15Played = false;
    SFXLevel20Played = false;

    /* Destroy the power ups*/
    foreach (var go in GameObject.FindGameObjectsWithTag("PowerUp"))
      DestroyImmediate(go);
    LastPowerUpSpawntime = Time.time;
    // The first power-up arrives 5 to 10 seconds after the start.
    powerUpSpawnTime = UnityEngine.Random.Range(5f, 10f);
  }

  /// <summary>
  /// Replaces textures with eight entries drawn at random without repeats, so which picture a
  /// colour index shows changes with each call.
  /// </summary>
  void MixTextures()
  {
    System.Collections.Generic.List<Texture> mixed = new System.Collections.Generic.List<Texture>();
    System.Collections.Generic.List<Texture> left = new System.Collections.Generic.List<Texture>(textures);
    for (int index = 0; index < 8; index++)
    {
      int pick = UnityEngine.Random.Range(0, left.Count);
      mixed.Add(left[pick]);
      left.RemoveAt(pick);
    }
    textures = mixed.ToArray();
  }
}
