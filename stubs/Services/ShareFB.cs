// Stand-in for the social share service, which cannot be had here: it prints the share it would
// post.
using UnityEngine;

public class ShareFB : MonoBehaviour
{
    public static ShareFB instance;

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

    public void OnShareFBClick()
    {
        Debug.Log("Share (stand-in): would post a share of this game; there is no network");
    }
}
