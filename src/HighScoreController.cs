/*
 * Stores a single high score in PlayerPrefs under HS behind one persistent instance. Awake seeds
 * it as 0 on a new device, and _hs copies the stored value every frame.
 */
using UnityEngine;

public class HighScoreController : MonoBehaviour
{
    public static HighScoreController instance;

    //Score Devices
    public const string HS = "HS";

    public int _hs;
    private void Awake()
    {
        
        
        //check devices
        if (!PlayerPrefs.HasKey(HS))
        {
            SetHSToDevice(0);
            Debug.Log("SetHSToDevice (0)");
        }

        DontDestroyOnLoad(this);

        // A second copy that is found destroys itself; instance keeps the first one because
        // MakeInstance only fills an empty field.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        MakeInstance();

    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;
           
        }
    }

    //HighScore
    public int GetHSFromDevice()
    {
        return PlayerPrefs.GetInt(HS);
    }

    public void SetHSToDevice(int score)
    {
        PlayerPrefs.SetInt(HS, score);
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        _hs = PlayerPrefs.GetInt(HS);
    }
}
