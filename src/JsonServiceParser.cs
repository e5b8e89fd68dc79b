using UnityEngine;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.Json;

/// <summary>
/// Reads the game's web service replies.
/// </summary>
public static class JsonServiceParser
{
	public static class ServiceResult
	{
		/// <summary>
		/// GETs url and returns its flat JSON object as key/value strings (numbers and true/false
		/// as written, null as ""). Returns null when the request or the parse fails.
		/// </summary>
		public static Dictionary<string, string> GetData(string url)
		{
			try
			{
				string reply;
				using(WebClient client = new WebClient())
				{
					client.Encoding = Encoding.UTF8;
					reply = client.DownloadString(url);
				}
				return Parse(reply);
			}
			catch(System.Exception ex)
			{
				Debug.Log("JsonServiceParser: " + ex.Message);
				return null;
			}
		}
		
		/// <summary>
		/// A flat JSON object as key/value strings (numbers and true/false as written, null as "");
		/// null when the reply is not a JSON object. A malformed reply throws JsonException.
		/// </summary>
		public static Dictionary<string, string> Parse(string reply)
		{
			using(JsonDocument doc = JsonDocument.Parse(reply))
			{
				if(doc.RootElement.ValueKind != JsonValueKind.Object)
				{
					Debug.Log("JsonServiceParser: reply is not a JSON object");
					return null;
				}
				
				Dictionary<string, string> data = new Dictionary<string, string>();
				foreach(JsonProperty property in doc.RootElement.EnumerateObject())
				{
					JsonElement value = property.Value;
					if(value.ValueKind == JsonValueKind.String)
					{
						data[property.Name] = value.GetString();
					}
					else if(value.ValueKind == JsonValueKind.Null)
					{
						data[property.Name] = string.Empty;
					}
					else
					{
						data[property.Name] = value.GetRawText();
					}
				}
				return data;
			}
		}
	}
}
