using Managers.ModuleData.JsonParserClass;

/// <summary>
/// DoLoginRecord_json: 登录记录（全局，已与场景无关）
/// </summary>
public class DoLoginRecord_json : ResData_json
{
}
