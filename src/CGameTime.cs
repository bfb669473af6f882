using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Game clock in the "yyyy-MM-dd HH:mm:ss" form the server uses. It starts at the real time of
/// its first use and then follows the engine's game time (Time.time), so it keeps pace with the
/// frames rather than the wall clock. It never runs backwards when the engine's time restarts.
/// </summary>
public class CGameTime
{
    public const string FORMAT = "yyyy-MM-dd HH:mm:ss";

    static CGameTime s_instance = null;
    public static CGameTime Instance
    {
        get
        {
            if (s_instance == null) { s_instance = new CGameTime(); }
            return s_instance;
        }
    }

    DateTime m_base;            // 게임시간 0 일때의 시각
    float m_time_last = -1f;

    public DateTime GetNow()
    {
        float t = Time.time;
        if (m_time_last < 0f) { m_base = DateTime.Now.AddSeconds(-t); }
        else if (t < m_time_last) { m_base = m_base.AddSeconds(m_time_last); }
        m_time_last = t;

        return m_base.AddSeconds(t);
    }

    public string GetNowTime()
    {
        return GetNow().ToString(FORMAT, CultureInfo.InvariantCulture);
    }

    // A string not in FORMAT reads as now.
    public DateTime StringToDate(string _str)
    {
        DateTime rt;
        if (DateTime.TryParseExact(_str, FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out rt))
            return rt;
        return GetNow();
    }
}
