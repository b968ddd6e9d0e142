using Managers.ModuleData.JsonParserClass;

/// <summary>
/// DoLogoutRecord_json: 登出记录
/// </summary>
public class DoLogoutRecord_json : ResData_json
{
}
