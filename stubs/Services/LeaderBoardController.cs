// Stand-in for the online leaderboard, which cannot be had here: it prints what is reported and
// keeps the best score reported in this run of the program.
using UnityEngine;

public class LeaderBoardController : MonoBehaviour
{
    public static LeaderBoardController instance;
    public int best;

    void Awake()
    {
        MakeInstance();
    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ReportScore(int score)
    {
        if (score > best)
        {
            best = score;
        }
        Debug.Log("Leaderboard (stand-in): score " + score + " reported");
    }

    public void OpenLeaderboards()
    {
        Debug.Log("Leaderboard (stand-in): no online board; best score reported: " + best);
    }
}
