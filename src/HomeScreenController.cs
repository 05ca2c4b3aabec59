/*
 * Handlers for main-menu buttons, each meant to be wired to a UI button. Each one loads a scene by
 * name, calls a shared singleton for leaderboards or sharing, or opens an external store page in
 * the browser.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UpdatedAPI.Examples;
public class HomeScreenController : MonoBehaviour
{
    public const string gameplay = "GamePlay";
    public const string storescene = "StoreScene";



    public void playButton()
    {
        // Ads are skipped when no ad controller instance exists, and the gameplay scene still
        // loads.
        if (AdsController.instance != null)
        {
            AdsController.instance.ShowInterstitial();
            AdsController.instance.RequestInterstitial();
        }

        SceneManager.LoadScene(gameplay);
    }

    public void toStoreScene()
    {
        SceneManager.LoadScene(storescene);
    }

    public void leaderBoardButton()
    {
        LeaderBoardController.instance.OpenLeaderboards();
    }
    public void shareFBButton()
    {
        ShareFB.instance.OnShareFBClick();
    }
    public void openMoreAppsURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Finger+Taps");
    }

    public void openAppURL()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=mobi.quarelin.ballzblast");
    }
}
