/*
 * Runs an editor-side session as a lazily created singleton whose status moves from NONE through
 * INITIALIZING, INITIALIZED and SIGNING to SIGNED. CreateSession loads or generates a player ID
 * and asks NMEditorGMC2ServiceManager to initialize; OnCreateSession then runs a sign-in that was
 * queued during initialization. SignIn(int) records a handler number and posts a form to the
 * account server; a coroutine on BribeZa's controller waits for the reply, ProcessData stores the
 * player ID, game token, ciphers and HMAC keys, and OnSignIn invokes the handler found in
 * BribeZaController.sHandlerMap. Device key, player ID and region persist in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using LitJson;
using System.Security.Cryptography;

public class NMEditorSessionManager
{
    private static NMEditorSessionManager instance;
    private string playerId;
    private string gameToken;

    /// <summary>
    /// Filled by ProcessData with one cipher per type; GetCipherData reads it and ResetSession
    /// empties it.
    /// </summary>
    private Dictionary<NMCipherType, NMCipher> cipherDataDic;
    /// <summary>
    /// HMAC keys by user ID from the sign-in reply.
    /// </summary>
    private Dictionary<string, string> hmacDataDic;

    public delegate void SignInDelegate(NMResult result);

    private enum SessionStatus
    {
        NONE = 0,
        INITIALIZING = 1,
        INITIALIZED = 2,
        SIGNING = 3,
        SIGNED = 4,
    }

    private SessionStatus status;
    /// <summary>
    /// Set when SignIn(int) arrives during INITIALIZING, so OnCreateSession knows to start sign-in.
    /// </summary>
    private bool waitForSignin;
    /// <summary>
    /// Key into BribeZaController.sHandlerMap for the delegate to notify when sign-in ends.
    /// </summary>
    private int handlerNum;

    private NMEditorSessionManager()
    {
        status = SessionStatus.NONE;
        waitForSignin = false;
        cipherDataDic = new Dictionary<NMCipherType, NMCipher>();
        hmacDataDic = new Dictionary<string, string>();
    }

    /// <summary>
    /// Created on first access; not guarded for concurrent first access.
    /// </summary>
    public static NMEditorSessionManager Instance
    {
        get
        {
            if (instance == null)
                instance = new NMEditorSessionManager();

            return instance;
        }
    }

    public string PlayerId
    {
        get
        {
            return this.playerId;
        }

        set
        {
            this.playerId = value;
        }
    }

    public string GameToken
    {
        get
        {
            return this.gameToken;
        }

        set
        {
            this.gameToken = value;
        }
    }

    public string Region
    {
        get
        {
            return PlayerPrefs.GetString(NMEditorConstants.KEY_REGION);
        }

        // Only writes when the configured region mode is "manual" (any case); with a null or empty
        // mode the value is dropped without a log.
        set
        {
            string mode = NMConfiguration.GetRegionMode();

            if (mode != null && mode.Length > 0)
            {
                if (mode.Equals("manual", StringComparison.OrdinalIgnoreCase))
                {
                    PlayerPrefs.SetString(NMEditorConstants.KEY_REGION, value);
                }
                else
                {
                    NMLog.Log("GMC2 server is not set to manual.");
                }
            }
        }
    }

    public string CountryCode
    {
        get
        {
            return PlayerPrefs.GetString(NMEditorConstants.KEY_COUNTRYCODE);
        }
    }

    private void OnCreateSession(NMResult result)
    {
        // Reaching INITIALIZED lets a later SignIn(int) fall through to the final branch and post
        // a request.
        status = SessionStatus.INITIALIZED;

        if (result.IsSuccess())
        {
            NMLog.Log("NMEditorSessionManager.OnCreateSession");

            // A sign-in queued during INITIALIZING starts here with the handlerNum saved then.
            if (waitForSignin)
            {
                status = SessionStatus.SIGNING;
                 WWW request = SignIn(new SignInDelegate(OnSignIn));
            }
        }
        else
        {
            NMLog.Log("WPF Session is invalid !!, create session fail");
            // On failure the session returns to NONE, so CreateSession can be called again.
            status = SessionStatus.NONE;

            if (waitForSignin)
            {
                waitForSignin = false;
                status = SessionStatus.NONE;

                NMResult tmpResult = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_SIGNIN_FAIL, "create session fail");
                object obj = BribeZaController.sHandlerMap[handlerNum];

                if (obj != null && obj is NMSession.SignInDelegate)
                {
                    ((NMSession.SignInDelegate)obj)(tmpResult, null);
                }
            }
        }
    }

    public bool CreateSession(string cbGameObject)
    {
        // Only a NONE session can start; any other status logs and returns false.
        if (status == SessionStatus.NONE)
        {
            status = SessionStatus.INITIALIZING;

            if (PlayerPrefs.HasKey(NMEditorConstants.KEY_PLAYER_ID))
            {
                this.playerId = PlayerPrefs.GetString(NMEditorConstants.KEY_PLAYER_ID);
            }
            else
            {
                // A GUID such as 0f8fad5b-d9cb-469f-a165-70867728950e becomes the 32-character
                // 0F8FAD5BD9CB469FA16570867728950E.
                this.playerId = System.Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
                PlayerPrefs.SetString(NMEditorConstants.KEY_PLAYER_ID, playerId);
                NMLog.Log("CreateSession, Generate and Save PlayerID : " + playerId);
            }

            // Initialization completes asynchronously; status stays INITIALIZING until
            // OnCreateSession runs.
            WWW gmcInitWWW = NMEditorGMC2ServiceManager.Instance.Initialize(new NMEditorGMC2ServiceManager.InitializeDelegate(OnCreateSession));
            
            return true;
        }
        else
        {
            NMLog.Log("WPF Session is invalid !!");
            return false;
        }
    }

    private void OnSignIn(NMResult result)
    {
        status = SessionStatus.SIGNED;
        waitForSignin = false;

        object obj = BribeZaController.sHandlerMap[handlerNum];
        if (obj == null)
            return;

        if (obj != null && obj is NMSession.SignInDelegate)
        {
            ((NMSession.SignInDelegate)obj)(result, null);
        }
    }

    public void SignIn(int handlerNum)
    {
        // NONE fails right away through the handler because CreateSession has not run.
        if (status == SessionStatus.NONE)
        {
            NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_SIGNIN_FAIL, "create session first");
            object obj = BribeZaController.sHandlerMap[handlerNum];

            if (obj != null && obj is NMSession.SignInDelegate)
            {
                ((NMSession.SignInDelegate)obj)(result, null);
            }
        }
        else if (status == SessionStatus.INITIALIZING)
        {
            // Defers sign-in; only the latest handlerNum is kept if this is called more than once.
            waitForSignin = true;
            this.handlerNum = handlerNum;
        }
        else if (status == SessionStatus.SIGNING)
        {
            // A second call while signing is rejected without replacing the stored handlerNum, so
            // the first caller still gets the result.
            NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_ALEADY_RUNNING_SIGNIN, "please wait last signin request");
            object obj = BribeZaController.sHandlerMap[handlerNum];

            if (obj != null && obj is NMSession.SignInDelegate)
            {
                ((NMSession.SignInDelegate)obj)(result, null);
            }
        }
        else
        {
            // INITIALIZED and SIGNED both reach here, so a signed session can sign in again.
            this.handlerNum = handlerNum;

            status = SessionStatus.SIGNING;

            WWW request = SignIn(new SignInDelegate(OnSignIn));
        }
    }

    private WWW SignIn(SignInDelegate callback)
    {
        // The response coroutine is hosted on this controller, so without one no request is sent.
        if (BribeZa.Instance.Controller == null)
        {
            return null;
        }

        // The account server URL comes from the constants loaded during initialization; with none
        // loaded the callback gets WPF_SIGNIN_FAIL.
        if (NMEditorGMC2ServiceManager.Instance.GetConstantDic().Count == 0)
        {
            if (callback != null && callback is SignInDelegate)
            {
                NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_SIGNIN_FAIL, "constant list count is 0");
                NMLog.Log("SignInDelegate : " + result + " ");
                callback(result);
            }
            return null;
        }

        string deviceKey = string.Empty;

        if (PlayerPrefs.HasKey(NMEditorConstants.KEY_DEVICEKEY))
        {
            deviceKey = PlayerPrefs.GetString(NMEditorConstants.KEY_DEVICEKEY);
        }
        else
        {
            // A device key is generated once and reused from PlayerPrefs afterwards, until
            // ResetSession replaces it.
            deviceKey = System.Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
            PlayerPrefs.SetString(NMEditorConstants.KEY_DEVICEKEY, deviceKey);
            NMLog.Log("SignIn, Generate and Save deviceKey : " + deviceKey);
        }

        string gmc2Region = string.Empty;

        if (PlayerPrefs.HasKey(NMEditorConstants.KEY_REGION))
        {
            gmc2Region = PlayerPrefs.GetString(NMEditorConstants.KEY_REGION);
        }


        // Indexing throws if the constants lack the account server key, even though the dictionary
        // is not empty.
        string signInUrl = NMEditorGMC2ServiceManager.Instance.GetConstantDic()[NMConstants.KEY_ACC_SVR] + NMEditorConstants.SIGN_IN;

        WWWForm form = new WWWForm();
        form.AddField(NMConstants.PARAM_GAME_CODE, NMConfiguration.GetGameCode());
        form.AddField(NMEditorConstants.KEY_DEVICEKEY, deviceKey);
        form.AddField(NMConstants.PARAM_PLAYER_ID, playerId);

        // gmc2Region starts as an empty string, so the region field is sent on every request,
        // empty when nothing is stored.
        if (gmc2Region != null)
        {
            form.AddField("region", gmc2Region);
        }


        Dictionary<string, string> httpHeader = new Dictionary<string, string>();
        httpHeader["Content-Type"] = "application/x-www-form-urlencoded";
        httpHeader["ENCR-TYPE"] = "000";

        WWW request = new WWW(signInUrl, form.data, httpHeader);

        // The request runs asynchronously; the callback fires from WaitForSignIn once the response
        // arrives.
        Coroutine t = BribeZa.Instance.Controller.StartCoroutine(WaitForSignIn(request, callback));

        return request;
    }

    IEnumerator WaitForSignIn(WWW www, SignInDelegate callback)
    {
        // Suspends the coroutine until the WWW download finishes.
        yield return www;

        NMLog.Log("NMSessionManager.SignIn response error : " + www.error);

        // A null error means a response was received; it is parsed even if the body reports
        // failure.
        if (www.error == null)
        {
            ProcessData(www.text, callback);
        }
        else
        {
            if (callback != null && callback is SignInDelegate)
            {
                NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_SIGNIN_FAIL, www.error);
                NMLog.Log("SignInDelegate : " + result + " ");
                callback(result);
            }
        }
    }

    private void ProcessData(string jsonString, SignInDelegate callback)
    {
        JsonData jsonObject = JsonMapper.ToObject(jsonString);
        // The body's own status field decides success, separately from the transport error checked
        // in WaitForSignIn.
        int statusCode = (int)jsonObject["status"];
        string deviceKey = jsonObject["deviceKey"].ToString();

        if (statusCode == 200)
        {
            JsonData response = jsonObject["response"];
            IDictionary dic = response;

            // The server's player ID replaces the local one in memory but is not written back to
            // PlayerPrefs here.
            playerId = dic["playerId"].ToString();

            if (dic.Contains("region"))
            {
                string region = dic["region"].ToString();
                // Saved under the GMC2 region key, which ResetSession copies to the region key in
                // manual mode.
                PlayerPrefs.SetString(NMEditorConstants.KEY_GMC2_REGION, region);
                NMLog.Log("region code : " + region);
            }

            JsonData sessionData = jsonObject["session"];

            gameToken = sessionData["gameToken"].ToString();

            JsonData cryptData = sessionData["crypto"]["crypt"];
            for (int i = 0; i < cryptData.Count; ++i)
            {
                string cipherType = cryptData[i]["cipherType"].ToString();
                string cipherAlgKey = cryptData[i]["cipherAlgKey"].ToString();
                NMCipher nmCipher = null;
                
                // RC4_40 takes no IV, AES_128_CBC also reads cipherAlgIV, and any other type name
                // is ignored.
                if (cipherType == "RC4_40")
                {
                    nmCipher = new NMCipher(NMCipherType.RC4_40, cipherAlgKey, string.Empty);
                }
                else if (cipherType == "AES_128_CBC")
                {
                    string cipherAlgIV = cryptData[i]["cipherAlgIV"].ToString();
                    nmCipher = new NMCipher(NMCipherType.AES_128_CBC, cipherAlgKey, cipherAlgIV);
                }

                if (nmCipher != null)
                {
                    // A later entry of the same type replaces an earlier one.
                    cipherDataDic[nmCipher.CipherType] = nmCipher;
                }
            }

            JsonData hmacData = sessionData["hmac"]["hmacDataList"];
            for (int i = 0; i < hmacData.Count; ++i)
            {
                string userID = hmacData[i]["userID"].ToString();
                string userKey = hmacData[i]["userKey"].ToString();

                // Duplicate user IDs keep the last key.
                hmacDataDic[userID] = userKey;
            }

            if (callback != null && callback is SignInDelegate)
            {
                NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.SUCCESS, "success");
                NMLog.Log("SignInDelegate : " + result + " ");
                callback(result);
            }
        }
        else
        {
            if (callback != null && callback is SignInDelegate)
            {
                // Non-200 replies are reported as WPF_SIGNIN_FAIL with the status code and device
                // key in the message.
                NMResult result = new NMResult(NMConfiguration.NM_GAME_CODE, (int)NMErrorCode.WPF_SIGNIN_FAIL, "signin response error <deviceKey: " + statusCode + ", region: " + deviceKey + ">" );
                NMLog.Log("SignInDelegate : " + result + " ");
                callback(result);
            }
        }
    }

    public void ResetSession()
    {
        // status is left unchanged, so an INITIALIZED or SIGNED session can sign in again straight
        // away.
        gameToken = string.Empty;
        cipherDataDic = new Dictionary<NMCipherType, NMCipher>();
        hmacDataDic = new Dictionary<string, string>();

        // Unless a fixed player ID is configured, both the player ID and device key are
        // regenerated, so the next sign-in looks like a new device.
        if (NMConfiguration.GetUseFixedPlayerID() == false)
        {
            playerId = System.Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
            PlayerPrefs.SetString(NMEditorConstants.KEY_PLAYER_ID, playerId);
            NMLog.Log(" ResetSession, Generate and Save PlayerID : " + playerId);

            string deviceKey = System.Guid.NewGuid().ToString().Replace("-", string.Empty).ToUpper();
            PlayerPrefs.SetString(NMEditorConstants.KEY_DEVICEKEY, deviceKey);
            NMLog.Log(" ResetSession, Generate and Save deviceKey : " + deviceKey);
        }

        string mode = NMConfiguration.GetRegionMode();

        if (mode != null && mode.Length > 0)
        {
            if (mode.Equals("manual", StringComparison.OrdinalIgnoreCase))
            {
                // Copies the region last saved by ProcessData into the region key that the next
                // SignIn sends.
                string gmc2Region = PlayerPrefs.GetString(NMEditorConstants.KEY_GMC2_REGION); //manual 일 경우 region
                PlayerPrefs.SetString(NMEditorConstants.KEY_REGION, gmc2Region);
                NMLog.Log("Region for manual mode : " + gmc2Region);
            }
            else
            {
                // Outside manual mode the stored region is removed, so the next sign-in sends an
                // empty region field.
                if (PlayerPrefs.HasKey(NMEditorConstants.KEY_REGION))
                {
                    PlayerPrefs.DeleteKey(NMEditorConstants.KEY_REGION);
                }
            }
        }
    }

    public NMCipher GetCipherData(int cipherType)
    {
        // The int is cast to NMCipherType; the indexer throws KeyNotFoundException when sign-in
        // delivered no cipher of that type.
        return cipherDataDic[(NMCipherType)cipherType];
    }

    public void SetLanguage()
    {
    }
}
