// Stand-in for the Facebook Unity SDK (FB, FBResult, Facebook.HttpMethod): a local sign-in with a test user and a small local graph.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
    public enum HttpMethod
    {
        GET,
        POST,
        DELETE,
    }

    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate(FBResult result);
}

/// <summary>Answer of an FB call: the reply text (JSON) or an error message.</summary>
public class FBResult
{
    public FBResult(string text, string error = null)
    {
        Text = text;
        Error = error;
    }

    public string Text { get; private set; }
    public string Error { get; private set; }
}

/// <summary>
/// The SDK entry point. Nothing leaves the machine: Init and Login answer through their callbacks with a
/// local test user, and API answers the graph paths the game asks for (me, me/friends, me/apprequests,
/// me/feed, me/photos, DELETE of a request id) from local test data. Calls that need a signed-in user
/// answer with an error until Login has run.
/// </summary>
public static class FB
{
    const string TestUserId = "100000000000001";
    const string TestUserName = "Test User";

    static readonly string[][] TestFriends =
    {
        new[] { "100000000000002", "Test Friend One" },
        new[] { "100000000000003", "Test Friend Two" },
    };

    // Pending app requests sent to the test user: { request id, sender id, sender name }.
    static readonly List<string[]> AppRequests = new List<string[]>
    {
        new[] { "200000000000001", "100000000000002", "Test Friend One" },
    };

    static int nextPostId = 1;

    static bool initialized;
    public static bool IsLoggedIn { get; private set; }
    public static string UserId { get; private set; }
    public static string AccessToken { get; private set; }

    public static void Init(Facebook.InitDelegate onInitComplete, Facebook.HideUnityDelegate onHideUnity = null, string authResponse = null)
    {
        initialized = true;
        Debug.Log("[FB stand-in] Init");
        if (onInitComplete != null)
            onInitComplete();
    }

    public static void Login(string scope = "", Facebook.FacebookDelegate callback = null)
    {
        if (!initialized)
        {
            Answer(callback, null, "FB.Login called before FB.Init");
            return;
        }
        IsLoggedIn = true;
        UserId = TestUserId;
        AccessToken = "local-test-token-" + Guid.NewGuid().ToString("N");
        Debug.Log("[FB stand-in] Login as " + TestUserName + " (" + scope + ")");
        Answer(callback, Json.Serialize(new Dictionary<string, object>
        {
            { "is_logged_in", true },
            { "user_id", UserId },
            { "access_token", AccessToken },
        }), null);
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback = null, Dictionary<string, string> formData = null)
    {
        Graph(query, method, callback);
    }

    public static void API(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback, WWWForm formData)
    {
        Graph(query, method, callback);
    }

    public static void AppRequest(string message, string[] to = null, List<object> filters = null, string[] excludeIds = null,
        int? maxRecipients = null, string data = "", string title = "", Facebook.FacebookDelegate callback = null)
    {
        if (!IsLoggedIn)
        {
            Answer(callback, null, "not signed in");
            return;
        }
        // The local dialog picks the given recipients, or every test friend.
        List<object> recipients = new List<object>();
        if (to != null)
            recipients.AddRange(to);
        else
            foreach (string[] friend in TestFriends)
                recipients.Add(friend[0]);
        if (maxRecipients.HasValue && recipients.Count > maxRecipients.Value)
            recipients.RemoveRange(maxRecipients.Value, recipients.Count - maxRecipients.Value);
        Debug.Log("[FB stand-in] AppRequest \"" + title + "\": " + message);
        Answer(callback, Json.Serialize(new Dictionary<string, object>
        {
            { "request", "3000000000" + (nextPostId++).ToString("D5") },
            { "to", recipients },
        }), null);
    }

    static void Graph(string query, Facebook.HttpMethod method, Facebook.FacebookDelegate callback)
    {
        if (!IsLoggedIn)
        {
            Answer(callback, null, "not signed in");
            return;
        }
        string path = query ?? string.Empty;
        int host = path.IndexOf("graph.facebook.com", StringComparison.Ordinal);
        if (host >= 0)
            path = path.Substring(host + "graph.facebook.com".Length);
        path = path.Trim('/');
        int queryStart = path.IndexOf('?');
        if (queryStart >= 0)
            path = path.Substring(0, queryStart);

        if (method == Facebook.HttpMethod.GET && path == "me")
        {
            Answer(callback, Json.Serialize(Person(TestUserId, TestUserName)), null);
        }
        else if (method == Facebook.HttpMethod.GET && path == "me/friends")
        {
            List<object> list = new List<object>();
            foreach (string[] friend in TestFriends)
                list.Add(Person(friend[0], friend[1]));
            Answer(callback, Json.Serialize(new Dictionary<string, object> { { "data", list } }), null);
        }
        else if (method == Facebook.HttpMethod.GET && path == "me/apprequests")
        {
            List<object> list = new List<object>();
            foreach (string[] request in AppRequests)
                list.Add(new Dictionary<string, object>
                {
                    { "id", request[0] },
                    { "from", Person(request[1], request[2]) },
                    { "to", Person(TestUserId, TestUserName) },
                });
            Answer(callback, Json.Serialize(new Dictionary<string, object> { { "data", list } }), null);
        }
        else if (method == Facebook.HttpMethod.POST && (path == "me/feed" || path == "me/photos"))
        {
            string id = TestUserId + "_" + (nextPostId++);
            Debug.Log("[FB stand-in] posted " + path + " as " + id);
            Answer(callback, Json.Serialize(new Dictionary<string, object> { { "id", id } }), null);
        }
        else if (method == Facebook.HttpMethod.DELETE && path.Length > 0 && path.IndexOf('/') < 0)
        {
            int removed = AppRequests.RemoveAll(r => r[0] == path || path.StartsWith(r[0] + "_", StringComparison.Ordinal));
            if (removed > 0)
                Answer(callback, "true", null);
            else
                Answer(callback, null, "unknown object " + path);
        }
        else
        {
            Answer(callback, null, "unsupported graph call " + method + " " + query);
        }
    }

    static Dictionary<string, object> Person(string id, string name)
    {
        return new Dictionary<string, object> { { "id", id }, { "name", name } };
    }

    static void Answer(Facebook.FacebookDelegate callback, string text, string error)
    {
        if (callback != null)
            callback(new FBResult(text ?? string.Empty, error));
    }
}
