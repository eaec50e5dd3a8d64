/*
 * Static wrapper over PlayerPrefs for saved settings. The generic getters and setters key by the
 * eKey name, while Coin and MoveScale use their own fixed keys with defaults.
 */
using UnityEngine;

public class UserDataManager
{
    public enum eKey
    {
        Coin = 0,
        MoveScale,
    }

    private const string KEY_COIN = "coin";
    private const string KEY_MOVE_SCALE = "move_scale";

    public static void SetBool(eKey key, bool value)
    {
        // Keys are the enum names, "Coin" and "MoveScale", which are not the same strings as
        // KEY_COIN and KEY_MOVE_SCALE, so SetInt(eKey.Coin, …) and the Coin property store
        // separate values.
        PlayerPrefs.SetInt(key.ToString(), value ? 1 : 0);
    }

    public static bool GetBool(eKey key)
    {
        // Bools are stored as 1 or 0; a key never saved reads as 0, so false.
        return PlayerPrefs.GetInt(key.ToString()) == 1;
    }

    public static void SetInt(eKey key, int value)
    {
        PlayerPrefs.SetInt(key.ToString(), value);
    }

    public static int GetInt(eKey key)
    {
        return PlayerPrefs.GetInt(key.ToString());
    }

    public static void SetFloat(eKey key, float value)
    {
        PlayerPrefs.SetFloat(key.ToString(), value);
    }

    public static float GetFloat(eKey key)
    {
        return PlayerPrefs.GetFloat(key.ToString());
    }


    // 코인 데이터 관리
    public static int Coin
    {
        set
        {
            PlayerPrefs.SetInt(KEY_COIN, value);
        }

        get
        {
            return PlayerPrefs.GetInt(KEY_COIN, 0);
        }
    }


    // 이동 감도 관리
    public static float MoveScale
    {
        set
        {
            PlayerPrefs.SetFloat(KEY_MOVE_SCALE, value);
        }

        get
        {
            // Falls back to 1 when nothing is saved, while Coin falls back to 0.
            return PlayerPrefs.GetFloat(KEY_MOVE_SCALE, 1f);
        }
    }
}
