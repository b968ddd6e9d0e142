using UnityEngine;
/// <summary>
/// 兑奖面板上面的奖品数据结构
/// </summary>
public class MyPrizeItemInfo
{
	public int prizeId;					//实物奖品的奖品ID
	public string imgPrizeUrl;			//图片URL
	public string prizeName;			//奖品名称
	/// <summary>
	/// A code string kept separate from the numeric prizeId for redemption.
	/// </summary>
	public string prizeCode;			//奖品码
	public int enterAccID;				//获得奖品账户
}
