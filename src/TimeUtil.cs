/*
 * Static helpers for scheduling, countdowns and tick arithmetic on System.DateTime values. The
 * GetNextOn* methods take a starting moment and return the next matching wall-clock time, moving
 * it a day, a week or a month ahead when it lies before the start. Countdown strings subtract
 * DateTime.UtcNow ticks from an end time and pass the remainder to GetTimeString, which splits it
 * with the TickTo* helpers. Most of those helpers truncate the smaller units and round the last
 * partial unit up. Tick values are expected to be UTC, since every comparison with "now" reads
 * DateTime.UtcNow.
 */
using UnityEngine;
using System;

public class TimeUtil {
    public static bool isSameDate(DateTime a, DateTime b) {
        // Compares only the calendar fields, so the time of day and the DateTimeKind are ignored;
        // a UTC value and a local value with the same date match even if they denote different
        // instants.
        if (a.Year == b.Year && a.Month == b.Month && a.Day == b.Day) {
            return true;
        }
        return false;
    }

    public static DateTime GetNextOnDay(DateTime from, int day, int hour, int minute = 0) {
        DateTime next = from.Date;
        // Subtracting the day of the month lands on the last day of the previous month, so adding
        // day next gives the day-th of from's month; day 1 gives the 1st.
        next = next.AddDays(-next.Day);
        next = next.AddDays(day).AddHours(hour).AddMinutes(minute);
        // Example: from is the 20th at 10:00, day 15 and hour 9 give the 15th at 09:00, which is
        // earlier, so the result moves to the 15th of the next month; a result equal to from is
        // kept.
        if (next < from) {
            next = next.AddMonths(1);
        }
        return next;
    }

    public static DateTime GetNextOnDayOfWeek(DateTime from, DayOfWeek dayofweek, int hour, int minute = 0) {
        // Gives the days ahead to the target weekday, 0 to 6; adding 7 keeps the operand
        // non-negative before the modulo. Example: from Wednesday (3) to Monday (1) gives (1 - 3 +
        // 7) % 7 = 5.
        int value = ((int)dayofweek - (int)from.DayOfWeek + 7) % 7;
        DateTime next = from.Date.AddDays(value).AddHours(hour).AddMinutes(minute);

        // When the target weekday is today and the time has already passed, the next occurrence is
        // a week later.
        if (next < from) {
            next = next.AddDays(7);
        }

        return next;
    }

    public static DateTime GetNextOn(DateTime from, int hour, int minute = 0) {
        DateTime next = from.Date.AddHours(hour).AddMinutes(minute);
        // Only a strictly earlier time moves to tomorrow; a time equal to from is returned
        // unchanged.
        if (next < from) {
            next = next.AddDays(1);
        }

        return next;
    }

    public static long GetRemainTicks(DateTime from, DateTime to) {
        // Negative when to is before from; the result is not clamped.
        TimeSpan ts = to - from;
        return ts.Ticks;
    }

    /// <summary>
    /// from から ticks 後の時刻
    /// </summary>
    /// <returns>The end time.</returns>
    /// <param name="from">From.</param>
    /// <param name="ticks">Ticks.</param>
    public static DateTime GetEndTime(DateTime from, long ticks) {
        // AddTicks throws ArgumentOutOfRangeException when the result falls outside the DateTime
        // range.
        DateTime to = from.AddTicks(ticks);
        return to; 
    }

    // 今までに ticks まで進んだかを調べる
    public static bool hasPassed(long ticks) {
        long current = DateTime.UtcNow.Ticks;
        // ticks must be UTC ticks to compare against DateTime.UtcNow; a value equal to now counts
        // as passed.
        return (ticks <= current);
    }

    // 秒を加算した tick 数 (UTC)
    public static long GetEndTimeTicksFromNow(float sec) {
        return DateTime.UtcNow.AddSeconds(sec).Ticks;
    }

    // 引数は utc ticks 
    public static string GetRemainTimeString(long endTimeTicks, bool shorten = false) {
        // The Utc kind set here is not read downstream; only the tick count is compared with
        // UtcNow.
        return GetRemainTimeString(ConvertToDateTime(endTimeTicks), "D", "H", "M", "S", shorten);
    }

    public static string GetRemainTimeString(DateTime endTime, bool shorten = false) {
        return GetRemainTimeString(endTime, "D", "H", "M", "S", shorten);
    }

    public static string GetRemainTimeString(DateTime endTime, string dstr, string hstr, string mstr, string sstr, bool shorten = false) {
        // endTime must already be in UTC, because its raw ticks are compared with UtcNow and its
        // Kind is neither checked nor converted.
        long remain = endTime.Ticks - DateTime.UtcNow.Ticks;
        return GetTimeString(remain, dstr, hstr, mstr, sstr, shorten);
    }

    public static string GetRemainTimeStringWithColon(long endTimeTicks) {
        int hour, min, sec;
        long remain = endTimeTicks - DateTime.UtcNow.Ticks;
        // Hours are not folded into days and the fields are not zero-padded; e.g. 3725.2 seconds
        // rounds up to 3726 and prints 1:2:6.
        TickToHourAndMinAndSec(remain, out hour, out min, out sec);

        return string.Format("{0}:{1}:{2}", hour, min, sec);

    }

    public static string GetTimeString(long remain, bool shorten = false) {
        return GetTimeString(remain, "D", "H", "M", "S", shorten);
    }

    public static string GetTimeString(long remain, string dstr, string hstr, string mstr, string sstr, bool shorten = false) {
        int day, hour;
        // Tries units from largest down: days and hours, then hours and minutes, then minutes and
        // seconds. It formats the two largest, dropping the second when it is zero or when shorten
        // is set.
        TickToDayAndHour(remain, out day, out hour);
        // Example: 23h 30m rounds up to 24 hours, giving day 1 and hour 0, so the result is 1D
        // rather than 23H 30M.
        if (day == 0) {
            int min;
            // Each stage recomputes from remain with its own rounding, so 2h 30m 10s (9010 s)
            // shows as 2H 31M, because the leftover 10 seconds push the minutes up.
            TickToHourAndMin(remain, out hour, out min);
            if (hour == 0) {
                int sec;
                TickToMinAndSec(remain, out min, out sec);
                if (min == 0) {
                    // A remain of zero yields 0 followed by sstr.
                    return string.Format("{0}{1}", sec, sstr);
                }
                else {
                    if (sec > 0 && !shorten) {
                        return string.Format("{0}{1} {2}{3}", min, mstr, sec, sstr);
                    }
                    else {
                        return string.Format("{0}{1}", min, mstr);
                    }
                }
            }
            else {
                if (min > 0 && !shorten) {
                    return string.Format("{0}{1} {2}{3}", hour, hstr, min, mstr);
                }
                else {
                    return string.Format("{0}{1}", hour, hstr);
                }
            }
        }
        else {
            if (hour > 0 && !shorten) {
                return string.Format("{0}{1} {2}{3}", day, dstr, hour, hstr);
            }
            else {
                return string.Format("{0}{1}", day, dstr);
            }
        }
    }

    // 時間と分の残り時間を取得する 
    // 0時間0分のときは秒単位で返す 
    public static string TickToHourAndMin(long tick) {
        int hour, min;
        TickToHourAndMin(tick, out hour, out min);

        if (min == 0 && hour == 0) {
            int sec;
            TickToMinAndSec(tick, out min, out sec);
            return sec.ToString("00") + "sec";
        }

        // ToString("00") pads to at least two digits, e.g. 2 hours 5 minutes gives 02hour05min.
        return hour.ToString("00") + "hour" + min.ToString("00") + "min";
    }

    /// <summary>
    /// 日と時間を求める
    /// tick は時間単位に切り上げてから計算する
    /// </summary>
    /// <param name="tick"></param>
    /// <param name="day"></param>
    /// <param name="hour"></param>
    public static void TickToDayAndHour(long tick, out int day, out int hour) {
        // ティック → 分 → 時間  切り上げて時間単位にする
        tick /= 10000000;
        tick /= 60;
        // Seconds and then minutes are truncated, and only leftover minutes round the hour up, so
        // 1h 0m 59s gives 1 hour while 1h 1m gives 2 hours.
        tick = tick / 60 + (tick % 60 > 0 ? 1 : 0);
        // Example: exactly 50 hours splits into day 2 and hour 2.
        hour = (int)(tick % 24);
        day = (int)(tick / 24);
    }

    /// <summary>
    /// 時間、分、秒を求める
    /// tick は秒単位に切り上げてから計算する
    /// </summary>
    /// <param name="tick"></param>
    /// <param name="hour"></param>
    /// <param name="min"></param>
    /// <param name="sec"></param>
    public static void TickToHourAndMinAndSec(long tick, out int hour, out int min, out int sec) {
        // ティック → 秒  切り上げて秒単位にする
        var s = tick / 10000000 + (tick % 10000000 > 0 ? 1 : 0);
        // One second is 10,000,000 ticks, and any remainder rounds s up; hours are not capped at
        // 24.
        sec = (int)(s % 60);
        min = (int)(s / 60);
        hour = min / 60;
        min = min % 60;
    }

    public static string TickToDayAndHour(long tick) {
        int day, hour;
        TickToDayAndHour(tick, out day, out hour);
        // A zero day count falls through to the last branch, which also prints 0hour.
        if (day != 0 && hour == 0) {
            return string.Format("{0}day", day);
        }
        else if (day != 0 && hour != 0) {
            return string.Format("{0}day {1}hour", day, hour);
        }
        else {
            return string.Format("{0}hour", hour);
        }
    }
    public static void TickToHourAndMin(long tick, out int hour, out int min) {
        tick = tick / 10000000;
        // Seconds are truncated first, then any leftover seconds round the minute up, so 59
        // seconds gives 1 minute while 0.5 seconds gives 0.
        tick = tick / 60 + (tick % 60 > 0 ? 1 : 0);
        min = (int)(tick % 60);
        hour = (int)(tick / 60);
    }

    public static void TickToMinAndSec(long tick, out int min, out int sec) {
        // Rounds up to whole seconds; minutes are not capped at 60, so 90 minutes gives min 90.
        tick = tick / 10000000 + (tick % 10000000 > 0 ? 1 : 0);
        sec = (int)(tick % 60);
        min = (int)(tick / 60);
    }

    public static string TickToMinAndSec(long tick) {
        int min, sec;
        TickToMinAndSec(tick, out min, out sec);
        if (min == 0 && sec == 0) {
            return "00:00";
        }
        else { 
            // Minutes of 100 or more print with three or more digits.
            return min.ToString("00") + ":" + sec.ToString("00");
        }
    }

    /// <summary>
    /// 残り時間を計算する
    /// </summary>
    /// <param name="lastTick">前回貯め終わった時間</param>
    /// <param name="maxTick">貯め中の時間</param>
	public static long CalcRemainTime(long lastTick, long maxTick) {
        // lastTick must be in UTC ticks, to match GetCurrentTick.
        long currentTick = GetCurrentTick();
        long diff = currentTick - lastTick;
        long remain = 0;
        // Example: a maxTick of 10 minutes with 4 minutes since lastTick leaves 6 minutes; 10 or
        // more minutes elapsed clamps the result to 0.
        if (diff < maxTick) {
            remain = maxTick - diff;
        }
        else {
            remain = 0;
        }
        return remain;
    }

    /// <summary>
    /// Get the current utc tick.
    /// </summary>
    /// <returns>The current utc tick.</returns>
    public static long GetCurrentTick() {
        long currentTick = DateTime.UtcNow.Ticks;
        return currentTick;
    }

    /// <summary>
    /// Gets the time string.
    /// </summary>
    /// <returns>The time string.</returns>
    /// <param name="tick">Tick.</param>
    public static string ConvertToTimeString(long tick) {
        // No Kind is set and no zone conversion happens, so UTC ticks print as UTC. The year's
        // "00" format still prints every digit, giving a yyyy-MM-dd HH:mm shape.
        DateTime dt = new DateTime(tick);
        return string.Format("{0}-{1}-{2} {3}:{4}",
                             dt.Year.ToString("00"),
                             dt.Month.ToString("00"),
                             dt.Day.ToString("00"),
                             dt.Hour.ToString("00"),
                             dt.Minute.ToString("00"));
    }

    public static DateTime ConvertToDateTime(long tick) {
        // Marks the ticks as UTC without converting them.
        return new DateTime(tick, DateTimeKind.Utc);
    }

    public static float GetElapsedSeconds(long ticks) {
        // Positive when ticks lies in the past; the float result keeps about seven significant
        // digits.
        return TickToSeconds(DateTime.UtcNow.Ticks - ticks);
    }

    public static long GetElapsedTicks(long ticks) {
        return DateTime.UtcNow.Ticks - ticks;
    }

    public static float TickToSeconds(long ticks) {
        // Each tick is 100 ns, which is 1e-7 seconds.
        return ticks * 1E-07F;
    }

    public static long SecondsToTicks(float secs) {
        // The cast truncates toward zero.
        return (long)(secs * 1E+07f);
    }

    public static long HoursToTicks(float h) {
        // One hour is 3600 * 10^7 = 36,000,000,000 ticks; the product is computed in float before
        // the cast.
        return (long)(h * 60 * 60 * 1E+07f);
    }

    public static long MinToTicks(int min) {
        // 600,000,000 ticks is one minute (60 * 10^7); casting min to long first keeps the
        // multiplication from overflowing int.
        return (long)min * 600000000L;
    }


}
