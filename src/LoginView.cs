/*
 * Reads the account, server and port from the login widgets, saves them in PlayerPrefs and sends a
 * REQUEST_LOGIN notification to LoginCommand carrying the shared LoginInfo. The last-login button
 * resends the saved values.
 */
using UnityEngine;

using PureMVC.Patterns;
using PureMVC.Interfaces;
using ZALMERIOEngine.Log;

public class LoginInfo
{
    public string serverName;
    public int port;
}
public class LoginView : MonoBehaviour  
{
    public UIInput AccountName;
    public UIPopupList ServerName;
    public UIPopupList PortName;
    public LoginInfo info = new LoginInfo();

    private string ACCOUNTNAME = "ACCOUNTNAME";
    private string SERVERNAME = "SERVERNAME";
    private string PORT = "PORT";

    public void OnClickLogin()
    {
        if (AccountName.value != string.Empty)
        {
            GameConfig.accountName = AccountName.value;
            info.serverName = ServerName.value;
            // int.Parse throws a FormatException if the selected port text is not a number.
            info.port = int.Parse(PortName.value);

            PlayerPrefs.SetString(ACCOUNTNAME, AccountName.value);
            PlayerPrefs.SetString(SERVERNAME, info.serverName);
            PlayerPrefs.SetInt(PORT, info.port);
            Facade.Instance.SendNotification(LoginCommand.NAME, info, "REQUEST_LOGIN");
        }
        else
        {
            ZALMERIOEngine.Log.Logger.Log("------ Please input your account name ------");
        }
    }

    //上一次登录
    public void OnClickLastLogin()
    {
        // With nothing saved yet, PlayerPrefs returns empty strings and port 0, and these are sent
        // as they are.
        GameConfig.accountName = PlayerPrefs.GetString(ACCOUNTNAME);
        info.serverName = PlayerPrefs.GetString(SERVERNAME);
        info.port = PlayerPrefs.GetInt(PORT);

        Facade.Instance.SendNotification(LoginCommand.NAME, info, "REQUEST_LOGIN");
    }

}
