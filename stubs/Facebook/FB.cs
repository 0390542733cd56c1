// Stand-in for the Facebook Unity SDK (Facebook.Unity): sign-in, the signed-in user's data, friends and their
// pictures, and app requests, kept in process with no network. Answers come a frame later, as from the SDK's dialogs
// and the Graph API. Pictures are blank placeholder textures.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }
    public enum OGActionType { SEND, ASKFOR, TURN }

    public interface IResult
    {
        string Error { get; }
        bool Cancelled { get; }
        IDictionary<string, object> ResultDictionary { get; }
    }

    /// <summary>
    /// The SDK's ILoginResult also exposes the AccessToken, but here only the shared result fields
    /// exist.
    /// </summary>
    public interface ILoginResult : IResult { }
    public interface IGraphResult : IResult { Texture2D Texture { get; } }
    public interface IAppRequestResult : IResult { }
    public interface IShareResult : IResult { }

    public class AccessToken
    {
        public AccessToken(string tokenString, string userId)
        {
            TokenString = tokenString;
            UserId = userId;
        }

        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; private set; }
        public string UserId { get; private set; }
    }

    // Stand-in only: a Facebook account. Friends are id -> name.
    public class FBAccount
    {
        public FBAccount(string id, string name)
        {
            Id = id;
            Name = name;
            Friends = new Dictionary<string, string>();
        }

        public string Id { get; private set; }
        public string Name { get; private set; }
        public Dictionary<string, string> Friends { get; private set; }
        // Stand-in only: the player closes the login dialog without accepting.
        public bool DeclinesLogin { get; set; }
    }

    // Stand-in only: an app request as sent.
    public class SentAppRequest
    {
        public string Id;
        public List<string> To;
    }

    public static class FB
    {
        static int s_NextId;

        public static bool IsLoggedIn => AccessToken.CurrentAccessToken != null;

        // Stand-in only: the account that signs in on this device. Init makes a new one with no friends.
        public static FBAccount Account { get; set; }
        // Stand-in only: the app requests sent since Init.
        public static List<SentAppRequest> SentRequests { get; private set; } = new List<SentAppRequest>();

        // A fresh start: signed out (the stand-in keeps no session between runs).
        public static void Init(InitDelegate onInitComplete)
        {
            AccessToken.CurrentAccessToken = null;
            Account = new FBAccount(NewId(), "Player");
            SentRequests = new List<SentAppRequest>();
            Later(() => onInitComplete?.Invoke());
        }

        /// <summary>
        /// The permissions are ignored here, unlike the SDK, which asks the player for them; any
        /// login that is not declined succeeds.
        /// </summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            var account = Account;
            Later(() =>
            {
                var result = new Result();
                if (account.DeclinesLogin) result.Cancelled = true;
                else
                {
                    AccessToken.CurrentAccessToken = new AccessToken(Guid.NewGuid().ToString("N"), account.Id);
                    result.ResultDictionary["user_id"] = account.Id;
                }
                callback?.Invoke(result);
            });
        }

        public static void LogOut() => AccessToken.CurrentAccessToken = null;

        // Graph API: "/me?fields=..", "/me/friends?fields=..", "/<id>/picture?..". Other paths answer an error.
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            // The method and formData are ignored here, unlike the SDK, which sends them with the
            // Graph request.
            var result = Graph(query);
            Later(() => callback?.Invoke(result));
        }

        /// <summary>
        /// The message, actionType, objectId, data and title are ignored here, unlike the SDK's
        /// request dialog, which shows and sends them; no dialog choice is made, so every listed
        /// recipient counts as sent.
        /// </summary>
        public static void AppRequest(string message, OGActionType actionType, string objectId, IEnumerable<string> to, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            var result = new Result();
            if (!IsLoggedIn) result.Error = "Not logged in";
            else
            {
                var sent = new SentAppRequest { Id = NewId(), To = to?.ToList() ?? new List<string>() };
                SentRequests.Add(sent);
                result.ResultDictionary["request"] = sent.Id;
                result.ResultDictionary["to"] = string.Join(",", sent.To);
            }
            Later(() => callback?.Invoke(result));
        }

        static Result Graph(string query)
        {
            var result = new Result();
            if (!IsLoggedIn) { result.Error = "An active access token must be used to query information about the current user."; return result; }
            var parts = query.Split('?');
            var path = parts[0].Trim('/').Split('/');
            var fields = new List<string>();
            if (parts.Length > 1)
                foreach (var pair in parts[1].Split('&'))
                    if (pair.StartsWith("fields=")) fields.AddRange(pair.Substring(7).Split(','));
            if (fields.Count == 0) fields.AddRange(new[] { "id", "name" });

            string id = path[0] == "me" ? Account.Id : path[0];
            string name = id == Account.Id ? Account.Name : Account.Friends.TryGetValue(id, out var n) ? n : null;
            if (name == null) { result.Error = "Unsupported get request. Object with ID '" + id + "' does not exist."; return result; }

            if (path.Length == 1)
                foreach (var field in fields) { var value = Field(id, name, field); if (value != null) result.ResultDictionary[field] = value; }
            else if (path[1] == "friends" && id == Account.Id)
            {
                var list = new List<object>();
                foreach (var friend in Account.Friends)
                {
                    var entry = new Dictionary<string, object>();
                    foreach (var field in fields) { var value = Field(friend.Key, friend.Value, field); if (value != null) entry[field] = value; }
                    list.Add(entry);
                }
                result.ResultDictionary["data"] = list;
            }
            else if (path[1] == "picture")
                result.Texture = new Texture2D(100, 100) { name = "picture_" + id };
            else result.Error = "Unsupported get request.";
            return result;
        }

        static object Field(string id, string name, string field)
        {
            // Only id, name and first_name are answered, and other requested fields are dropped,
            // though the Graph API serves many more.
            switch (field)
            {
                case "id": return id;
                case "name": return name;
                case "first_name": return name.Split(' ')[0];
                default: return null;
            }
        }

        static string NewId() => (100000000000000L + ++s_NextId).ToString();

        static void Later(Action action) => EngineCore.NextFrame.Add(action);

        class Result : ILoginResult, IGraphResult, IAppRequestResult
        {
            public string Error { get; set; }
            public bool Cancelled { get; set; }
            public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
            public Texture2D Texture { get; set; }
        }
    }
}
