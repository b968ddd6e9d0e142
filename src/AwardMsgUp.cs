/// <summary>
/// 积分兑换奖品后，和中奖纪录中往后台上传的私信类型，没有私信信息时上传的数据类型
/// </summary>
public class AwardMsgUp
{
    //联系人
    public string contact;

    //联系电话
    public string mobile;

    //联系地址
    public string address;

    //联系邮箱
    public string email;

    //奖品的ID，大于0为实物、富文本奖品、虚拟奖品
    public int prizeId;

    //奖品的编码，prizeId等于0时为碎片ID，否则放置奖品的编码
    public string prizeCode;
}
