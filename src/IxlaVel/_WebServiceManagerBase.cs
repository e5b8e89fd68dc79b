using UnityEngine;
using System.Collections.Generic;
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
				Dictionary<string, string> data = JsonServiceParser.ServiceResult.Parse(reply);
				string value;
				if(data != null && data.TryGetValue(field, out value))
				{
					return value;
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
