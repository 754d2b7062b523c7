using System;

/// <summary>
/// The player's coins, hp, stamina and language. Each is saved through DataManager when it is set
/// and runs its change handlers; the saved values are read on first use and again by LoadData.
/// </summary>
public static class UserData
{
    private static bool m_IsLoad = false;

    private static int m_Coin = 0;
    private static int m_Hp = 5;
    private static int m_Stamina = 100;
    private static Language m_Language = Language.English;

    private static vv_Handler m_CoinCountHandler = null;
    private static vv_Handler m_HpCountHandler = null;
    private static vv_Handler m_StaminaCountHandler = null;

    public static int coin
    {
        get
        {
            Check_Load();
            return m_Coin;
        }
        set
        {
            Check_Load();
            m_Coin = value;
            DataManager.Shard.Save_Data("User_Coin", m_Coin.ToString());
            if (m_CoinCountHandler != null)
                m_CoinCountHandler();
        }
    }

    public static int hp
    {
        get
        {
            Check_Load();
            return m_Hp;
        }
        set
        {
            Check_Load();
            m_Hp = value;
            DataManager.Shard.Save_Data("User_Hp", m_Hp.ToString());
            if (m_HpCountHandler != null)
                m_HpCountHandler();
        }
    }

    public static int stamina
    {
        get
        {
            Check_Load();
            return m_Stamina;
        }
        set
        {
            Check_Load();
            m_Stamina = value;
            DataManager.Shard.Save_Data("User_Stamina", m_Stamina.ToString());
            if (m_StaminaCountHandler != null)
                m_StaminaCountHandler();
        }
    }

    public static Language language
    {
        get
        {
            Check_Load();
            return m_Language;
        }
        set
        {
            Check_Load();
            m_Language = value;
            DataManager.Shard.Save_Data("User_Language", m_Language.ToString());
        }
    }

    private static void Check_Load()
    {
        if (!m_IsLoad)
        {
            LoadData();
        }
    }

    /// <summary>
    /// Reads every value back, with hp 5, stamina 100, coin 0 and English on a first run. It also
    /// seeds "Stamina_Time" with "0" (no refill pending), which Menu_Stamina and Shop_Popup parse
    /// in Start.
    /// </summary>
    public static void LoadData()
    {
        m_IsLoad = true;

        string t_Coin = DataManager.Shard.Load_Data("User_Coin");
        m_Coin = t_Coin == null ? 0 : int.Parse(t_Coin);

        string t_Hp = DataManager.Shard.Load_Data("User_Hp");
        m_Hp = t_Hp == null ? 5 : int.Parse(t_Hp);

        string t_Stamina = DataManager.Shard.Load_Data("User_Stamina");
        m_Stamina = t_Stamina == null ? 100 : int.Parse(t_Stamina);

        string t_Language = DataManager.Shard.Load_Data("User_Language");
        m_Language = t_Language == null ? Language.English : (Language)Enum.Parse(typeof(Language), t_Language);

        if (DataManager.Shard.Load_Data("Stamina_Time") == null)
        {
            DataManager.Shard.Save_Data("Stamina_Time", "0");
        }
    }

    /// <summary>
    /// Drops every change handler; each screen calls it as it starts, before its labels register.
    /// </summary>
    public static void ClearHandler()
    {
        m_CoinCountHandler = null;
        m_HpCountHandler = null;
        m_StaminaCountHandler = null;
    }

    /// <summary>
    /// With _isOnly the handler replaces those registered before, so it is the value's only one;
    /// otherwise it is added to them.
    /// </summary>
    public static void RegisterCoinCountHandler(vv_Handler _handler, bool _isOnly)
    {
        if (_isOnly)
            m_CoinCountHandler = null;
        m_CoinCountHandler += _handler;
    }

    public static void RegisterHpCountHandler(vv_Handler _handler, bool _isOnly)
    {
        if (_isOnly)
            m_HpCountHandler = null;
        m_HpCountHandler += _handler;
    }

    public static void RegisterStaminaCountHandler(vv_Handler _handler, bool _isOnly)
    {
        if (_isOnly)
            m_StaminaCountHandler = null;
        m_StaminaCountHandler += _handler;
    }
}
