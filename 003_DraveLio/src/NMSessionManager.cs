/*
 * Coordinates session creation and sign-in through Facebook and the auth server, reporting the
 * outcome to a callback looked up by number in BribeZaController.sHandlerMap. CreateSession starts
 * Facebook initialization. SignIn either signs in to the auth server with a stored external
 * Facebook token, or signs in to Facebook first and then to the auth server. A sign-in requested
 * while the session is still being created is held by the flags and resumed when initialization
 * succeeds.
 */
using Facebook.MiniJSON;
using UnityEngine;
using App.StaticHolders;

public class NMSessionManager
{
	private static NMSessionManager instance;

	private bool isProgressCreateSession;
	private bool isProgressSignIn;
	/// <summary>
	/// Set while a sign-in request is waiting or running; it tells OnGMC2Initialize whether to
	/// resume or fail a pending sign-in.
	/// </summary>
	private bool isActionSignIn;
	/// <summary>
	/// Key into BribeZaController.sHandlerMap for the caller's callback. Only the latest accepted
	/// caller is kept.
	/// </summary>
	private int handlerNum;

	public delegate void SignInDelegate(NMResult result);
	
	private NMSessionManager()
	{

	}

	public static NMSessionManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new NMSessionManager();
			}
			return instance;
		}
	}

	private void OnAuthSignIn(NMResult result)
	{
		isActionSignIn = false;
		isProgressSignIn = false;
		object handlerObj = handlerNum > -1 ? BribeZaController.sHandlerMap[handlerNum] : null;
		if (handlerObj != null && handlerObj is NMSession.SignInDelegate)
		{
			(((NMSession.SignInDelegate) handlerObj))((NMResult) result, ChannelOptionStore.ChannelOptions);
		}
	}

	private void OnFacebookSign(NMResult result)
	{
		if (result.IsSuccess())
		{
			WWW www = NMAuthManager.Instance.SignIn(NMFacebookManager.Instance.AccessToken, OnAuthSignIn);
		}
		else
		{
			isActionSignIn = false;
			isProgressSignIn = false;
			if (handlerNum > -1)
			{
				object handlerObj = BribeZaController.sHandlerMap[handlerNum];
				if (handlerObj != null && handlerObj is NMSession.SignInDelegate)
				{
					(((NMSession.SignInDelegate) handlerObj))((NMResult) result, ChannelOptionStore.ChannelOptions);
				}
			}
		}
	}

	private void OnGMC2Initialize(NMResult result)
	{
		NMLog.Log ("== OnLogin : " + result);
		isProgressCreateSession = false;
		if (result.IsSuccess())
		{
			NMLog.Log ("== Create Session success ==");
			if (isActionSignIn)
			{
				isProgressSignIn = false;
				// isProgressSignIn is cleared first, or the re-entered SignIn would reject its own
				// pending request as already in progress.
				SignIn(handlerNum);
			}
		}
		else 
		{
			if (isActionSignIn)
			{
				isActionSignIn = false;
				isProgressSignIn = false;
				// A failed session creation fails the pending sign-in with code 65538 instead of
				// retrying.
				NMResult convResult = new NMResult (NMErrorCodeTool.PLATFORM_NAME, 65538, "Create session falt");
				object handlerObj = handlerNum > -1 ? BribeZaController.sHandlerMap[handlerNum] : null;
				if (handlerObj != null && handlerObj is NMSession.SignInDelegate)
				{
					(((NMSession.SignInDelegate) handlerObj))((NMResult) convResult, ChannelOptionStore.ChannelOptions);
				}
			}

			NMLog.Log ("== Create Session fail ==");
		}
	}

	public void SignIn(int handlerNum)
	{
		if (isProgressSignIn)
		{
			// A second request is answered at once with code 196614 through its own handler,
			// leaving the stored handler and the running sign-in untouched.
			NMResult result = new NMResult (NMErrorCodeTool.PLATFORM_NAME, 196614, "Already progress sign in <Java>");
			object handlerObj = BribeZaController.sHandlerMap[handlerNum];
			if (handlerObj != null && handlerObj is NMSession.SignInDelegate)
			{
				(((NMSession.SignInDelegate) handlerObj))((NMResult) result, ChannelOptionStore.ChannelOptions);
			}
		}
		else
		{
			isActionSignIn = true;
			isProgressSignIn = true;

			this.handlerNum = handlerNum;

			// While a session is being created nothing is sent here; OnGMC2Initialize picks up the
			// request once creation succeeds.
			if (isProgressCreateSession == false)
			{
				if (NMFacebookManager.Instance.ExFacebookID != null && NMFacebookManager.Instance.ExFacebookAccessToken != null)
				{
					WWW www = NMAuthManager.Instance.SignIn(NMFacebookManager.Instance.ExFacebookAccessToken, OnAuthSignIn);
				}
				else
				{
					NMFacebookManager.Instance.SignIn(OnFacebookSign);
				}
			}
		}
	}
	
	public void CreateSession(string cbGameObject)
	{
        isProgressCreateSession = true;
        NMFacebookManager.Instance.Initialize (cbGameObject, new NMFacebookManager.InitializeDelegate (OnGMC2Initialize));
	}
}
