using UnityEngine;
using System.Collections;

/// <summary>
/// Local save of the account per server type (Live, Test, Deve) in PlayerPrefs. The key
/// "nadia_hero_init" marks that the save exists; each field is kept under its MyPlayer name.
/// </summary>
public class CGameDef : MonoBehaviour
{
    static readonly string[] s_keys = { "user_id", "nickname", "user_id_Test", "nickname_Test", "user_id_Deve", "nickname_Deve" };

    static System.Random s_random = new System.Random();

    // 첫 실행: 빈 계정 정보를 기록
    public void LocalDB_init()
    {
        foreach (string key in s_keys)
            PlayerPrefs.SetString(key, string.Empty);

        PlayerPrefs.SetInt("nadia_hero_init", 1);
        PlayerPrefs.Save();
    }

    /// <summary>
    /// The player lives in MyServer's client, made in MyServer.Start. If it is not there yet, the
    /// fields are applied once it is, before anything reads them.
    /// </summary>
    public void LocalDB_load()
    {
        if (LocalDB_apply() == false)
            StartCoroutine(LocalDB_wait());
    }

    IEnumerator LocalDB_wait()
    {
        while (LocalDB_apply() == false)
            yield return null;
    }

    bool LocalDB_apply()
    {
        MyPlayer kPlayer = Player_get();
        if (kPlayer == null)
            return false;

        kPlayer.user_id         = PlayerPrefs.GetString("user_id");
        kPlayer.nickname        = PlayerPrefs.GetString("nickname");
        kPlayer.user_id_Test    = PlayerPrefs.GetString("user_id_Test");
        kPlayer.nickname_Test   = PlayerPrefs.GetString("nickname_Test");
        kPlayer.user_id_Deve    = PlayerPrefs.GetString("user_id_Deve");
        kPlayer.nickname_Deve   = PlayerPrefs.GetString("nickname_Deve");
        return true;
    }

    public void LocalDB_save()
    {
        MyPlayer kPlayer = Player_get();
        if (kPlayer == null)
            return;

        PlayerPrefs.SetString("user_id", kPlayer.user_id);
        PlayerPrefs.SetString("nickname", kPlayer.nickname);
        PlayerPrefs.SetString("user_id_Test", kPlayer.user_id_Test);
        PlayerPrefs.SetString("nickname_Test", kPlayer.nickname_Test);
        PlayerPrefs.SetString("user_id_Deve", kPlayer.user_id_Deve);
        PlayerPrefs.SetString("nickname_Deve", kPlayer.nickname_Deve);

        PlayerPrefs.SetInt("nadia_hero_init", 1);
        PlayerPrefs.Save();
    }

    static MyPlayer Player_get()
    {
        MyServer server = MyServer.Instance;
        if (server == null || server.localGame == null)
            return null;
        return server.localGame.kPlayer;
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
