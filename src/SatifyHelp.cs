/*
 * Input format checks behind a lazily guarded singleton. Each check returns false for null or
 * empty input, then tests a regex or byte range.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class SatifyHelp {

	private static SatifyHelp _instance;
	
	public SatifyHelp()
	{
	}
	static SatifyHelp()
	{
		_instance = new SatifyHelp();
	}
	public static SatifyHelp getInstance()
	{
		if( _instance == null )
		{
			_instance = new SatifyHelp();
		}
		return _instance;
	}

	//电话号码
	public bool IsTelephone(string str_telephone){
		if(string.IsNullOrEmpty(str_telephone)){
			return false;
		}
		// Optional 3–4 digit area code with a hyphen, then 6–8 digits. "010-12345678" passes and
		// "12345" fails.
		return Regex.IsMatch(str_telephone, @"^(\d{3,4}-)?\d{6,8}$");
	}
	//纯数字
	public bool IsNum(string str){
		if(string.IsNullOrEmpty(str)){
			return false;
		}
		// ASCIIEncoding turns non-ASCII characters into '?' (63), which fails the 48–57 range.
		// 48–57 are the bytes for '0' to '9'.
		System.Text.ASCIIEncoding asciiEncoding = new System.Text.ASCIIEncoding();
		byte[] byteArray = asciiEncoding.GetBytes(str);
		foreach (byte by in byteArray )
		{
			if ( by < 48 || by > 57 )
			{
				return false;
			}
		}
		return true;
	}
	//手机号码
	public bool IsHandset(string str_handset){
		if(string.IsNullOrEmpty(str_handset)){
			return false;
		}
		// Optional +86 or 86 and an optional 0, then 1, one of 3, 4, 5 or 8, and 9 more digits,
		// for an 11-digit number.
		return Regex.IsMatch(str_handset, @"^((\+)?86|((\+)?86)?)0?1[3458]\d{9}$");
	}
	//邮箱
	public bool IsEmail(string str_email){
		if(string.IsNullOrEmpty(str_email)){
			return false;
		}
		string emailPatten = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
		return Regex.IsMatch(str_email,emailPatten);
	}
	public bool IsUrl(string str_url){
		if(string.IsNullOrEmpty(str_url)){
			return false;
		}
		// The pattern has no anchors, so a string with a URL anywhere inside it passes.
		return Regex.IsMatch(str_url, @"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");
	}
}
