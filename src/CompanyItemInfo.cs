using UnityEngine;
/// <summary>
/// 关于企业面板弹出的联系企业后的一条条信息的数据类型
/// </summary>
public class CompanyItemInfo
{
    //标识信息信息的类型
    public string tag;

    //记录联系信息
    public string content;

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="tag">标识信息的类型</param>
    /// <param name="content">联系信息</param>
    public CompanyItemInfo(string tag, string content)
    {
        // Both values are stored unchanged, including null. The tag names the kind of contact held
        // in content.
        this.tag = tag;
        this.content = content;
    }
}
