using UnityEngine;

/// <summary>
/// 索引卡数据
/// </summary>
public class CardInfo
{
	public string showImgUrl;	//展示URL
    public string Desc;		    //描述
    /// <summary>
    /// Pieces held out of totalNum; 3 of 5 means 2 are still missing.
    /// </summary>
    public int fragNum;		    //碎片数量
    public int totalNum;		//总碎片数
    public bool isFragment;	    //是否是碎片
	public int cardID;			//卡片ID
	public int prizeID;
	public int type;
	public int enterAccID;		//获得奖品账户
	public bool isTurnOver;		//是否翻过卡牌
}
