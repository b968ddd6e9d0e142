using UnityEngine;
using ZALMERIOEngine.Data.Dungeon;
using ZALMERIOEngine.Log;
using Globals;

/// <summary>
/// 兑奖面板和兑换面板的传输的数据结构
/// 发现兑换面板和兑奖面板通用，统一使用这个数据结构预计两者可以优化为一个
/// </summary>
public class PrizePanelTransferData
{
    public GoodsType type;           //奖品类型,0为碎片，1为实物，2为虚拟
    /// <summary>
    /// Stored as object, so readers must cast it according to type. It may be null.
    /// </summary>
    public object value;             //奖品
    public long currentSevTime;		//服务器返回的时间

	
	/// <summary>
	/// 构造方法
	/// </summary>
	/// <param name="type">奖品类型</param>
	/// <param name="value">奖品</param>
	public PrizePanelTransferData(GoodsType type,object value = null)
	{
        this.type = type;
        this.value = value;
        // Starts at 0 until it is set from a server reply.
        currentSevTime = 0;
	}
}
