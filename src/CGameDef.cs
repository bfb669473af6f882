using UnityEngine;

/// <summary>
/// Local save of the account per server type (Live, Test, Deve) in PlayerPrefs. The key
/// "nadia_hero_init" marks that the save exists; each field is kept under its MyPlayer name.
/// </summary>
public class CGameDef : MonoBehaviour
{
    static System.Random s_random = new System.Random();

    // First run: only the mark, as a missing key reads as an empty string.
    public void LocalDB_init()
    {
        PlayerPrefs.SetInt("nadia_hero_init", 1);
        PlayerPrefs.Save();
    }

    // CGame calls this after the first frame, when MyServer.Start has made the player.
    public void LocalDB_load()
    {
        MyPlayer kPlayer = CGame.Instance.GetPlayer();

        kPlayer.user_id         = PlayerPrefs.GetString("user_id");
        kPlayer.nickname        = PlayerPrefs.GetString("nickname");
        kPlayer.user_id_Test    = PlayerPrefs.GetString("user_id_Test");
        kPlayer.nickname_Test   = PlayerPrefs.GetString("nickname_Test");
        kPlayer.user_id_Deve    = PlayerPrefs.GetString("user_id_Deve");
        kPlayer.nickname_Deve   = PlayerPrefs.GetString("nickname_Deve");
    }

    public void LocalDB_save()
    {
        MyPlayer kPlayer = CGame.Instance.GetPlayer();

        PlayerPrefs.SetString("user_id", kPlayer.user_id);
        PlayerPrefs.SetString("nickname", kPlayer.nickname);
        PlayerPrefs.SetString("user_id_Test", kPlayer.user_id_Test);
        PlayerPrefs.SetString("nickname_Test", kPlayer.nickname_Test);
        PlayerPrefs.SetString("user_id_Deve", kPlayer.user_id_Deve);
        PlayerPrefs.SetString("nickname_Deve", kPlayer.nickname_Deve);

        PlayerPrefs.SetInt("nadia_hero_init", 1);
        PlayerPrefs.Save();
    }

    // 영문 대소문자+숫자 랜덤 아이디
    public static string GetGuid(int length)
    {
        const string chars = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        char[] buf = new char[length];
        for (int i = 0; i < length; i++)
            buf[i] = chars[s_random.Next(chars.Length)];
        return new string(buf);
    }
}
