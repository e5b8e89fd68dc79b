// Stand-in for the maker's location plug-in (Map.RegionData: country from the GPS position): no position here, so the country is empty.
using System.Collections;

namespace IxlaVel.Gaming.Plugins
{
	public static class Map
	{
		public static class RegionData
		{
			public static class CountryData
			{
				// The three-letter country of the last GetCountry ("" = unknown).
				public static string CountryCode = "";
			}

			// Coroutine: looks the position up (one frame), then sets CountryData.CountryCode.
			public static IEnumerator GetCountry()
			{
				yield return null;
				CountryData.CountryCode = "";
			}
		}
	}
}
