using System;
using System.Collections;
using System.Data;
using System.IO;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;

/// <summary>
/// Keeps demo.db under persistentDataPath/Asset, copying it from StreamingAssets when missing. It
/// then recreates, fills and updates demo_values and reads its rows into the log text.
/// </summary>
public class SqlliteManager : MonoBehaviour
{
	private   SQLiteDB db = null;
	//元数据信息
	private string log = string.Empty;
	/************** SQL语句**************/
	//删除表（如果存在）
	private string queryDelete = "DROP TABLE IF EXISTS demo_values;";
	//创建测试表
	private string queryCreate = "CREATE TABLE IF NOT EXISTS demo_values (id INTEGER PRIMARY KEY, name TEXT, qq INTEGER, blog TEXT);";
	//写入测试数据
	private string queryInsert = "INSERT INTO demo_values (name,qq,blog) VALUES(?,?,?);";
	//读取测试数据
	private string querySelect = "SELECT * FROM demo_values;";
	//数据信息
	private string testData_name = "测试用户";
	private string testData_qq = "10000001";
	private string testData_blog = "www.demo-blog.example";
	//修改表
	private string queryUpdate = "UPDATE demo_values set qq = '123456' where name = '测试用户';";
	//测试启动!
	void Start ()
	{
		InitLocalDB();
	}

	/// <summary>
	/// Writes the whole log text every frame, not just new lines.
	/// </summary>
	void Update(){
		Logger.Log ("dbInfo_log->"+log);
	}

	/// <summary>
	/// createDB
	/// </summary>
	private void InitLocalDB()
	{
		// sqlliteFileName is declared at the bottom of the class. Field initialisers run before
		// Start, so it is already set here.
		sqlliteFileFullPath = Path.Combine(Application.persistentDataPath+"/Asset", sqlliteFileName);
		FileInfo fi = new FileInfo(sqlliteFileFullPath);
		//不存在文件路径的情况下
		//创建存放Sqllite文件目录
		if (!fi.Directory.Exists)
			fi.Directory.Create();
		if(fi.Exists)
		{
			// Both branches call OpenLocalDB by name after the same 2-second delay, the copy's once
			// the file is written. Invoke finds it by string, so renaming the method breaks the call
			// without any compile error.
			Invoke("OpenLocalDB", 2.0f);
		}
		else//如果本地文库不存在 
		{
			StartCoroutine(CopyStreamAssetFileToSandBox(sqlliteFileName));
		}
		
	}
	
	void OpenLocalDB()
	{
		
		// Opens only once; later calls do nothing while db is set.
		if(db ==null)
		{
			//第一步首先打开文件
			db = new SQLiteDB();
			string dbFilePath=Path.Combine(Application.persistentDataPath+"/Asset", sqlliteFileName);
			log = string.Empty;
			try
			{
				db.Open(dbFilePath);
				log += "Database opened! filename:" + dbFilePath;
				// Errors from opening or reading are caught and added to the log, not passed on.
				DBDataInitProcess(db, ref log);
			}
			catch (Exception e)
			{
				log += "\nTest Fail with Exception " + e;
				log += "\n on WebPlayer it must give an exception, it's normal.";
			}
		}
	}

	//数据读取初始化过程
	private void DBDataInitProcess(SQLiteDB db, ref string log)
	{
		//建表、写入并修改测试数据
		foreach (string sql in new string[] { queryDelete, queryCreate, queryInsert, queryUpdate })
		{
			SQLiteQuery q = new SQLiteQuery(db, sql);
			if (sql == queryInsert) { q.Bind(testData_name); q.Bind(testData_qq); q.Bind(testData_blog); }
			q.Step();
			q.Release();
		}
		SQLiteQuery qr = new SQLiteQuery(db, querySelect);
		
		string newName = string.Empty;
		string newQq = string.Empty;
		string newBlog = string.Empty;
		
		//读取数据,当数据存在的情况下
		while (qr.Step())
		{
			log += "\nRead and test strings.";
			newName = qr.GetString("name");
			newQq = qr.GetInteger("qq").ToString();
			newBlog = qr.GetString("blog");
			Logger.Log("findData_name->"+newName);
			Logger.Log("findData_qq->"+newQq);
			Logger.Log("findData_blog->"+newBlog);
		}
		// A row read always gives a non-empty qq string, so this throws only when no rows were
		// found. The catch in OpenLocalDB records it.
		if((newName+newQq+newBlog)==string.Empty)
		{
			log+="\n Unknowm problem!";
			qr.Release();
			db.Close();
			throw new Exception("Unknowm problem!");
		}
		//内存释放
		qr.Release();
		log += "\nRead and test datas.";
		//关闭表格
		db.Close();
		log += "\nDatabase closed!\nTest succeeded!";
	}
	/// <summary>
	/// CopyStreamAssetFileToSandBox
	/// </summary>
	/// <returns>The streamasset file to sandbox.</returns>
	/// <param name="filename">Filename.</param>
	IEnumerator  CopyStreamAssetFileToSandBox(string filename)
	{
		log = string.Empty;
		// 资源地址 
		string filePath = Path.Combine(Application.streamingAssetsPath, filename);
		log += "asset path is: " + filePath;
		// Reads through WWW because on Android the streaming assets path points into the APK,
		// which File APIs cannot read.
		WWW www = new WWW (filePath);  
		yield return www;  
		if (www.isDone)
		{
			try
			{
				//本地文库地址
				sqlliteFileFullPath = Path.Combine(Application.persistentDataPath+"/Asset", filename);
				//创建文件
				FileInfo fi = new FileInfo(sqlliteFileFullPath);
				if (!fi.Directory.Exists)
					fi.Directory.Create();
				// FileMode.Create overwrites any existing file with the asset bytes.
				using (FileStream fs = new FileStream(sqlliteFileFullPath, FileMode.Create, FileAccess.Write))
				{  
					fs.Write (www.bytes,0,www.bytes.Length);  
					fs.Flush();
					fs.Close();
				}
				log += "\nCopy file from streaminAssets to persistentDataPath: " + sqlliteFileFullPath;
			}
			catch (Exception e)
			{
				log += "\nTest Fail with Exception " + e;
				log += "\n\n Did you copy db file into StreamingAssets ?\n";
			}
		}
		Invoke("OpenLocalDB", 2.0f);
	}


	//记录sqllite文件路径
	private string sqlliteFileFullPath = string.Empty;
	//数据文件名称
	private string sqlliteFileName="demo.db";

}
