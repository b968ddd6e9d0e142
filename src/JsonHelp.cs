/*
 * Holds one eager instance whose check only tests, by regex, that "code" appears somewhere before
 * "msg" in the text. It does not parse JSON.
 */
using UnityEngine;
using System.Text.RegularExpressions;

using ZALMERIOEngine.Managers;

public class JsonHelp {
	private static JsonHelp _instance = new JsonHelp();
	public static JsonHelp instance {
		get {
			return _instance;
		}
	}

	public bool IsRegularJsonStr(string jsonStr) {
		bool isRegularJsonStr = false;
		Regex r = new Regex( ".*?code.*?msg.*?" );
		isRegularJsonStr = r.IsMatch( jsonStr );
		return isRegularJsonStr;
	}
}
