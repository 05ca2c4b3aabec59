/*
 * Tracks which of fourteen characters is selected and which are unlocked, with all of it kept in
 * PlayerPrefs. Awake keeps one persistent copy and seeds any missing keys on first run: the
 * selection key CR starts at 1, CR1 starts unlocked, and CR2 to CR14 start locked. SetCR and
 * SetCR_Lock write the stored values, and GetCR and GetCR_Lock read them. Update copies them every
 * frame into ChooseID and the IsUnlockCR array for other code to read.
 */
using UnityEngine;

public class CharacterSave : MonoBehaviour
{
    public static CharacterSave instance;

    //character
    public const string CR = "CR";
    public const string CR1 = "CR1";
    public const string CR2 = "CR2";
    public const string CR3 = "CR3";
    public const string CR4 = "CR4";
    public const string CR5 = "CR5";
    public const string CR6 = "CR6";
    public const string CR7 = "CR7";
    public const string CR8 = "CR8";
    public const string CR9 = "CR9";
    public const string CR10 = "CR10";
    public const string CR11 = "CR11";
    public const string CR12 = "CR12";
    public const string CR13 = "CR13";
    public const string CR14 = "CR14";

    //character
    /*
    * CR 1-14
    * CR1 = [0,1]  CR = 1
    * CR2 = [0,1]  CR = 0
    * CR3 = [0,1]  CR = 0
    * CR4 = [0,1]  CR = 0
    * CR5 = [0,1]  CR = 0
    * CR6 = [0,1]  CR = 0
    * CR7 = [0,1]  CR = 0
    * CR8 = [0,1]  CR = 0
    * CR9 = [0,1]  CR = 0
    * CR10 = [0,1]  CR = 0
    * CR11 = [0,1]  CR = 0
    * CR12 = [0,1]  CR = 0
    * CR13 = [0,1]  CR = 0
    * CR14 = [0,1]  CR = 0
    */

    public int ChooseID;

    /// <summary>
    /// Index i holds the state of character i + 1, so IsUnlockCR[0] reflects key CR1; Update
    /// refills the array from PlayerPrefs each frame.
    /// </summary>
    public bool[] IsUnlockCR = new bool[14];

    private void Awake()
    {
        DontDestroyOnLoad(this);

        // When more than one copy is found, this copy is destroyed; MakeInstance only fills
        // instance while it is empty, so the first copy stays there.
        if (FindObjectsOfType(GetType()).Length > 1)
        {
            Destroy(gameObject);
        }

        MakeInstance();

        //Character
        if (!PlayerPrefs.HasKey(CR))
        {
            SetCR(1);
            Debug.Log("SetCR (1)");
        }


        //Check Device
        //Set Zero for first Time
        if (!PlayerPrefs.HasKey(CR1))
        {
            PlayerPrefs.SetInt(CR1, 1);
            Debug.Log("CR1, 0");
        }
        if (!PlayerPrefs.HasKey(CR2))
        {
            PlayerPrefs.SetInt(CR2, 0);
            Debug.Log("CR2, 0");
        }
        if (!PlayerPrefs.HasKey(CR3))
        {
            PlayerPrefs.SetInt(CR3, 0);
            Debug.Log("CR3, 0");
        }
        if (!PlayerPrefs.HasKey(CR4))
        {
            PlayerPrefs.SetInt(CR4, 0);
            Debug.Log("CR4, 0");
        }
        if (!PlayerPrefs.HasKey(CR5))
        {
            PlayerPrefs.SetInt(CR5, 0);
            Debug.Log("CR5, 0");
        }
        if (!PlayerPrefs.HasKey(CR6))
        {
            PlayerPrefs.SetInt(CR6, 0);
            Debug.Log("CR6, 0");
        }
        if (!PlayerPrefs.HasKey(CR7))
        {
            PlayerPrefs.SetInt(CR7, 0);
            Debug.Log("CR7, 0");
        }
        if (!PlayerPrefs.HasKey(CR8))
        {
            PlayerPrefs.SetInt(CR8, 0);
            Debug.Log("CR8, 0");
        }
        if (!PlayerPrefs.HasKey(CR9))
        {
            PlayerPrefs.SetInt(CR9, 0);
            Debug.Log("CR9, 0");
        }
        if (!PlayerPrefs.HasKey(CR10))
        {
            PlayerPrefs.SetInt(CR10, 0);
            Debug.Log("CR10, 0");
        }
        if (!PlayerPrefs.HasKey(CR11))
        {
            PlayerPrefs.SetInt(CR11, 0);
            Debug.Log("CR11, 0");
        }
        if (!PlayerPrefs.HasKey(CR12))
        {
            PlayerPrefs.SetInt(CR12, 0);
            Debug.Log("CR12, 0");
        }
        if (!PlayerPrefs.HasKey(CR13))
        {
            PlayerPrefs.SetInt(CR13, 0);
            Debug.Log("CR13, 0");
        }
        if (!PlayerPrefs.HasKey(CR14))
        {
            PlayerPrefs.SetInt(CR14, 0);
            Debug.Log("CR14, 0");
        }
    }

    void MakeInstance()
    {
        if (instance == null)
        {
            instance = this;

        }
    }

    //Character
    public int GetCR()
    {
        return PlayerPrefs.GetInt(CR);
    }

    /// <summary>
    /// ChooseID is updated at once along with the stored value, so the choice is visible before the
    /// next Update refresh.
    /// </summary>
    public void SetCR(int id)
    {
        PlayerPrefs.SetInt(CR, id);
        ChooseID = id;
    }


    /// <summary>
    /// Builds the key by appending the number to CR, so id 3 reads CR3. A nonzero result means
    /// unlocked, and a key that was never written gives 0.
    /// </summary>
    public int GetCR_Lock(int id)
    {
        return PlayerPrefs.GetInt(CR + id.ToString());
    }

    /// <summary>
    /// Marks one character unlocked by writing 1; ids outside 1 to 14 fall to the default and write
    /// CR1 instead. This method never locks a character again.
    /// </summary>
    public void SetCR_Lock(int id_unlock)
    {
        switch (id_unlock)
        {
            case 1:
                PlayerPrefs.SetInt(CR1, 1);
                break;
            case 2:
                PlayerPrefs.SetInt(CR2, 1);
                break;
            case 3:
                PlayerPrefs.SetInt(CR3, 1);
                break;
            case 4:
                PlayerPrefs.SetInt(CR4, 1);
                break;
            case 5:
                PlayerPrefs.SetInt(CR5, 1);
                break;
            case 6:
                PlayerPrefs.SetInt(CR6, 1);
                break;
            case 7:
                PlayerPrefs.SetInt(CR7, 1);
                break;
            case 8:
                PlayerPrefs.SetInt(CR8, 1);
                break;
            case 9:
                PlayerPrefs.SetInt(CR9, 1);
                break;
            case 10:
                PlayerPrefs.SetInt(CR10, 1);
                break;
            case 11:
                PlayerPrefs.SetInt(CR11, 1);
                break;
            case 12:
                PlayerPrefs.SetInt(CR12, 1);
                break;
            case 13:
                PlayerPrefs.SetInt(CR13, 1);
                break;
            case 14:
                PlayerPrefs.SetInt(CR14, 1);
                break;
            default:
                PlayerPrefs.SetInt(CR1, 1);
                break;
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Reading the stored selection every frame keeps ChooseID in step with changes any caller
        // makes through PlayerPrefs.
        ChooseID = PlayerPrefs.GetInt(CR);//Set ID that choose, When we load

        for (int i = 0; i < 14; i++)
        {
            if (GetCR_Lock(i + 1) != 0)
            {
                IsUnlockCR[i] = true;
            }
            else
            {
                IsUnlockCR[i] = false;
            }
        }
    }
}
