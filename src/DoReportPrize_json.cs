using Managers.ModuleData.JsonParserClass;

/// <summary>
/// DoReportPrize_json: 上传使用奖品数据的返回
/// </summary>
public class DoReportPrize_json : ResData_json
{
}
