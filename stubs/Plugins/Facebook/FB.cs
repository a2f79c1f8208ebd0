// Stand-in for the Facebook SDK for Unity (Facebook.Unity): sign-in and Graph reads for a local account that tests may set.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result);

	public enum HttpMethod
	{
		GET,
	}

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }

	public interface IGraphResult : IResult { }

	public interface IAppRequestResult : IResult { }

	class Result : ILoginResult, IGraphResult, IAppRequestResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }

		public static Result Ok(object data)
		{
			return new Result { RawResult = global::MiniJSON.Json.Serialize(data) };
		}

		public static Result Fail(string message)
		{
			return new Result { Error = message, RawResult = global::MiniJSON.Json.Serialize(new Dictionary<string, object> { { "error", new Dictionary<string, object> { { "message", message } } } }) };
		}
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; internal set; }
	}

	public static class FB
	{
		/// <summary>Test-only: the account a login signs in with (its Graph fields; "id" is required); null means the user cancels the login.</summary>
		public static Dictionary<string, object> TestUser = new Dictionary<string, object> { { "id", "100000000000001" }, { "name", "Local Player" }, { "first_name", "Local" }, { "last_name", "Player" }, { "email", "player@localhost" } };

		/// <summary>Test-only: TestUser's friends who use the app, each with "id" and "name".</summary>
		public static List<Dictionary<string, object>> TestFriends = new List<Dictionary<string, object>>();

		static int requestCount;

		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
		{
			IsInitialized = true;
			if (onInitComplete != null) Answer(() => onInitComplete());
		}

		/// <summary>The SDK answers on the main thread in a later frame, after its own round trip.</summary>
		static void Answer(Action callback)
		{
			UnityEngine.Frames.MainThread.Post(_ => callback(), null);
		}

		public static void ActivateApp()
		{
			// App-launch analytics only.
		}

		/// <summary>Signs TestUser in; the token is "stand-in-token-" + the user id, not a real token.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Dictionary<string, object> user = TestUser;
			if (user != null) AccessToken.CurrentAccessToken = new AccessToken { TokenString = "stand-in-token-" + user["id"] };
			Result result = user == null ? Result.Ok(new Dictionary<string, object> { { "cancelled", true } })
				: Result.Ok(new Dictionary<string, object> { { "user_id", user["id"] }, { "access_token", AccessToken.CurrentAccessToken.TokenString }, { "granted_permissions", permissions.ToList() } });
			if (callback != null) Answer(() => callback(result));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>Answers "me" or "&lt;id&gt;" (with "?fields=a,b", default id,name) and "me/friends" from TestUser and TestFriends.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null)
		{
			Result result = Graph(query);
			if (callback != null) Answer(() => callback(result));
		}

		static Result Graph(string query)
		{
			if (!IsLoggedIn) return Result.Fail("An active access token must be used to query information about the current user.");
			string[] parts = query.TrimStart('/').Split('?');
			string[] path = parts[0].Split('/');
			Dictionary<string, object> node = path[0] == "me" ? TestUser : new[] { TestUser }.Concat(TestFriends).FirstOrDefault(n => path[0] == n["id"].ToString());
			if (node == null) return Result.Fail("Object with ID '" + path[0] + "' does not exist");
			if (path.Length > 1)
			{
				if (path.Length > 2 || path[1] != "friends" || node != TestUser) return Result.Fail("Unknown path components: /" + string.Join("/", path.Skip(1)));
				return Result.Ok(new Dictionary<string, object> { { "data", TestFriends.Select(f => (object)new Dictionary<string, object> { { "id", f["id"] }, { "name", f["name"] } }).ToList() } });
			}
			string fields = parts.Length > 1 ? parts[1].Split('&').Where(p => p.StartsWith("fields=")).Select(p => p.Substring(7)).FirstOrDefault() : null;
			Dictionary<string, object> data = new Dictionary<string, object> { { "id", node["id"] } };
			foreach (string field in (fields ?? "name").Split(','))
			{
				if (node.TryGetValue(field, out object value)) data[field] = value;
			}
			return Result.Ok(data);
		}

		/// <summary>There is no dialog: the request goes to the given ids, else to all of TestFriends.</summary>
		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			List<object> recipients = to != null ? to.Cast<object>().ToList() : TestFriends.Select(f => f["id"]).ToList();
			Result result = Result.Ok(new Dictionary<string, object> { { "request", (++requestCount).ToString() }, { "to", recipients } });
			if (callback != null) Answer(() => callback(result));
		}
	}
}
