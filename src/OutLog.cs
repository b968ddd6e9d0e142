/*
 * Writes selected Unity log output to disk while Logger.LOG_LEVEL is NORMAL. Start opens a writer
 * under temporaryCachePath/Log and registers HandleLog. HandleLog queues messages that contain
 * "StarBaby" in mWriteTxt. A coroutine writes that queue to the file every outPutGapTime seconds.
 * Errors, exceptions and asserts go only to the in-memory mLines list through Log. OnDestroy ends
 * the loop and closes the writer.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZALMERIOEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Log;
public class OutLog : MonoBehaviour {
	
	private List<string> mLines = new List<string>();
	private List<string> mWriteTxt = new List<string>();

	private string outpath;
	private StreamWriter streamWriter;

	private bool startUp=true;//是否开启输出日志
	/// <summary>
	/// Value in seconds, passed to WaitForSeconds; the default of 30 means queued lines can wait up
	/// to half a minute.
	/// </summary>
	public int outPutGapTime=30;//日志输出间隔

	void Start () {
		startUp = Logger.LOG_LEVEL == LogLevel.NORMAL;
		if (startUp) {
			outpath = Application.temporaryCachePath + "/Log/";
			Logger.Log("outPath=" + outpath, this);
			streamWriter = getWrite(outpath, getCurDate());
			Application.RegisterLogCallback(HandleLog);
			StartCoroutine(startLogOutput());
		}
	}
	/// <summary>
	/// 获得当前日期，确定文件的写入路径
	/// </summary>
	/// <returns>The current date.</returns>
	private string getCurDate() {
		// One file per date and hour. The name is chosen only in Start, so a long session keeps
		// writing to the file it opened first.
		return DateTime.Now.ToString("yyyy-MM-dd HH")+".txt";
	}
	/// <summary>
	/// 获得文件写入者
	/// </summary>
	/// <returns>The writer.</returns>
	/// <param name="path">Path.</param>
	/// <param name="fileName">File name.</param>
	private StreamWriter getWrite(string path,string fileName) {
		StreamWriter writer = null;
		if (!Directory.Exists(path)) {
			Directory.CreateDirectory(path);
		}
		// An existing file for the same hour is appended to rather than overwritten.
		FileInfo fileInfo = new FileInfo(path + fileName);
		if(!fileInfo.Exists)
		{
			writer = fileInfo.CreateText();
		}
		else
		{
			writer = fileInfo.AppendText();
		}
		return writer;
	}
	/// <summary>
	/// 获得当前日期和时间
	/// </summary>
	/// <returns>The current date.</returns>
	private string getCurDateTime() {
		return DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss");
	}
	
	private IEnumerator startLogOutput() {
		while (startUp) {
			if (mWriteTxt.Count > 0) {
				//在把所有内容写到日志时，有可能会出现错误，先创建一个临时的集合进行遍历
				String[] temp = mWriteTxt.ToArray();
				if(streamWriter==null){
					streamWriter = getWrite(outpath, "getCurDate");
					if(streamWriter==null){
						yield return null;
					}
				}
				try{
					for(int i =0;i<temp.Length;i++){
						string rowContent=temp[i];
						if(rowContent!=null){
							streamWriter.WriteLine(rowContent);
							mWriteTxt.Remove(rowContent);
						}
					}
					// The flush runs once per batch, so a batch reaches disk in one go.
					streamWriter.Flush();
				}catch(Exception e){
					//错误记录此时不输出在日志代码内部实现
					Logger.Error(e, this);
				}
			}
			yield return new WaitForSeconds(outPutGapTime);
		}
		yield return null;
	}
	
	void OnDestroy() {
		// Clearing startUp makes the coroutine's while loop exit on its next check.
		startUp = false;
		if (streamWriter != null) {
			streamWriter.Close();
			streamWriter.Dispose();
		}
	}

	void HandleLog (string logString, string stackTrace, LogType type)
	{
		// Only messages containing "StarBaby" reach the file queue.
		if (logString.Contains("StarBaby")) {
			mWriteTxt.Add(logString);
		}
		//只保存系统热更代码的错误信息
		if (type == LogType.Assert || type == LogType.Exception || type == LogType.Error) {
			Log(logString);
			Log(stackTrace);
		}
	}
	
	public void Log(params object[] objs)
	{
		string text = string.Empty;
		for (int i = 0; i < objs.Length; ++i)
		{
			if (i == 0)
			{
				text += objs[i].ToString();
			}
			else
			{
				text += ", " + objs[i].ToString();
			}
		}
		if (Application.isPlaying)
		{
			// The oldest entry is dropped when the count is over 20, so the list holds at most 21
			// lines.
			if (mLines.Count > 20)
			{
				mLines.RemoveAt(0);
			}
			mLines.Add(text);
		}
	}
}
