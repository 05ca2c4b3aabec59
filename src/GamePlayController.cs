/*
 * Runs one round of the block-breaking game. Each time Player.instance.startNextTurn is raised,
 * Update clears the flag, adds one to the score, widens the block-count range, spawns a new top
 * row of blocks and has IBAC spawn that row's pickups. Lose freezes time, keeps the best score and
 * shows the lose panel, while the pause, continue, restart and home buttons put Time.timeScale and
 * the flags back. SaveGame stores score, ball count and every block and item in SaveGameController
 * as grid cell indices, and LoadGame_Continue_Group turns those indices back into positions.
 * score_int is also the turn counter that Item watches to know when to step down.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Set by the first controller that wakes; a later one leaves it pointing at the first.
    /// </summary>
    public static GamePlayController instance;
    public GameObject prefabs_Enemy;
    public GameObject prefabs_Enemy_Triangle;

    public GameObject losePanel;
    public GameObject pausePanel;
    public GameObject tutorialPanel;
    public GameObject continueButton;
    public GameObject panel_Pausebtn;
    public GameObject panel_Loadgame;

    public Text cointext;
    public Text score;
    public Text scoretextpanel;
    public Text hstextpanel;
    public Transform enemies_group;
    /// <summary>
    /// Columns chosen for the current turn, each from -3 to 3; startTurn rebuilds the array on
    /// every call.
    /// </summary>
    public int[] pos;
    public int score_int;
    public int number;
    /// <summary>
    /// Bounds for the integer Random.Range in startTurn, whose upper bound is exclusive, so 1 and 3
    /// give one or two blocks per turn.
    /// </summary>
    public int MinRangeRandom = 1;
    public int MaxRangeRandom = 3;
    public bool Run;
    /// <summary>
    /// IncreaseLevel moves this pair: once score_int passes the max, the old max becomes the min
    /// and the score becomes the new max.
    /// </summary>
    public int rangeRandomMax = 2;
    public int rangeRandomMin = 1;
    /// <summary>
    /// Keeps Lose from running twice, and tells SaveGame whether to store the run or wipe it.
    /// </summary>
    public bool IsLose;
    public bool isOneMoreLifeAlready;
    public bool isPauseLose;

    private void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    void Awake()
    {
        // Only single touches register, and the game aims for 60 frames per second.
        Input.multiTouchEnabled = false;
        Application.targetFrameRate = 60;
        MakeInstance();
        // Time.timeScale is global and keeps whatever an earlier scene left, such as 0 after a
        // lose, so it is set back here.
        Time.timeScale = 1;
        isPauseLose = false;
        losePanel.SetActive(false);
        pausePanel.SetActive(false);
        ReloadCoinText();
    }

    // Use this for initialization
    void Start()
    {
        // The tutorial shows only on first launch, as Tutorial_FirstTime reports it.
        if (Tutorial_FirstTime.instance != null)
        {
            if (!Tutorial_FirstTime.instance.Already_Tutorial_FirstTime())
            {
                Tutorial_FirstTime.instance.Show_Tutorial_FirstTime();
                tutorialPanel.SetActive(true);
            }
        }
        LoadGame();
    }

    void LoadGame()
    {
        if(SaveGameController.instance != null)
        {
            // A nonzero saved score means an unfinished run exists, so the player is asked whether
            // to continue; otherwise the first turn starts at once by raising the flag that Update
            // watches.
            if(SaveGameController.instance.GetValue_Score() != 0)
            {
                panel_Loadgame.SetActive(true);
            }
            else
            {
                Player.instance.startNextTurn = true;
            }
        }
    }

    public void f_LoadGame_Continue()
    {
        // The stored grid is rebuilt before the question panel is hidden.
        LoadGame_Continue_Group();
        panel_Loadgame.SetActive(false);
    }
    public void f_LoadGame_NewGame()
    {
        if(Player.instance != null)
        {
            Player.instance.startNextTurn = true;
            panel_Loadgame.SetActive(false);
        }
    }
    // Update is called once per frame
    void Update()
    {
        // startNextTurn is a one-shot flag set from outside, for example by LaserBeam_Skill01
        // after seven beams; clearing it first gives exactly one turn per raise.
        if (Player.instance.startNextTurn)
        {
            Player.instance.startNextTurn = false;
            // Every new turn adds exactly one point, so the score counts turns.
            score_int++;
            score.text = score_int.ToString();
            // IncreaseLevel runs before startTurn so the new score's block range already applies
            // to this turn's row.
            IncreaseLevel();
            startTurn();
            ShotArea.instance.firstClone = false;
            IBAC.instance.randomPos();
        }
    }

    private void IncreaseLevel()
    {
        // Example: with max 2, score 3 gives min 2 and max 3; score 4 then gives min 3 and max 4.
        if(score_int > rangeRandomMax)
        {
            rangeRandomMin = rangeRandomMax;
            rangeRandomMax = score_int;
        }

        // The checks go from low to high and do not exclude each other, so the highest threshold
        // reached wins. At score 30 the 25 block leaves MaxRangeRandom at 6, which means three to
        // five blocks per turn.
        if (score_int >= 5)
        {
            MinRangeRandom = 3;
            MaxRangeRandom = 4;
        }
        if (score_int >= 10)
        {
            MinRangeRandom = 3;
            MaxRangeRandom = 5;
        }
        if (score_int >= 25)
        {
            MinRangeRandom = 3;
            MaxRangeRandom = 6;
        }
        if (score_int >= 35)
        {
            MinRangeRandom = 3;
            MaxRangeRandom = 7;
        }
    }
    public void ReloadCoinText()
    {
        if (CoinController.instance != null)
        {
            cointext.text = CoinController.instance.GetCoinFromDevice().ToString();
        }
    }
    public void Lose()
    {
        // Every block on the dead line calls this in the same step; the run is lost once.
        if (IsLose)
        {
            return;
        }
        IsLose = true;
        ShowFullAds();
        // timeScale 0 stops physics and scaled time while the lose panel is up.
        Time.timeScale = 0;
        // Removes the blocks at local y 250 or lower, the rows nearest the dead line, so a
        // continued run has room.
        DeleteAll();
        isPauseLose = true;
        scoretextpanel.text = score_int.ToString();
        if (HighScoreController.instance != null)
        {
            // Only a higher score replaces the stored best, so the panel shows either this score
            // or an older, higher one.
            if(score_int > HighScoreController.instance.GetHSFromDevice())
            {
                HighScoreController.instance.SetHSToDevice(score_int);
            }
        }
        if (HighScoreController.instance != null)
        {
            hstextpanel.text = HighScoreController.instance.GetHSFromDevice().ToString();
        }
        if (LeaderBoardController.instance != null)
        {
            LeaderBoardController.instance.ReportScore(HighScoreController.instance.GetHSFromDevice());
        }
        losePanel.SetActive(true);
    }
    private void ShowFullAds()
    {
        if (AdsController.instance != null)
        {
            AdsController.instance.ShowInterstitial();
            AdsController.instance.RequestInterstitial();
        }
    }
    public void DeleteAll()
    {
        Enemy[] enemies = FindObjectsOfType<Enemy>();
        foreach (Enemy enemy in enemies)
        {
            if (enemy.GetComponent<RectTransform>().localPosition.y <= 250)
            {
                Destroy(enemy.gameObject);
            }
        }
    }

    public void oneMoreLifeToAds()
    {
        if (UnityAds.instance != null)
        {
            UnityAds.instance.ShowRewardedVideo();
        }
    }
    public void AfterPressContinue()
    {
        // Undoes what Lose set, so the next block that reaches the dead line can call Lose again.
        Time.timeScale = 1;
        IsLose = false;
        isPauseLose = false;
        if (losePanel != null)
        {
            losePanel.SetActive(false);
        }
        if (continueButton != null)
        {
            // Nothing here turns the continue button back on, so the offer comes once per scene
            // load.
            continueButton.SetActive(false);
        }
    }
    public void startTurn()
    {
        // The upper bound is excluded: with 3 and 5 the row gets three or four blocks.
        number = Random.Range(MinRangeRandom, MaxRangeRandom);
        pos = new int[number];

        for (int i = 0; i < pos.Length; i++)
        {
            // The values -3 to 3 are the seven grid columns.
            pos[i] = Random.Range(-3, 4);
            if (i > 0)
            {
                // Rerolls pos[i] until a full pass over pos[0..i-1] finds no match. c counts
                // entries in the current pass that do not match, and it resets with j at each
                // wrap, so it reaches i only on a pass without a reroll. The loop can end only
                // while number is at most 7, and the ranges above keep it at 6 or less.
                int j = 0;
                int c = 0;
                do
                {
                    if (j >= i)
                    {
                        j = 0;
                        c = 0;
                    }
                    if (pos[i] == pos[j])
                    {
                        pos[i] = Random.Range(-3, 4);
                    }
                    else
                    {
                        c++;
                    }
                    j++;
                } while (c < i);
            }
        }

        for (int i = 0; i < pos.Length; i++)
        {
            SpawnEnemy(pos[i]);
        }
        Run = false;
    }

    public void SpawnEnemy(int posX)
    {
        GameObject clone;      
        // bound runs from 1 to 10. Values 3 to 10 (80%) give a square block; 1 or 2 (20%) give a
        // triangle.
        int bound = Random.Range(1, 11);
        if (bound>2)
        {
            clone = Instantiate(prefabs_Enemy);
            clone.transform.rotation = Quaternion.identity;
            clone.GetComponent<Enemy>().Type = 0;
        }
        else
        {
            clone = Instantiate(prefabs_Enemy_Triangle);
            clone.transform.rotation = Quaternion.identity;
            clone.GetComponent<Enemy>().Type = 1;
            // Draws 1 to 4. A 1 matches no case and leaves an unrotated triangle of Type 1. 2, 3
            // and 4 rotate the block by 90, 180 and 270 degrees and turn the text back by the same
            // angle so the number stays upright. Type records the orientation for SaveGame.
            int random = Random.Range(1, 5);
            switch (random)
            {
                case 2:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    clone.GetComponent<Enemy>().Type = 2;
                    break;
                case 3:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
                    clone.GetComponent<Enemy>().Type = 3;
                    break;
                case 4:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -270));
                    clone.GetComponent<Enemy>().Type = 4;
                    break;

            }
        }
        clone.transform.SetParent(enemies_group);
        clone.transform.localScale = new Vector3(1, 1, 1);
        // Columns are 150 units apart, so posX -3..3 gives x from -450 to 450; every new row
        // starts at y 600.
        clone.transform.localPosition = new Vector3((150 * posX), 600, 0);

        clone.tag = "Enemy";

    }
    public void restartButton()
    {
        // timeScale survives LoadScene, so it is reset before leaving a paused or lost game.
        Time.timeScale = 1;
        SaveGame();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void pauseButton()
    {
        Time.timeScale = 0;
        ShowFullAds();
        isPauseLose = true;
        pausePanel.SetActive(true);
    }
    public void resumeButton()
    {
        isPauseLose = false;
        pausePanel.SetActive(false);
        Time.timeScale = 1;
    }
    public void homeButton()
    {
        Time.timeScale = 1;
        SaveGame();
        SceneManager.LoadScene("HomeScreen");
    }

    public void shareButton()
    {
        ShareFB.instance.OnShareFBClick();
    }
    public void rateButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=mobi.quarelin.ballzblast");
    }

    public void func_ShowTutorial()
    {
        tutorialPanel.SetActive(true);
    }
    public void func_BackFromTutorialToHome()
    {
        tutorialPanel.SetActive(false);
    }


    /// <summary>
    /// Runs the game at double speed until f_NormalTimeScale sets it back to 1.
    /// </summary>
    public void f_IncreaseTimeScale()
    {
        Time.timeScale = 2;
    }
    public void f_NormalTimeScale()
    {
        Time.timeScale = 1;
    }

    void SaveGame()
    {
        // At score 0 no turn has started (the continue question is up), so the stored run stays.
        if (score_int == 0)
        {
            return;
        }
        // A lost run is wiped rather than saved, so the next start asks no continue question.
        if (!IsLose)
        {
            if (SaveGameController.instance != null)
            {
                SaveGameController.instance.SetValue_Score(score_int);
                SaveGameController.instance.SetValue_AmounOfBall(Player.instance.temp_numberclone);
                Enemy[] enemies = FindObjectsOfType<Enemy>();
                // The stored grid is cleared first, so cells whose block is gone keep no old
                // values.
                SaveGameController.instance.ResetBox();
                for (int i = 0; i < enemies.Length; i++)
                {
                    // The cell index is column + 3 + (row + 4) * 7, taken from the target position
                    // vec_temp. Example: vec_temp (-450, 450) gives -3 + 3 + (3 + 4) * 7 = 49.
                    int pos = (int)(enemies[i].vec_temp.x / 150 + 3 + ((enemies[i].vec_temp.y / 150 + 4) * 7));
                    SaveGameController.instance.SetValue_Boxs(pos, enemies[i].life);
                    SaveGameController.instance.SetValue_Types(pos, enemies[i].Type);
                }
                Item[] items = FindObjectsOfType<Item>();
                for (int i = 0; i < items.Length; i++)
                {
                    // Items use the same index as blocks, in their own stored array.
                    int pos = (int)(items[i].vec_temp.x / 150 + 3 + ((items[i].vec_temp.y / 150 + 4) * 7));
                    SaveGameController.instance.SetValue_Items(pos, items[i].Type);
                }
            }
        }
        else
        {
            if (SaveGameController.instance != null)
            {
                SaveGameController.instance.ResetEveryThing();
            }
        }
    }

    public void LoadGame_Continue_Group()
    {
        score_int = SaveGameController.instance.GetValue_Score();
        score.text = score_int.ToString();
        Player.instance.temp_numberclone = SaveGameController.instance.GetValue_AmounOfBall();
        Player.instance.numberClone = Player.instance.temp_numberclone;
        IncreaseLevel();
        for (int i = 0; i < SaveGameController.instance.AMOUNTOFBOX; i++)
        {
            // A zero life marks an empty cell.
            if(SaveGameController.instance.GetValue_Boxs(i) != 0)
            {
                LoadGame_Continue_SpawnEnemies(i);
            }
        }
        IBAC.instance.LoadGame_Continue_Group();
    }

    public void LoadGame_Continue_SpawnEnemies(int _pos)
    {
        // This reverses the save index but uses a row offset of 3, not 4, so a cell comes back one
        // row (150) above its saved target. Example: index 49 gives y 4 and x -3, which is
        // position (-450, 600).
        int y = (_pos / 7) - 3;
        int x = _pos - ((y + 3) * 7) - 3;

        GameObject clone;
        int type = SaveGameController.instance.GetValue_Types(_pos);
        // Type 0 is the square. Any other value is a triangle, and Type 1 matches no case, so it
        // stays unrotated.
        if (type == 0)
        {
            clone = Instantiate(prefabs_Enemy);
            clone.transform.rotation = Quaternion.identity;
            clone.GetComponent<Enemy>().Type = 0;
        }
        else
        {
            clone = Instantiate(prefabs_Enemy_Triangle);
            clone.transform.rotation = Quaternion.identity;
            clone.GetComponent<Enemy>().Type = 1;
            switch (type)
            {
                case 2:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 90));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -90));
                    clone.GetComponent<Enemy>().Type = 2;
                    break;
                case 3:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 180));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -180));
                    clone.GetComponent<Enemy>().Type = 3;
                    break;
                case 4:
                    clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 270));
                    clone.GetComponent<Enemy>().text.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, -270));
                    clone.GetComponent<Enemy>().Type = 4;
                    break;

            }
        }
        clone.transform.SetParent(enemies_group);
        clone.transform.localScale = new Vector3(1, 1, 1);
        clone.transform.localPosition = new Vector3((150 * x), (150 * y), 0);

        clone.tag = "Enemy";
        clone.GetComponent<Enemy>().isResume = true;
        clone.GetComponent<Enemy>().life = SaveGameController.instance.GetValue_Boxs(_pos);
    }

    void OnApplicationQuit()
    {
        SaveGame();
    }

    private void OnApplicationPause(bool pause)
    {
        // pause is true when the app goes to the background; saving here covers sessions that end
        // without a quit callback.
        if (pause)
        {
            SaveGame();
        }
    }
}
