/*
 * Fetches a configuration record over HTTP at startup and logs its fields, and another coroutine
 * posts a fixed form.
 */
using UnityEngine;
using System.Collections;
using ZALMERIOEngine.Log;
using Managers.ModuleData;
using JsonParserClass = Managers.ModuleData.JsonParserClass;

public class JsonTest : MonoBehaviour {

	public UITexture ut_test;

	// Use this for initialization
	private void Start () {
		// The URL joins host, port and path prefix from GameConfig, and the coroutine lets Start
		// return before the reply arrives.
		StartCoroutine(GET("http://" + GameConfig.IP + ":" + GameConfig.PORT + GameConfig.url_pre + "/controlConfig/getConfigInfo"));
	}
	
	// Update is called once per frame
	private void Update () {
	}
	
	private IEnumerator GET(string url) {
		WWW www = new WWW(url);
		// Suspends until the request finishes, so text and error are ready below.
		yield return www;
		if (www.error != null) {
			Logger.Log("request ok : "+www.text);
		} else {
			JsonParserClass.GetConfigInfo_json configInfo = JsonFx.Json.JsonReader.Deserialize<JsonParserClass.GetConfigInfo_json>(www.text);
			Logger.Log("request code : "+configInfo.code);
			// The reply may carry no data, so its fields are logged only when present.
			if(configInfo.data != null){
				Logger.Log("request starFlySpeed : "+configInfo.data.starFlySpeed);
				Logger.Log("request starFrequency : "+configInfo.data.starFrequency);
			}
			Logger.Log("request msg : "+configInfo.msg);
		}
	}
	
	private IEnumerator POST(string url) {
		WWWForm form = new WWWForm();
		form.AddField("name", "alex");
		form.AddField("age", 29);
		form.AddField("sexual_man", "true");
		WWW www = new WWW(url, form);
		yield return www ;
		if(www.error != null){
			Logger.Log("error is :"+www.error);
		}
		else {
			Logger.Log("post ok : ");
		}
	}
}
