/*
 * Base class for one server call at a time. NetRequest_doRequest sets isRequesting and gives a
 * start callback and a stop callback to a new NetRequestTimeOutManager. The start callback runs
 * Net_Request as a Task_coroutine, which launches the subclass's Do_Request coroutine. The stop
 * callback halts both coroutines. getForm stores the encryption flag and the AES key in instance
 * fields, and EncryptData and DecryptData read them. A reply is therefore decrypted with the key
 * from the latest getForm call on the same instance.
 */
using System.Collections;
using UnityEngine;
using Logger = ZALMERIOEngine.Log.Logger;

/// <summary>
/// 网络请求基类
/// </summary>
public abstract class NetRequest
{
    protected NetRequestTimeOutManager netRequestTimeOutManager;
    protected bool isRequesting;
    protected bool everLocked;
    private Task_coroutine tc_NetRequest;
    private Task_coroutine do_NetRequestTask;
    private bool isEncryptData;
    private string aeskey;
    protected string RET_CODE_ERROR = "1000";

    protected abstract IEnumerator Do_Request(object reqParamterData);

    public void NetRequest_doRequest(object reqParamterData = null)
    {
        // While isRequesting is true, further calls are ignored. Only resetRequestStatus clears
        // it.
        if (!isRequesting)
        {
            isRequesting = true;
            netRequestTimeOutManager = new NetRequestTimeOutManager(true);
            netRequestTimeOutManager.Start_NetRequest(() => StartCortine_Request(reqParamterData), StopCortine_Request);
        }
    }

    private void StartCortine_Request(object reqParamterData)
    {
        tc_NetRequest = new Task_coroutine(Net_Request(reqParamterData), true);
    }

    private IEnumerator Net_Request(object reqParamterData)
    {
        // The first run sets everLocked. A run that finds everLocked already set clears both
        // flags, and Do_Request is still launched either way.
        if (!everLocked)
        {
            everLocked = true;
        }
        else
        {
            resetRequestStatus();
        }
        do_NetRequestTask = new Task_coroutine(Do_Request(reqParamterData), true);
        yield return null;
    }

    protected void resetRequestStatus()
    {
        isRequesting = false;
        everLocked = false;
    }

    private void StopCortine_Request()
    {
        if (tc_NetRequest != null)
        {
            tc_NetRequest.Stop();
        }
        if (do_NetRequestTask != null)
        {
            do_NetRequestTask.Stop();
        }
    }

    protected WWWForm getForm(object data, bool isEncryptData = false)
    {
        // A null payload is serialized as an empty object, so the form always gets a "d" field.
        string jsonData = JsonFx.Json.JsonWriter.Serialize(data == null ? new object() : data);
        this.isEncryptData = isEncryptData;
        WWWForm form = new WWWForm();
        if (isEncryptData)
        {
            // A fresh key is made for each encrypted form, replacing the one that DecryptData
            // would use for an earlier reply.
            aeskey = GameConfig.SpawnEncodeAesKey();
            string encodedKey = GameConfig.EncodeAes(aeskey);
            form.AddField("pk", encodedKey);
        }
        // "d" carries the JSON, encrypted with the raw key when encryption is on and as plain text
        // otherwise. The key itself travels in "pk" only after passing through
        // GameConfig.EncodeAes.
        form.AddField("d", EncryptData(jsonData));
        return form;
    }

    protected string EncryptData(string jsonData)
    {
        // Null or empty input returns null without touching the cipher.
        if (string.IsNullOrEmpty(jsonData))
        {
            return null;
        }
        string result = isEncryptData ? StarSecurity.CryptionUtils.Encrypt(jsonData, aeskey) : jsonData;
        Logger.Log("The jsonData is : ->" + jsonData + "isEncryData=" + isEncryptData + ", After aes encryption,the result is : ->" + result);
        return result;
    }

    protected string DecryptData(string decryptData)
    {
        if (string.IsNullOrEmpty(decryptData))
        {
            return null;
        }
        string result = isEncryptData ? StarSecurity.CryptionUtils.Decrypt(decryptData, aeskey) : decryptData;
        Logger.Log("The decryptData is : ->" + decryptData + "isEncryData=" + isEncryptData + ",After aes decryption,the result is : ->" + result);
        // The result is passed through GlobalUtil.DecodeHtml whether or not decryption ran.
        return GlobalUtil.DecodeHtml(result);
    }
}
