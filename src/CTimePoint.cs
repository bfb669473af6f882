using System;

/// <summary>
/// A point that refills by one every interval since the last time, up to a maximum (stamina).
/// Times are CGameTime strings; at the maximum the clock waits, so a refill counts from the first
/// point spent.
/// </summary>
public class CTimePoint
{
    int m_interval      = 300;      // 초
    int m_point_cur     = 0;
    int m_point_max     = 0;
    DateTime m_time_last;

    public void TimePoint_init_client(int _interval, int _cur, int _max, string _time_last)
    {
        m_interval      = _interval;
        m_point_cur     = _cur;
        m_point_max     = _max;
        m_time_last     = CGameTime.Instance.StringToDate(_time_last);
    }

    public void TimePoint_update_client()
    {
        DateTime now = CGameTime.Instance.GetNow();

        if (m_point_cur >= m_point_max)
        {
            m_time_last = now;
            return;
        }

        int add = (int)((now - m_time_last).TotalSeconds / m_interval);
        if (add <= 0)
            return;

        m_point_cur = Math.Min(m_point_cur + add, m_point_max);
        m_time_last = m_time_last.AddSeconds((double)add * m_interval);
    }

    public int Get_point_cur()
    {
        return m_point_cur;
    }
}
