/*
 * Compares the version text shipped in StreamingAssets with the version the server reported,
 * through a lazily created singleton. checkAndUpdateVersion reads Version.conf with
 * readStreamingFile, trims it and compares it with GameConfig.serverVesion. It reports an update,
 * and runs the optional callback, only when both strings are present and differ. readStreamingFile
 * uses WWW on Android when the file is not on disk, and a StreamReader otherwise.
 */
using UnityEngine;

using ZALMERIOEngine;
using ZALMERIOEngine.Log;
using ZALMERIOEngine.Component;
using ZALMERIOEngine.Assets;
using ZALMERIOEngine.Managers;
using System.IO;

//版本更新管理类
public class VersionUpdate {

    private static VersionUpdate instance;

    public static VersionUpdate Instance
    {
        get
        {
            // The instance is created on first access and reused afterwards.
            if ( instance == null )
            {
                instance = new VersionUpdate ( );
            }
            return instance;
        }
    }

    public bool checkAndUpdateVersion ( System.Action onChecked = null )
    {
        //获得本地版本的配置内容
        string localVersion = readStreamingFile ( "Version.conf" );

        //防止"网络未连接"或启动时5步这第2步加载合单时还没有服务器传来的version，下面将不再编辑。
        if (string.IsNullOrEmpty(localVersion) || string.IsNullOrEmpty(GameConfig.serverVesion)) {
            // Missing local or server text counts as "no update", and the callback is not invoked.
            return false;
        }

        //匹配版本
        if ( !versionMatching ( localVersion , GameConfig.serverVesion ) ) {

            //如果本地版本和服务器网络版本号不匹配，则返回TRUE，表示服务器上存在应用更新

            if ( onChecked != null ) onChecked ();

            // The callback runs synchronously before true is returned.
            return true ;

        }

        return false;
    }

    //版本匹配
    bool versionMatching ( string local  , string server )
    {

        // Only the local text is trimmed: local "1.0\n" matches server "1.0", but server " 1.0"
        // would not match.
        local = local.Trim () ;

        if ( local != server ) return false ;

        return true ;

    }

    // 读取流媒体上文本文件：直接从 StreamingAssets 读取
    public string readStreamingFile ( string name ) {

        if ( string.IsNullOrEmpty ( name ) ) return null ;

        string result = null;

        // Application.streamingAssetsPath 在 android 上为 jar 包，
        // 所以 android 上需要使用 WWW 类读取数据。

        var path = Application.streamingAssetsPath + "/" + name ;

        FileInfo  fileInfo = new FileInfo (path);

        // On non-Android platforms a missing file skips both branches, and the method returns
        // null.
        if ( !fileInfo.Exists && Application.platform == RuntimePlatform.Android ) {

            WWW www = new WWW ( path );

            // Blocks the calling thread in a spin until the request finishes, logging the error on
            // every pass while it is set.
            while ( !www.isDone ) {

                if ( www.error != null ) { Logger.Log ( "Load Version File Failed->" + www.error , null ); }

            }

            // The text is taken once the request is done, whether or not an error occurred.
            result = www.text;

            www.Dispose();

        } else if ( fileInfo.Exists ) {

            Logger.Log ( "not android platform" , null );

            StreamReader sr = null ;

            sr = fileInfo.OpenText ( );

            result = sr.ReadToEnd ( );

            sr.Close ( );

            sr.Dispose ( );
        }

        // The logged result may be null when no branch ran.
        Logger . Log ( "Read done: " + result , null );

        return result;
    }
}
