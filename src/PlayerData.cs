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
            return xianShiName == string.Empty ? playerName : xianShiName;
        }
    }

    public ObscuredString ShiJiName
    {
        get
        {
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
            return (string)playerName + playerXingBie;
        }
    }

    public bool SetPlayerName(string n)
    {
        //禁止输入空格
        if (n.IndexOf(" ") >= 0 || n == string.Empty)
        {
            return false;
        }
        playerName = n;
        ObscuredPrefs.SetString(nameKey, playerName);
        return true;

    }

    public bool SetXianShiName(string n)
    {
        //禁止输入空格
        if (n.IndexOf(" ") >= 0 || n == string.Empty)
        {
            return false;
        }

        xianShiName = n;
        ObscuredPrefs.SetString(xianShiNameKey, xianShiName);
        return true;
    }

    public void SetXingBie(int x)
    {
        playerXingBie = x;

        ObscuredPrefs.SetInt(xingBieKey, (int)playerXingBie);
        
    }
    public void Load()
    {

        playerName = ObscuredPrefs.GetString(nameKey, string.Empty);

        xianShiName = ObscuredPrefs.GetString(xianShiNameKey, string.Empty);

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
