// Stand-in for the Scoreoid notification web server that ScoroidScript posts to, written from the
// game's calls, not from the service's source. No network: the WWW stand-in hands the request here
// and gets back the JSON text built from what the host or a test held with Hold.
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using UnityEngine;

public static class NotificationServer
{
	const string NotificationUrl = "https://api.scoreoid.com/v1/getNotification";

	static readonly List<KeyValuePair<string, string>> held = new List<KeyValuePair<string, string>>();

	static NotificationServer()
	{
		Engine.OnReset += () => held.Clear();
	}

	/// <summary>Keeps a notification for the server to answer with (in the order held).</summary>
	public static void Hold(string title, string content)
	{
		held.Add(new KeyValuePair<string, string>(title, content));
	}

	/// <summary>True for the URL ScoroidScript posts to.</summary>
	public static bool Answers(string url)
	{
		return url == NotificationUrl;
	}

	/// <summary>
	/// The JSON text {"notifications":{"game_notification":[{"GameNotification":{"title":..,
	/// "content":..}}, ...]}} of the held notifications; null (the request fails) when nothing is
	/// held or the URL is not this server's.
	/// </summary>
	public static string Respond(string url, WWWForm form)
	{
		if (!Answers(url) || held.Count == 0)
			return null;
		var list = new JsonArray();
		foreach (var notification in held)
		{
			list.Add(new JsonObject
			{
				["GameNotification"] = new JsonObject
				{
					["title"] = notification.Key,
					["content"] = notification.Value,
				},
			});
		}
		var root = new JsonObject
		{
			["notifications"] = new JsonObject { ["game_notification"] = list },
		};
		return root.ToJsonString(new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping });
	}
}
