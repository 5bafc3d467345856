// Stand-in for Facebook's Unity SDK, written for this project (not Facebook's code): only what
// FBHolder calls. Signing in reads the player and the friends from the graph file that
// FB_GRAPH_FILE names: {"me": {...}, "friends": [{...}]}, each with id, first_name and
// picture.data.url. Json.Deserialize hands on to System.Text.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace Facebook.Unity {
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;
	public enum HttpMethod { GET }

	public interface IResult {
		string Error { get; }
		string RawResult { get; }
		bool Cancelled { get; }
	}
	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IShareResult : IResult {
		string PostId { get; }
	}

	class Result : ILoginResult, IGraphResult {
		public string Error { get; init; }
		public string RawResult { get; init; }
		public bool Cancelled { get; init; }
	}

	public static class FB {
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null) {
			IsInitialized = true;
			onInitComplete?.Invoke();
		}

		/// <summary>Signs in when a graph file is there; the login is cancelled otherwise.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			IsLoggedIn = Graph() != null;
			callback?.Invoke(new Result { Cancelled = !IsLoggedIn, Error = IsLoggedIn ? null : "no graph file" });
		}

		public static void LogOut() => IsLoggedIn = false;

		/// <summary>Answers "/me" with the player and "/me/friends" with {"data": [friends]}.</summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, IDictionary<string, string> formData = null) {
			JsonNode graph = IsLoggedIn ? Graph() : null;
			string path = query.Split('?')[0];
			JsonNode answer = graph == null ? null
				: path == "/me" ? graph["me"]
				: path == "/me/friends" ? new JsonObject { ["data"] = graph["friends"]?.DeepClone() }
				: null;
			callback?.Invoke(answer == null
				? new Result { Error = IsLoggedIn ? "unknown query " + path : "not logged in" }
				: new Result { RawResult = answer.ToJsonString() });
		}

		static JsonNode Graph() {
			string file = Environment.GetEnvironmentVariable("FB_GRAPH_FILE");
			return File.Exists(file ?? "") ? JsonNode.Parse(File.ReadAllText(file)) : null;
		}
	}
}

namespace Facebook.MiniJSON {
	public static class Json {
		/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, numbers long or double.</summary>
		public static object Deserialize(string json) {
			using JsonDocument document = JsonDocument.Parse(json);
			return Convert(document.RootElement);
		}

		static object Convert(JsonElement e) => e.ValueKind switch {
			JsonValueKind.Object => e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value)),
			JsonValueKind.Array => e.EnumerateArray().Select(Convert).ToList(),
			JsonValueKind.String => e.GetString(),
			JsonValueKind.Number => e.TryGetInt64(out long l) ? l : e.GetDouble(),
			JsonValueKind.True => true,
			JsonValueKind.False => false,
			_ => null
		};
	}
}
