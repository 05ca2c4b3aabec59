/*
 * Stores a saved run in PlayerPrefs under fixed keys, one set per board cell, with the cell index
 * appended to the key. Only the first instance is kept across scene loads, and a later copy
 * destroys its own object. Reads and writes go straight to PlayerPrefs and nothing is cached here,
 * so values reach disk only when PlayerPrefs is saved.
 */
using UnityEngine;

/// <summary>
/// Keeps a run between games: the score (0 means no saved run), the ball count, and per cell of the
/// 8 x 7 board a block's life, its shape and an item's type.
/// </summary>
public class SaveGameController : MonoBehaviour
{
    public static SaveGameController instance;

    public const string SCORE = "SaveScore";
    public const string AMOUNTOFBALL = "SaveAmountOfBall";
    public const string BOX = "SaveBox";
    public const string TYPE = "SaveType";
    public const string ITEM = "SaveItem";

    /// <summary>
    /// 8 rows by 7 columns; cell keys run from "SaveBox0" to "SaveBox55".
    /// </summary>
    public int AMOUNTOFBOX = 56;

    private void Awake()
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

    public int GetValue_Score()
    {
        // A missing key reads as 0, the same as a cleared one.
        return PlayerPrefs.GetInt(SCORE);
    }

    public void SetValue_Score(int score)
    {
        PlayerPrefs.SetInt(SCORE, score);
    }

    public int GetValue_AmounOfBall()
    {
        return PlayerPrefs.GetInt(AMOUNTOFBALL);
    }

    public void SetValue_AmounOfBall(int amount)
    {
        PlayerPrefs.SetInt(AMOUNTOFBALL, amount);
    }

    public int GetValue_Boxs(int i)
    {
        // The key is the prefix plus the index, e.g. "SaveBox12".
        return PlayerPrefs.GetInt(BOX + i);
    }

    public void SetValue_Boxs(int i, int life)
    {
        PlayerPrefs.SetInt(BOX + i, life);
    }

    public int GetValue_Types(int i)
    {
        return PlayerPrefs.GetInt(TYPE + i);
    }

    public void SetValue_Types(int i, int type)
    {
        PlayerPrefs.SetInt(TYPE + i, type);
    }

    public int GetValue_Items(int i)
    {
        return PlayerPrefs.GetInt(ITEM + i);
    }

    public void SetValue_Items(int i, int type)
    {
        PlayerPrefs.SetInt(ITEM + i, type);
    }

    /// <summary>
    /// Writes zeros rather than deleting keys, which reads the same to the getters.
    /// </summary>
    public void ResetBox()
    {
        for (int i = 0; i < AMOUNTOFBOX; i++)
        {
            SetValue_Boxs(i, 0);
            SetValue_Types(i, 0);
            SetValue_Items(i, 0);
        }
    }

    public void ResetEveryThing()
    {
        SetValue_Score(0);
        SetValue_AmounOfBall(0);
        ResetBox();
    }
}
