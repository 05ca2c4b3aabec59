/*
 * Records in PlayerPrefs whether the first-time tutorial has been shown. The FirstTime flag is 0
 * until Show_Tutorial_FirstTime sets it to 1, and Already_Tutorial_FirstTime reports it.
 */
using UnityEngine;

public class Tutorial_FirstTime : MonoBehaviour
{
    public static Tutorial_FirstTime instance;
    public int FT;
    public const string FirstTime = "FirstTime";
    // Start is called before the first frame update
    void Start()
    {
        MakeInstance();

        if (!PlayerPrefs.HasKey(FirstTime))
        {
            PlayerPrefs.SetInt(FirstTime, 0);
        }
    }

    void MakeInstance()
    {
        if(instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary>
    /// Before Start seeds the key, GetInt yields 0 for it, so this still returns false.
    /// </summary>
    public bool Already_Tutorial_FirstTime()
    {
        if (PlayerPrefs.GetInt(FirstTime) == 0)
        {
            return false;
        }
        return true;
    }

    public void Show_Tutorial_FirstTime()
    {
        PlayerPrefs.SetInt(FirstTime, 1);
    }
}
