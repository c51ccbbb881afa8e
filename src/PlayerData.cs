/*
 * Holds the player's name, display name and gender in a lazily created singleton, stored in
 * ObscuredPrefs under fixed keys. The constructor reads nothing, so Load must run before the
 * getters return saved values. Each setter writes to prefs at once.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class PlayerData {
    
    private static PlayerData _instance;

    private ObscuredString nameKey = "PlayerName_NewKey";

    private ObscuredString xianShiNameKey = "XianShiName_NewKey";

    private ObscuredString xingBieKey = "PlayerXingBie_NewKey";

    private ObscuredString playerName;

    private ObscuredString xianShiName;

    private ObscuredInt playerXingBie;

    private ObscuredInt playerTouXiang;
    private ObscuredString touXiangKey;

    private ObscuredString playerMiMa;
    private ObscuredString miMaKey;

    private PlayerData()
    {
    }

    public ObscuredString PlayerName
    {
        get
        {
            return playerName;
        }
    }

    public ObscuredString XianShiName
    {
        get
        {
            // After Load an unset display name is the empty string, so the account name is
            // returned in its place.
            return xianShiName == string.Empty ? playerName : xianShiName;
        }
    }

    public ObscuredString ShiJiName
    {
        get
        {
            // Returns the stored display name with no fallback, so an unset one comes back empty.
            return xianShiName;
        }
    }

    public ObscuredInt PlayerXingBie
    {
        get
        {
            return playerXingBie;
        }
    }

    public ObscuredInt PlayerTouXiang
    {
        get
        {
            return playerTouXiang;
        }
    }

    public ObscuredString PlayerMiMa
    {
        get
        {
            return playerMiMa;
        }
    }

    public ObscuredString PlayerKey
    {
        get
        {
            // Concatenates the name and the gender number, so "abc" with 1 gives "abc1".
            return (string)playerName + playerXingBie;
        }
    }

    public bool SetPlayerName(string niCheng)
    {
        //禁止输入空格
        if (niCheng.IndexOf(" ") >= 0 || niCheng == string.Empty)
        {
            // An ordinary space or an empty name returns false and leaves the stored name
            // unchanged. A null argument throws on IndexOf.
            return false;
        }
        playerName = niCheng;
        ObscuredPrefs.SetString(nameKey, playerName);
        return true;

    }

    public bool SetXianShiName(string niCheng)
    {
        //禁止输入空格
        if (niCheng.IndexOf(" ") >= 0 || niCheng == string.Empty)
        {
            return false;
        }

        xianShiName = niCheng;
        ObscuredPrefs.SetString(xianShiNameKey, xianShiName);
        return true;
    }

    public void SetXingBie(int xingBie)
    {
        playerXingBie = xingBie;

        ObscuredPrefs.SetInt(xingBieKey, playerXingBie);
        
    }
    public void Load()
    {

        playerName = ObscuredPrefs.GetString(nameKey, string.Empty);

        xianShiName = ObscuredPrefs.GetString(xianShiNameKey, string.Empty);

        // Gender defaults to 0 when it has never been saved.
        playerXingBie = ObscuredPrefs.GetInt(xingBieKey, 0);

    }

    public static PlayerData GetInstance()
    {
        if (_instance == null)
        {

            _instance = new PlayerData();

        }
        return _instance;
    }
}
