/*
 * Pairs a requested card type with optional data for the prize or exchange panel; the constructor
 * only stores both, so prizePanelTrans is null when it is omitted.
 */
using UnityEngine;
using ZALMERIOEngine.Data.Dungeon;
using ZALMERIOEngine.Data.KFHD;

/// <summary>
/// 图片面板传输的数据结构
/// </summary>
public class PicturePanelTransferData
{
    public int cardType;                   //请求的卡片类型，奖品，碎片
    public PrizePanelTransferData prizePanelTrans;   //传输给兑奖面板或兑换面板的数据结构

    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="cardType">卡片类型，0可兑换奖品，1所有奖品，2碎片</param>
	public PicturePanelTransferData(int cardType, PrizePanelTransferData prizePanelTrans = null)
    {
        this.cardType = cardType;
        this.prizePanelTrans = prizePanelTrans;
    }
}
