using UnityEngine;
/// <summary>
/// 获得碎片后查看
/// </summary>
public class AfterFragPanelInfo
{
    //图片的URL
    public string[] topShowTexUrl;

    //卡片名字
    public string fragName;

    //碎片总数量
    public int totalNum;

    //碎片价格
    public int price;

    //活动开始时间
    public string beginTime;

    //活动结束时间
    public string endTime;

    //碎片说明
    public string goodDetailDesc;

    //中奖记录名称
    public string[] recordNames;

    //中奖时间
    public string[] recordTimes;

	//商品码
	public string prizeCode;
	
	//企业名称
	public string enterpriseName;
	
	//企业电话
	public string phoneNum;

    /// <summary>
    /// General contact details, separate from the exchange-channel fields below.
    /// </summary>
    public string address;
    public string webAddress;
    /// <summary>
    /// Store pickup and express exchange each carry their own address and phone, distinct from
    /// phoneNum.
    /// </summary>
    public string physicalStoreAddress;         //线下商店兑换的地址
    public string physicalStorePhoneNum;         //线下商店兑换的电话
    public string physicalExpressAddress;       //快速通道兑换的地址
    public string physicalExpressPhoneNum;       //快速通道兑换的电话
    public string virtualGoodMail;
}
