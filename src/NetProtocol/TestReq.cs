/// <summary>
/// 协议客户端请求的数据类(可包含测试代码)
/// </summary>
namespace NetProtocol
{
	/// <summary>
	/// 一个测试类，没有实际意义。
	/// </summary>
	public class TestReq{
		public string my_name;
	}
}
