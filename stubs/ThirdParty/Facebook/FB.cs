// Facebook SDK for Unity (Facebook.Unity) stand-in: init, sign-in of a fixed test user (id, token, name, email), sign-out, and the graph's /me fields; no network.
// The login is kept on the device between starts, as the SDK keeps its access token: the data folder's device/facebook.txt, until sign-out.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string TokenString { get; internal set; }
        public string UserId { get; internal set; }
    }

    public static class FB
    {
        public const string TEST_USER_ID = "100000000000001";
        public const string TEST_USER_TOKEN = "EAATestUserToken100000000000001";
        static readonly Dictionary<string, object> TestUser = new Dictionary<string, object> { { "id", TEST_USER_ID }, { "name", "Test User" }, { "email", "test.user@example.com" } };

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        static string cache() { return Path.Combine(DataFolder.get("device"), "facebook.txt"); }

        //! The login kept from the last start, if any.
        public static void Init(Action onInitComplete)
        {
            string[] login = File.Exists(cache()) ? File.ReadAllLines(cache()) : null;
            AccessToken.CurrentAccessToken = login == null ? null : new AccessToken { UserId = login[0], TokenString = login[1] };
            onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action callback)
        {
            AccessToken.CurrentAccessToken = new AccessToken { UserId = TEST_USER_ID, TokenString = TEST_USER_TOKEN };
            File.WriteAllLines(cache(), new[] { TEST_USER_ID, TEST_USER_TOKEN });
            callback();
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
            File.Delete(cache());
        }

        //! "/me?fields=a,b": the signed-in user's fields asked for (null when signed out).
        public static void API(string query, Action<Dictionary<string, object>> callback)
        {
            string[] fields = query.Substring(query.IndexOf('=') + 1).Split(',');
            callback(IsLoggedIn ? TestUser.Where(f => fields.Contains(f.Key)).ToDictionary(f => f.Key, f => f.Value) : null);
        }
    }
}
