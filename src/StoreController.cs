/*
 * Runs a character store screen with fourteen slots, where each slot is a button paired with a
 * flag saying whether that character is owned. On start it reads saved ownership and the current
 * choice from the CharacterSave singleton. It then swaps owned buttons to their character sprite
 * and moves a highlight cover onto the chosen slot. Pressing a slot goes through Unlock, which
 * either selects an owned character and loads gameplay, or asks CoinController to buy it and, on
 * success, saves it as owned and selected. After each change StartInt runs again so the buttons
 * and cover match the saved state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoreController : MonoBehaviour
{
    /// <summary>
    /// Highlight object that ChangePosChoose moves onto the selected slot's button; only its
    /// position is ever changed.
    /// </summary>
    public GameObject cover;
    /// <summary>
    /// Buttons CR1 to CR14 stand for character ids 1 to 14. StartInt, Unlock and ChangePosChoose
    /// each reach them by name, so adding a slot needs a button, a flag, a sprite and a case in all
    /// three.
    /// </summary>
    public Button CR1;
    public Button CR2;
    public Button CR3;
    public Button CR4;
    public Button CR5;
    public Button CR6;
    public Button CR7;
    public Button CR8;
    public Button CR9;
    public Button CR10;
    public Button CR11;
    public Button CR12;
    public Button CR13;
    public Button CR14;
    /// <summary>
    /// Ownership flags per slot: slot 1 starts owned and the rest start locked. StartInt only ever
    /// sets a flag to true, so a refresh never relocks a slot.
    /// </summary>
    public bool CR1_bool = true;
    public bool CR2_bool = false;
    public bool CR3_bool = false;
    public bool CR4_bool = false;
    public bool CR5_bool = false;
    public bool CR6_bool = false;
    public bool CR7_bool = false;
    public bool CR8_bool = false;
    public bool CR9_bool = false;
    public bool CR10_bool = false;
    public bool CR11_bool = false;
    public bool CR12_bool = false;
    public bool CR13_bool = false;
    public bool CR14_bool = false;

    
    /// <summary>
    /// Character sprites indexed from zero, so id n uses cr[n - 1]. The array needs an entry for
    /// every id that can be owned, for example id 14 reads cr[13].
    /// </summary>
    public Sprite[] cr;
    public Sprite unlock;


    /// <summary>
    /// Id of the selected character, 1 to 14. It stays at 1 if CharacterSave.instance is missing
    /// when StartInt runs, and ChangePosChoose treats any other value as 1.
    /// </summary>
    public int ChooseID = 1;
    /// <summary>
    /// Applies the saved ownership and selection as soon as the store scene starts.
    /// </summary>
    private void Start()
    {
        StartInt();
    }
    /// <summary>
    /// Escape, which in Unity also reports the Android back key, returns to the home screen just
    /// like BackButton.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            SceneManager.LoadScene("HomeScreen");

    }
    /// <summary>
    /// Leaves the store without writing anything, since Unlock saves purchases and selections at
    /// the moment they happen.
    /// </summary>
    public void BackButton()
    {
        SceneManager.LoadScene("HomeScreen");
    }

    /// <summary>
    /// Starts a rewarded video through the UnityAds singleton; this class does not react to the
    /// outcome.
    /// </summary>
    public void ShowAd()
    {
        UnityAds.instance.ShowRewardedVideo();
    }
    /// <summary>
    /// Rebuilds the store view from saved data. For each id from 1 to 14, a nonzero GetCR_Lock
    /// result marks the slot owned, shows its character sprite and scales the button to 0.6. The
    /// saved selection is then read and the cover moved onto it. A zero result leaves the slot
    /// untouched, so repeated calls give the same view.
    /// </summary>
    public void StartInt()
    {
        // Without a CharacterSave instance nothing is refreshed and ChooseID keeps whatever value
        // it had.
        if (CharacterSave.instance != null)
        {
            // Example: if slot 1 is saved as owned, GetCR_Lock(1) is nonzero, CR1_bool becomes
            // true and CR1 shows cr[0]. Every block below repeats this with the id one higher than
            // the array index.
            if (CharacterSave.instance.GetCR_Lock(1) != 0)
            {
                CR1_bool = true;
                CR1.GetComponent<Image>().sprite = cr[0];
                CR1.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(2) != 0)
            {
                CR2_bool = true;
                CR2.GetComponent<Image>().sprite = cr[1];
                CR2.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(3) != 0)
            {
                CR3_bool = true;
                CR3.GetComponent<Image>().sprite = cr[2];
                CR3.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(4) != 0)
            {
                CR4_bool = true;
                CR4.GetComponent<Image>().sprite = cr[3];
                CR4.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(5) != 0)
            {
                CR5_bool = true;
                CR5.GetComponent<Image>().sprite = cr[4];
                CR5.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(6) != 0)
            {
                CR6_bool = true;
                CR6.GetComponent<Image>().sprite = cr[5];
                CR6.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(7) != 0)
            {
                CR7_bool = true;
                CR7.GetComponent<Image>().sprite = cr[6];
                CR7.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(8) != 0)
            {
                CR8_bool = true;
                CR8.GetComponent<Image>().sprite = cr[7];
                CR8.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(9) != 0)
            {
                CR9_bool = true;
                CR9.GetComponent<Image>().sprite = cr[8];
                CR9.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(10) != 0)
            {
                CR10_bool = true;
                CR10.GetComponent<Image>().sprite = cr[9];
                CR10.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(11) != 0)
            {
                CR11_bool = true;
                CR11.GetComponent<Image>().sprite = cr[10];
                CR11.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(12) != 0)
            {
                CR12_bool = true;
                CR12.GetComponent<Image>().sprite = cr[11];
                CR12.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(13) != 0)
            {
                CR13_bool = true;
                CR13.GetComponent<Image>().sprite = cr[12];
                CR13.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            if (CharacterSave.instance.GetCR_Lock(14) != 0)
            {
                CR14_bool = true;
                CR14.GetComponent<Image>().sprite = cr[13];
                CR14.GetComponent<RectTransform>().localScale = new Vector3(0.6f, 0.6f, 0.6f);
            }
            // GetCR supplies the saved id; ChangePosChoose falls back to slot 1 for anything
            // outside 1 to 14.
            ChooseID = CharacterSave.instance.GetCR();
            ChangePosChoose(ChooseID);
        }
    }
    /// <summary>
    /// Handles a press on slot id. An owned slot is saved as the current character, the view is
    /// refreshed and the GamePlay scene loads. A locked slot is offered to CoinController.BuyCR.
    /// Only when that returns true is the slot saved as owned and selected, and the store stays
    /// open to show the new sprite and cover. When BuyCR returns false nothing is saved.
    /// CharacterSave.instance must exist, and so must CoinController.instance for locked slots, as
    /// neither is checked here.
    /// </summary>
    public void Unlock(int id)
    {
        switch (id)
        {
            // Example: Unlock(1) with CR1_bool true calls SetCR(1) and StartInt, then loads
            // GamePlay; cases 2 to 14 repeat this with their own id and flag.
            case 1:
                if (CR1_bool)
                {
                    CharacterSave.instance.SetCR(1);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");
                }
                else if (CoinController.instance.BuyCR(CR1_bool) == true)
                {
                    // The lock and the selection are both written before StartInt, which reads
                    // them back to swap the sprite and move the cover.
                    CharacterSave.instance.SetCR_Lock(1);
                    CharacterSave.instance.SetCR(1);
                    StartInt();
                }
                break;
            case 2:
                if (CR2_bool)
                {
                    CharacterSave.instance.SetCR(2);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR2_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(2);
                    CharacterSave.instance.SetCR(2);
                    StartInt();
                }
                break;
            // Example: Unlock(3) with CR3 locked and BuyCR returning true saves lock 3 and
            // selection 3. StartInt then sets CR3_bool, shows cr[2] and moves the cover to CR3,
            // without leaving the store.
            case 3:
                if (CR3_bool)
                {
                    CharacterSave.instance.SetCR(3);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR3_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(3);
                    CharacterSave.instance.SetCR(3);
                    StartInt();
                }
                break;
            case 4:
                if (CR4_bool)
                {
                    CharacterSave.instance.SetCR(4);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR4_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(4);
                    CharacterSave.instance.SetCR(4);
                    StartInt();
                }
                break;
            case 5:
                if (CR5_bool)
                {
                    CharacterSave.instance.SetCR(5);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR5_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(5);
                    CharacterSave.instance.SetCR(5);
                    StartInt();
                }
                break;
            case 6:
                if (CR6_bool)
                {
                    CharacterSave.instance.SetCR(6);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR6_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(6);
                    CharacterSave.instance.SetCR(6);
                    StartInt();
                }
                break;
            case 7:
                if (CR7_bool)
                {
                    CharacterSave.instance.SetCR(7);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR7_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(7);
                    CharacterSave.instance.SetCR(7);
                    StartInt();
                }
                break;
            case 8:
                if (CR8_bool)
                {
                    CharacterSave.instance.SetCR(8);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR8_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(8);
                    CharacterSave.instance.SetCR(8);
                    StartInt();
                }
                break;
            case 9:
                if (CR9_bool)
                {
                    CharacterSave.instance.SetCR(9);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR9_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(9);
                    CharacterSave.instance.SetCR(9);
                    StartInt();
                }
                break;
            case 10:
                if (CR10_bool)
                {
                    CharacterSave.instance.SetCR(10);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR10_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(10);
                    CharacterSave.instance.SetCR(10);
                    StartInt();
                }
                break;
            case 11:
                if (CR11_bool)
                {
                    CharacterSave.instance.SetCR(11);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR11_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(11);
                    CharacterSave.instance.SetCR(11);
                    StartInt();
                }
                break;
            case 12:
                if (CR12_bool)
                {
                    CharacterSave.instance.SetCR(12);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR12_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(12);
                    CharacterSave.instance.SetCR(12);
                    StartInt();
                }
                break;
            case 13:
                if (CR13_bool)
                {
                    CharacterSave.instance.SetCR(13);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR13_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(13);
                    CharacterSave.instance.SetCR(13);
                    StartInt();
                }
                break;
            case 14:
                if (CR14_bool)
                {
                    CharacterSave.instance.SetCR(14);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR14_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(14);
                    CharacterSave.instance.SetCR(14);
                    StartInt();
                }
                break;
            // Any id outside 1 to 14, such as 0 or 15, is handled exactly like slot 1.
            default:
                if (CR1_bool)
                {
                    CharacterSave.instance.SetCR(1);
                    StartInt();
                    SceneManager.LoadScene("GamePlay");

                }
                else if (CoinController.instance.BuyCR(CR1_bool) == true)
                {
                    CharacterSave.instance.SetCR_Lock(1);
                    CharacterSave.instance.SetCR(1);
                    StartInt();
                }
                break;

        }
    }

    




    /// <summary>
    /// Moves the cover to the world position of the button for id, read at call time, so it follows
    /// wherever the layout has placed that button; out-of-range ids land on slot 1.
    /// </summary>
    public void ChangePosChoose(int id)
    {
        switch (id)
        {
            case 1:
                cover.transform.position = CR1.transform.position;
                break;
            case 2:
                cover.transform.position = CR2.transform.position;
                break;
            case 3:
                cover.transform.position = CR3.transform.position;
                break;
            case 4:
                cover.transform.position = CR4.transform.position;
                break;
            case 5:
                cover.transform.position = CR5.transform.position;
                break;
            case 6:
                cover.transform.position = CR6.transform.position;
                break;
            case 7:
                cover.transform.position = CR7.transform.position;
                break;
            case 8:
                cover.transform.position = CR8.transform.position;
                break;
            case 9:
                cover.transform.position = CR9.transform.position;
                break;
            case 10:
                cover.transform.position = CR10.transform.position;
                break;
            case 11:
                cover.transform.position = CR11.transform.position;
                break;
            case 12:
                cover.transform.position = CR12.transform.position;
                break;
            case 13:
                cover.transform.position = CR13.transform.position;
                break;
            case 14:
                cover.transform.position = CR14.transform.position;
                break;
            // Same fallback as Unlock's default case, so an unexpected saved id still leaves a
            // slot highlighted.
            default:
                cover.transform.position = CR1.transform.position;
                break;
        }
    }

}
