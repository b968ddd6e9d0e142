using UnityEngine;

/// <summary>
/// 中奖纪录单数数据结构
/// </summary>
public class RecordItemInfo
{
    public string address;
    public string name;
    public string dateTime;
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="address">用户地址</param>
    /// <param name="name">用户姓名</param>
    /// <param name="dateTime">中奖时间</param>
    public RecordItemInfo(string address, string name, string dateTime)
    {
        // Stores the arguments as given, including null, and does not parse dateTime.
        this.address = address;
        this.name = name;
        this.dateTime = dateTime;
    }
}
