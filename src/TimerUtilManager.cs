using System;
using System.Collections.Generic;
using System.Collections;


/// <summary>
/// 每隔一段时间触发事件的类
/// </summary>
public class TimerUtilManager
{
    /// <summary>
    ///  实例化
    /// </summary>
    public static TimerUtilManager Instance = new TimerUtilManager();
    public static TimerUtilManager instance
    {
        get
        {
            return Instance;
        }
    }
    /// <summary>
    /// 事件委托
    /// </summary>
    private Action timeEndEvent;
    /// <summary>
    /// 剩余时间
    /// </summary>
    float _leftTime = 0;
    System.Random randomTime = new System.Random();
    /// <summary>
    /// 最小随机时间
    /// </summary>
    int _leftTimeMin = 500;//随机时间最小值(单位毫秒)
    /// <summary>
    /// 最大随机时间
    /// </summary>
    int _leftTimeMax = 1000;//随机时间最大值(单位毫秒)
    /// <summary>
    /// 开始计时
    /// </summary>
    bool _isStart = true;
    /// <summary>
    /// 开始或关闭协程
    /// </summary>
    public bool IsStart {
        get
        {
            return _isStart;
        }
        set
        {
            _isStart = value;
        }
    }
    /// <summary>
    /// 毫秒到秒的缩放
    /// </summary>
    float _Scale = 1f / 1000f;//1ms

    /// <summary>
    /// 参数设置(内部严谨判断时)
    /// </summary>
    /// <param name="timeMin">the min time will current time random, millisecond</param>
    /// <param name="timeMax">the max time will current time random, millisecond</param>
    /// <param name="isStart">default channge perinterval start</param>
    /// <param name="timeEnd">套进去的 委托</param>
    public void SettingParam(int timeMin, int timeMax, Action timeEnd,bool isStart = true)
    {
        _leftTimeMin = timeMin;
        _leftTimeMax = timeMax;
        timeEndEvent = timeEnd;
        _isStart = isStart;
    }

    /// <summary>
    /// 设置计时开关（默认关闭）
    /// </summary>
    public void StopUpdateParam(bool isStart = false)
    {
        _isStart = isStart;
    }

    public IEnumerator UpdatePerFrame()
    {
        // The flag is checked once per frame, before and after the wait. Clearing IsStart stops the
        // next tick and ends this coroutine, and ticking again needs a new UpdatePerFrame coroutine.
        while (_isStart) 
        {
            yield return null;
            if (_isStart)
            {
                StartGeneratorRandomTime();
            }
        }
    }

    void StartGeneratorRandomTime()
    {
        // _leftTime starts at 0, so the event fires on the first frame.
        _leftTime -= UnityEngine.Time.deltaTime;
        if (_leftTime <= 0)
        {
            // timeEndEvent must be set through SettingParam before ticking, or Invoke throws on
            // null.
            timeEndEvent.Invoke();
            // Next excludes the upper bound, so 500 and 1000 give a delay of 0.5 to 0.999 s.
            // timeMin above timeMax throws.
            _leftTime = randomTime.Next(_leftTimeMin, _leftTimeMax) * _Scale;
        }
    }

}
