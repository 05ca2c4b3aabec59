// Stand-in for the rewarded-video ad network, which cannot be had here: it shows no video and
// reports it watched to the end, so the game gives the reward of a watched video.
using UnityEngine;

public class UnityAds : MonoBehaviour
{
    public static UnityAds instance;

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

    public void ShowRewardedVideo()
    {
        Debug.Log("Rewarded video (stand-in): no video shown, reported watched to the end");
        if (GamePlayController.instance != null)
        {
            // In GamePlay the reward is one more life.
            GamePlayController.instance.isOneMoreLifeAlready = true;
            GamePlayController.instance.AfterPressContinue();
        }
        else if (CoinController.instance != null)
        {
            CoinController.instance.AddCoinWatchVideo();
        }
    }
}
