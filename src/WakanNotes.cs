/// <summary>
/// Wakan模块的通知名字
/// </summary>
public class WakanNotes
{
    public const string WAKAN_SHOW_PANEL = "WAKAN_SHOW_PANEL"; //显示嘎哈面板
    public const string WAKAN_UpgradeLV_Result = "WAKAN_UpgradeLV_Result"; //升级wakan反馈信息
    /// <summary>
    /// WakanCommand matches this against the notification's Type, not its Name.
    /// </summary>
    public const string WAKAN_ReQ_upgrade = "WAKAN_ReQ_upgrade";   //请求升级wakan
}
