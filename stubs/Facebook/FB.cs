// Stand-in for the Facebook SDK's FB entry point. No network: Init succeeds, log in signs in a
// local account whose user id the host may set, the Graph API gives that account's first name
// and picture address, and other Graph API calls and app requests answer with no friends, no
// requests and no error. Callbacks run on a later frame, on the main thread.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod
    {
        GET,
        DELETE
    }

    public static class FB
    {
        static FB()
        {
            Engine.Resetting += () =>
            {
                IsInitialized = false;
                AccessToken.CurrentAccessToken = null;
            };
        }

        /// <summary>The user id of the local account that log in signs in; the host may set it.</summary>
        public static string LocalUserId { get; set; } = "1000000001";

        /// <summary>The local account's first name.</summary>
        public static string LocalFirstName { get; set; } = "Robin";

        /// <summary>The address of the local account's picture (WWW downloads a blank one).</summary>
        public static string LocalPictureUrl { get { return "http://localhost/" + LocalUserId + "/picture.jpg"; } }

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
        {
            Engine.Post(() =>
            {
                IsInitialized = true;
                if (onInitComplete != null) onInitComplete();
            });
        }

        public static void ActivateApp() { }

        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters) { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Engine.Post(() =>
            {
                AccessToken.CurrentAccessToken = new AccessToken(LocalUserId, "local-" + LocalUserId);
                if (callback != null) callback(new Result("{}", new Dictionary<string, object>()));
            });
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData)
        {
            Dictionary<string, object> values = new Dictionary<string, object> { { "data", new List<object>() } };
            if (query == "/me?fields=first_name")
                values = new Dictionary<string, object> { { "first_name", LocalFirstName } };
            else if (query == "/me/picture?redirect=false&type=large")
                values = new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", LocalPictureUrl } } } };
            Engine.Post(() =>
            {
                if (callback != null) callback(new Result(JsonSerializer.Serialize(values), values));
            });
        }

        /// <summary>Answers that the request went to the ids given.</summary>
        public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds,
            int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
        {
            string recipients = string.Join(",", to ?? Enumerable.Empty<string>());
            Engine.Post(() =>
            {
                if (callback != null) callback(new Result("{\"to\":\"" + recipients + "\"}", new Dictionary<string, object> { { "to", recipients } }));
            });
        }
    }
}
