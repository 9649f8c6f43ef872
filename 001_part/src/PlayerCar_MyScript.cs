using System;

/// <summary>
/// The offline play scene's flow, on the object tagged Player: pause and resume, music, the score
/// board and controls, the countdown of Challenge and PoliceChase, and the result panels.
/// CarControl_MyScript drives it.
/// </summary>
[System.Serializable]
public class PlayerCar_MyScript : UnityEngine.MonoBehaviour
{
    public bool gamePaused;
    public bool playerdeath;
    public bool sheildActivated;
    public UnityEngine.GameObject pauseBtn_GO;
    public UnityEngine.GameObject inputController_GO;
    public UnityEngine.GameObject pauseMenu_Obj;
    public UnityEngine.GameObject multiplierImage_GO;
    public UnityEngine.GameObject timeCount_GO;
    public UnityEngine.UI.Text timeCount_Text;
    public UnityEngine.UI.Text policeKilled_Text;
    /// <summary>
    /// Seconds that Challenge and PoliceChase start with, and what a fast crash takes from them.
    /// </summary>
    public float timeCount = 90;
    public float timePenalty = 5;
    public UnityEngine.GameObject gameOver_GO;
    public UnityEngine.UI.Text gameOver_Score_Text;
    public UnityEngine.UI.Text gameOver_HighScore_Text;
    public UnityEngine.UI.Text gameOver_BonusCash_Text;
    public UnityEngine.GameObject challenge_GO;
    public UnityEngine.UI.Text challenge_Text;
    public UnityEngine.GameObject policeChase_GO;
    public UnityEngine.UI.Text policeChase_Text;
    public UnityEngine.GameObject oneOnOne_GO;
    public UnityEngine.UI.Text oneOnOne_Text;
    public UnityEngine.GameObject cameraAndShare_GO;
    public UnityEngine.GameObject game_music;
    public UnityEngine.GameObject rain_music;
    public UnityEngine.GameObject menu_music;
    private int resumecount = 3;
    private float RESUME_BASETIME;
    private bool timedMode;

    /// <summary>
    /// Waits one frame so CarControl_MyScript has set up and hidden its labels before the score
    /// board, the music and the engine sound come on.
    /// </summary>
    public virtual System.Collections.IEnumerator Start()
    {
        string gameMode = UnityEngine.PlayerPrefs.GetString("GameMode", "Endless");
        timedMode = (gameMode == "Challenge") || (gameMode == "PoliceChase");
        timeCount_GO.SetActive(timedMode);
        showTimeCount();
        yield return null;
        showScoreBoard();
        checkAndCreateGameMusic();
        CarControl_MyScript.carControl_Instance.checkAndCreateGameSound();
    }

    /// <summary>
    /// Counts the time of the timed modes down while the game runs, and ends the resume countdown
    /// after resumecount seconds of real time, since the game time stands still while paused.
    /// </summary>
    public virtual void Update()
    {
        if ((RESUME_BASETIME > 0) && ((UnityEngine.Time.realtimeSinceStartup - RESUME_BASETIME) >= resumecount))
            resumeGame();
        if (timedMode && !gamePaused && !playerdeath)
        {
            timeCount -= UnityEngine.Time.deltaTime;
            checkTimeCount();
        }
    }

    public virtual void decreaseTimeCount()
    {
        timeCount -= timePenalty;
        checkTimeCount();
    }

    /// <summary>
    /// At zero the run ends through CarControl_MyScript's own time-up path.
    /// </summary>
    public virtual void checkTimeCount()
    {
        if (timeCount <= 0)
        {
            timeCount = 0;
            CarControl_MyScript.carControl_Instance.timeTrailEnded = true;
        }
        showTimeCount();
    }

    public virtual void showTimeCount()
    {
        timeCount_Text.text = UnityEngine.Mathf.RoundToInt(timeCount).ToString();
    }

    public virtual void pauseButtonClicked()
    {
        inputController_GO.SetActive(false);
        destroyGameMusic();
        CarControl_MyScript.carControl_Instance.destroyGameSound();
        gamePaused = true;
        pauseBtn_GO.SetActive(false);
        pauseMenu_Obj.SetActive(true);
        hideScoreBoard();
        UnityEngine.Time.timeScale = 0;
    }

    /// <summary>
    /// The game goes on resumecount seconds after the button, in Update.
    /// </summary>
    public virtual void resumeButtonClicked()
    {
        resumecount = 3;
        RESUME_BASETIME = UnityEngine.Time.realtimeSinceStartup;
        pauseMenu_Obj.SetActive(false);
    }

    public virtual void resumeGame()
    {
        RESUME_BASETIME = 0;
        gamePaused = false;
        UnityEngine.Time.timeScale = 1;
        inputController_GO.SetActive(true);
        pauseBtn_GO.SetActive(true);
        showScoreBoard();
        checkAndCreateGameMusic();
        CarControl_MyScript.carControl_Instance.checkAndCreateGameSound();
    }

    /// <summary>
    /// The controls and the pause button go; the vehicle controller stops while the pause button
    /// is hidden.
    /// </summary>
    public virtual void hideControls()
    {
        inputController_GO.SetActive(false);
        pauseBtn_GO.SetActive(false);
    }

    /// <summary>
    /// CarControl_MyScript's labels are scaled, so each one shows only where its mode found it.
    /// </summary>
    public virtual void showScoreBoard()
    {
        inputController_GO.transform.localScale = UnityEngine.Vector3.one;
        CarControl_MyScript carControl = CarControl_MyScript.carControl_Instance;
        carControl.showScoreText();
        carControl.showBonusText();
        carControl.showOppositeTimeText();
        carControl.showOpponentCarDistanceText();
    }

    public virtual void hideScoreBoard()
    {
        inputController_GO.transform.localScale = UnityEngine.Vector3.zero;
        CarControl_MyScript carControl = CarControl_MyScript.carControl_Instance;
        carControl.hideScoreText();
        carControl.hideBonusText();
        carControl.hideOppositeTimeText();
        carControl.hideOpponentCarDistanceText();
    }

    public virtual void checkAndCreateGameMusic()
    {
        if (UnityEngine.PlayerPrefs.GetInt("GameMusic", 1) == 1)
        {
            if (UnityEngine.GameObject.FindGameObjectsWithTag("GameMusic").Length < 1)
                UnityEngine.MonoBehaviour.Instantiate(game_music, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
            if ((UnityEngine.PlayerPrefs.GetString("Atmosphere", "Day") == "Rain") && (UnityEngine.GameObject.FindGameObjectsWithTag("RainStrom").Length < 1))
                UnityEngine.MonoBehaviour.Instantiate(rain_music, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        }
    }

    public virtual void checkAndCreateMenuMusic()
    {
        if (UnityEngine.PlayerPrefs.GetInt("GameMusic", 1) == 1)
        {
            if (UnityEngine.GameObject.FindGameObjectsWithTag("MenuMusic").Length < 1)
                UnityEngine.MonoBehaviour.Instantiate(menu_music, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity);
        }
    }

    public virtual void destroyGameMusic()
    {
        if (UnityEngine.PlayerPrefs.GetInt("GameMusic", 1) == 1)
        {
            foreach (UnityEngine.GameObject music in UnityEngine.GameObject.FindGameObjectsWithTag("GameMusic"))
                UnityEngine.MonoBehaviour.Destroy(music);
            foreach (UnityEngine.GameObject music in UnityEngine.GameObject.FindGameObjectsWithTag("RainStrom"))
                UnityEngine.MonoBehaviour.Destroy(music);
        }
    }

    public virtual void showMultiplierImage()
    {
        multiplierImage_GO.SetActive(true);
    }

    public virtual void hideMultiplierImage()
    {
        multiplierImage_GO.SetActive(false);
    }

    public virtual void updatePoliceKilledCount(int count)
    {
        policeKilled_Text.text = count.ToString();
    }

    /// <summary>
    /// The run's score goes under highScoreKey + "_CurrentGame", where the leaderboard scripts read
    /// it, and the best under highScoreKey; in daily-bonus mode the run's cash as well. The keys
    /// are written before the panel, and the leaderboard script on it, comes on.
    /// </summary>
    public virtual void showGameOver_GO(string highScoreKey)
    {
        CarControl_MyScript carControl = CarControl_MyScript.carControl_Instance;
        int score = carControl.mainScoreBoard_Script.getScore();
        int highScore = Math.Max(UnityEngine.PlayerPrefs.GetInt(highScoreKey, 0), score);
        UnityEngine.PlayerPrefs.SetInt(highScoreKey + "_CurrentGame", score);
        UnityEngine.PlayerPrefs.SetInt(highScoreKey, highScore);
        gameOver_Score_Text.text = score.ToString();
        gameOver_HighScore_Text.text = highScore.ToString();
        if (carControl.bonusMode)
        {
            int cash = UnityEngine.Mathf.RoundToInt(carControl.bonusCash);
            UnityEngine.PlayerPrefs.SetInt("DailyBonus_HighCash_CurrentGame", cash);
            UnityEngine.PlayerPrefs.SetInt("DailyBonus_HighCash", Math.Max(UnityEngine.PlayerPrefs.GetInt("DailyBonus_HighCash", 0), cash));
            gameOver_BonusCash_Text.text = cash.ToString();
        }
        gameOver_GO.SetActive(true);
    }

    public virtual void showChallenge_GO(bool completed)
    {
        challenge_Text.text = completed ? "CHALLENGE COMPLETED" : "CHALLENGE FAILED";
        challenge_GO.SetActive(true);
    }

    public virtual void showPoliceChase_GO(int captured)
    {
        policeChase_Text.text = captured + " CAPTURED";
        policeChase_GO.SetActive(true);
    }

    public virtual void showOneOnOne_GO(bool leading, int carNumber)
    {
        oneOnOne_Text.text = (leading ? Language.Get("YOU_WON") : Language.Get("YOU_LOSE")) + " !!!\nCAR " + carNumber;
        oneOnOne_GO.SetActive(true);
    }

    /// <summary>
    /// Stretched over the play canvas with zero offsets, as CarControl_MyScript places the ad.
    /// </summary>
    public virtual void createCameraAndShareGameObject()
    {
        UnityEngine.GameObject cameraAndShare = ((UnityEngine.GameObject)(UnityEngine.MonoBehaviour.Instantiate(cameraAndShare_GO, UnityEngine.Vector3.zero, UnityEngine.Quaternion.identity)));
        UnityEngine.GameObject play_CanvasGO = UnityEngine.GameObject.FindGameObjectWithTag("Play_CanvasGO");
        cameraAndShare.transform.SetParent(play_CanvasGO.transform);
        cameraAndShare.transform.localPosition = UnityEngine.Vector3.zero;
        cameraAndShare.transform.localScale = UnityEngine.Vector3.one;
        cameraAndShare.GetComponent<UnityEngine.RectTransform>().offsetMax = UnityEngine.Vector2.zero;
        cameraAndShare.GetComponent<UnityEngine.RectTransform>().offsetMin = UnityEngine.Vector2.zero;
    }
}
