/// <summary>
/// The run's score, on the object tagged ScoreBoard, shown in its Text. Holding top speed builds
/// an overtake combo on top of it, which is banked when the combo ends while the car is still
/// moving, and lost when a reset ends it.
/// </summary>
[System.Serializable]
public class MainScoreBoard_MyScript : UnityEngine.MonoBehaviour
{
    public int POWERUP_BLAST_SCORE = 1000;
    /// <summary>
    /// A combo that ends at or below this speed is lost; CarControl_MyScript ends it with 10 after
    /// a reset and with the current speed while braking.
    /// </summary>
    public int COMBO_BANK_SPEED = 10;
    private float score;
    private float overtakeCombo;
    private bool scoreReached100k;
    private UnityEngine.UI.Text score_Text;

    public virtual void Awake()
    {
        score_Text = GetComponent<UnityEngine.UI.Text>();
    }

    /// <summary>
    /// Per physics step: speed times the step time times the multiplier. Example: speed 100 for
    /// one second at multiplier 5 gives 500.
    /// </summary>
    public virtual void AddNormalScore(float speed, bool highSpeedReached, int multiplier)
    {
        float points = speed * UnityEngine.Time.deltaTime * multiplier;
        score += points;
        if (highSpeedReached)
            overtakeCombo += points;
        showScore();
    }

    public virtual void resetOvertakeCombo(int speed)
    {
        if (speed > COMBO_BANK_SPEED)
            score += overtakeCombo;
        overtakeCombo = 0;
        showScore();
    }

    public virtual void addPowerUpBlastScore()
    {
        score += POWERUP_BLAST_SCORE;
        showScore();
    }

    public virtual int getScore()
    {
        return UnityEngine.Mathf.RoundToInt(score);
    }

    /// <summary>
    /// The first time the score reaches 100000, the run's time in milliseconds is kept for the
    /// fastest-100k leaderboard.
    /// </summary>
    public virtual void showScore()
    {
        score_Text.text = getScore().ToString();
        if (!scoreReached100k && (score >= 100000))
        {
            scoreReached100k = true;
            UnityEngine.PlayerPrefs.SetInt("Fastest_100k_Time_CurrentGame", ((int)(UnityEngine.Time.timeSinceLevelLoad * 1000)));
        }
    }
}
