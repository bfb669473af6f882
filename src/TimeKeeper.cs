/*
 * Polled interval timer. ShouldExecute is true while the timer is enabled and either the one-shot
 * flag is set or more than Interval milliseconds of Environment.TickCount have passed since
 * construction or the last Reset. Callers check it, then call Reset to clear the flag and restart
 * the timing.
 */
using System;

public class TimeKeeper
{
    // Properties
    public Int32 Interval { get; set; }                 // 触发相隔的tick数
    public bool IsEnabled { get; set; }                 // 是否启用

    // ------------------------------------------------------------------------------------------------------------
    // fields
    // ------------------------------------------------------------------------------------------------------------
    private bool   _should_execute   = false;           // 设置一次运行
    private Int32  _last_execut_time = Environment.TickCount;     // 最后执行时间

    // ------------------------------------------------------------------------------------------------------------
    public TimeKeeper(Int32 interval)
    {
        this.IsEnabled      = true;
        this.Interval       = interval;
    }

    // ------------------------------------------------------------------------------------------------------------
    // properties
    // ------------------------------------------------------------------------------------------------------------
    public bool ShouldExecute
    {
        get { 
            return (IsEnabled && 
                (_should_execute || 
                ((Environment.TickCount - _last_execut_time) > Interval))); 
        }
        set { this._should_execute = value; }
    }
    public void Reset()
    {
        _should_execute = false;
        _last_execut_time = Environment.TickCount;
    }
    
}
