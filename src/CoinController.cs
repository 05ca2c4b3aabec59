/*
 * Holds the player's coin balance in PlayerPrefs under COIN behind one persistent instance. Its
 * helpers set, add, subtract, charge for a character and reward a video, and _coin mirrors the
 * stored value each frame.
 */
using UnityEngine;

public class CoinController : MonoBehaviour
{
    public static CoinController instance;

    //Coin Devices
    public const string COIN = "COIN";

    public int _coin;


    private void Awake()
    {
        _coin = PlayerPrefs.GetInt(COIN);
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

    //Coin device Save and Load
    public int GetCoinFromDevice()
    {
        return PlayerPrefs.GetInt(COIN);
    }

    public void SetCoinToDevice(int coin)
    {
        PlayerPrefs.SetInt(COIN, coin);
    }

    public void AddCoinToDevice(int _number)
    {
        PlayerPrefs.SetInt(COIN, PlayerPrefs.GetInt(COIN) + _number);
    }

    public void MinusCoinToDevice(int _number)
    {
        PlayerPrefs.SetInt(COIN, PlayerPrefs.GetInt(COIN) - _number);
    }

    /// <summary>
    /// Charges 200 coins only for a locked character: with 250 stored it leaves 50 and returns
    /// true, and with 150 it changes nothing and returns false. It does not record the unlock
    /// itself.
    /// </summary>
    public bool BuyCR(bool IsUnlock)
    {
        if (IsUnlock == false)
        {
            if (PlayerPrefs.GetInt(COIN) >= 200)
            {
                PlayerPrefs.SetInt(COIN, PlayerPrefs.GetInt(COIN) - 200);
                return true;
            }
            else return false;
        }
        else return false;
    }

    public void AddCoinWatchVideo()
    {
        PlayerPrefs.SetInt(COIN, PlayerPrefs.GetInt(COIN) + 40);
    }

    // Update is called once per frame
    void Update()
    {
        _coin = PlayerPrefs.GetInt(COIN);
    }
}
