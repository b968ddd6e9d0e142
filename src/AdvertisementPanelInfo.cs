using UnityEngine;
using Globals;
/// <summary>
/// 活动详情面板数据
/// </summary>
public class AdvertisementPanelInfo
{
	//图片的URL
    public string[] topShowTexUrl;

    //活动名称
    public string advertisementName;

    //活动价格
    public int price;

    //活动说明
    public string goodDetailDesc;

    //礼品ID
    public int goodsID;

    //礼品编码
    public string codeLabel;
     
    //二维码
    public string twoDimensionTexUrl;

    //礼品提供者，企业名称
    public string goodsProvider;

	//礼品名称
	public string goodsName;
	
	//礼品价格
	public int goodsPrice;
	
	//礼品描述
	public string goodsDetails;

    //联系企业名称
    public string enterpriseName;

    //企业电话区号
    public string phoneZoneNo;

    //企业电话
    public string phoneNo;

    //企业电话分机号
    public string extendNo;

    //其它联系地址
    public string address;

    //企业官网
    public string webAddress;

    //联系邮件
    public string email;

    //企业的微信
    public string weiXinNum;

    //企业的QQ
    public string qqNum;

    //企业的微博
    public string blog;
}
