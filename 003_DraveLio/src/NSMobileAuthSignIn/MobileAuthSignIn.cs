/*
 * Signs a player in against a mobile-auth HTTP service. SignIn builds a query-style string from
 * the player, game code, API key and device key, and HttpCall_Post sends it as the body of a POST.
 * SignIn then cuts the game token out of the text reply.
 */
using System;
using System.Net;
using System.Text;
using System.Collections.Generic;


namespace NSMobileAuthSignIn
{
	public class MobileAuthSignIn
	{
		public MobileAuthSignIn ()
		{
		}
		//parameters: url, gameCode, apiKey, playerId, mobile deviceKey
		//out gameToken
		public static bool  SignIn(string url, string gameCode, string apiKey, string playerId, string deviceKey, out string gameToken)
		{
			string data = "mobileauth?isCheckFB=0&playerId=" + playerId + "&status=1&gameCode=" + gameCode + "&apiKey=" + apiKey + "&gamePkgDeviceKey=" + deviceKey;
			Dictionary<string, string> headers = new Dictionary<string, string> ();
			headers.Add ("Host","mobileauth.example:8888");
			headers.Add ("Content-Length","0");

			String results = HttpCall_Post (url, data, headers);

			// If the reply has no gameToken tag, the sign-in fails: the token is set to null and
			// false is returned.
			if(results.IndexOf ("<gameToken>") == -1)
			{
				gameToken = null;
				return false;
			}
			gameToken = results.Substring (results.IndexOf ("<gameToken>") + 14, 810);

			return true;
		}

		public static string HttpCall_Post(string url, string data, Dictionary<string, string> headers)
		{
			byte[] postData = System.Text.Encoding.Default.GetBytes(data);
			using (WebClient wc = new WebClient())
			{					
				// With a null proxy, WebClient connects directly without going through any proxy.
				wc.Proxy = null;
				foreach (KeyValuePair<string, string> kv in headers)
				{
					if (kv.Key.CompareTo("Content-Type") == 0)
						wc.Headers.Add (HttpRequestHeader.Cookie, kv.Value);
					else
						wc.Headers.Add(kv.Key, kv.Value);
				}
				// UploadData blocks until the reply arrives; the reply is decoded as UTF-8
				// whatever charset it declares.
				byte[] responseData = wc.UploadData(url, "POST", postData);
				string result = System.Text.Encoding.UTF8.GetString(responseData);
				return result;
			}
		}
	}
}
