using UnityEngine;
using System.Net;
using System.Text;
using System.Text.Json;

namespace IxlaVel.Gaming.Engine
{
	public static class _WebServiceManagerBase
	{
		/// <summary>
		/// GETs url and returns field of its flat JSON reply, or "" when the reply has no such
		/// field. A failed request throws WebException.
		/// </summary>
		public static string IPAddressFromURL(string url, string field)
		{
			string reply;
			using(WebClient client = new WebClient())
			{
				client.Encoding = Encoding.UTF8;
				reply = client.DownloadString(url);
			}
			
			try
			{
				using(JsonDocument doc = JsonDocument.Parse(reply))
				{
					JsonElement value;
					if(doc.RootElement.ValueKind == JsonValueKind.Object && doc.RootElement.TryGetProperty(field, out value))
					{
						if(value.ValueKind == JsonValueKind.String)
						{
							return value.GetString();
						}
						if(value.ValueKind != JsonValueKind.Null)
						{
							return value.GetRawText();
						}
					}
				}
			}
			catch(JsonException ex)
			{
				Debug.Log("IPAddressFromURL: bad reply: " + ex.Message);
			}
			return string.Empty;
		}
	}
}
