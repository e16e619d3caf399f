/*
 * Keeps game settings and progress in PlayerPrefs under fixed keys: aim sensitivity, selected
 * weapon, cash, owned weapons, rate-us state, a first-game flag and a no-ads flag. The first
 * instance to run Awake becomes Instance and survives scene loads. Every property reads or writes
 * PlayerPrefs directly, so no value is cached in the object. Booleans are stored as the integers 1
 * and 0.
 */
using UnityEngine;

public class Prefs : MonoBehaviour {

    static Prefs instance = null;

    /// <summary>
    /// Set in the Inspector; AimSensitivity returns it until a value has been saved.
    /// </summary>
    public float defaultSensi;
    
    string k_RateUsCounter = "RateUsCounter";
    string k_RateDone = "IsRateDone";
    string k_FirstGame = "IsFirstGame";
    string k_NoAdsPurchased = "IsNoAdsPurchased";
    string k_hasWeapon = "HasWeaponNumber";
    string k_selectedWeapon = "SelectedWeapon";
    string k_cash = "Cash";
    string k_aimSensitivity = "AimSensitivity";

    /// <summary>
    /// Private constructor, so no other class can create an instance with new.
    /// </summary>
    Prefs()
    {
    }

    public static Prefs Instance
    {
        get
        {
            return instance;
        }
    }

    public float AimSensitivity
    {
        get
        {
            return PlayerPrefs.GetFloat(k_aimSensitivity, defaultSensi);
        }
        set
        {
            PlayerPrefs.SetFloat(k_aimSensitivity, value);
        }
    }

    public int SelectedWeapon
    {
        get
        {
            return PlayerPrefs.GetInt(k_selectedWeapon, 0);
        }
        set
        {
            PlayerPrefs.SetInt(k_selectedWeapon, value);
        }
    }

    public int CurrentCash
    {
        get
        {
            return PlayerPrefs.GetInt(k_cash, 0);
        }
        set
        {
            PlayerPrefs.SetInt(k_cash, value);
        }
    }

    void Awake()
    {
        // The first instance wins; a copy on another object destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public bool HasWeapon(int weaponNumber)
    {
        // With nothing saved, weapon 0 counts as owned and every other weapon as not owned. The
        // key is the prefix plus the number, e.g. "HasWeaponNumber3".
        int defaultValue = 0;

        if (weaponNumber == 0)
        {
            defaultValue = 1;
        }

        return PlayerPrefs.GetInt(k_hasWeapon + weaponNumber, defaultValue) == 1;
    }

    public void SetHasWeaponStatus(int weaponNumber, bool status)
    {
        int statusValue = status ? 1 : 0;
        PlayerPrefs.SetInt(k_hasWeapon + weaponNumber, statusValue);
    }

    public int RateUsCounter
    {
        get
        {
            return PlayerPrefs.GetInt(k_RateUsCounter, 0);
        }
        set
        {
            PlayerPrefs.SetInt(k_RateUsCounter, value);
        }
    }

    public bool IsRateDone
    {
        get
        {
            return PlayerPrefs.GetInt(k_RateDone, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(k_RateDone, (value ? 1 : 0));
        }
    }

    public bool IsFirstGame
    {
        get
        {
            // Defaults to 1, so a fresh install reports a first game until it is set to false.
            return PlayerPrefs.GetInt(k_FirstGame, 1) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(k_FirstGame, (value ? 1 : 0));
        }
    }

    public bool IsNoAdsPurchased
    {
        get
        {
            return PlayerPrefs.GetInt(k_NoAdsPurchased, 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt(k_NoAdsPurchased, (value ? 1 : 0));
        }
    }
}
