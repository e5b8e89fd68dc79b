// Stand-in for the maker's Android device plug-in (DeviceDetailAndroid): this machine's language; no SIM here unless a test sets one.
using System.Globalization;

namespace IxlaVel.Gaming.Plugins
{
	public static class DeviceDetailAndroid
	{
		// Test side: the SIM's three-letter country code ("" = no SIM).
		public static string SimCountryCode = "";

		// This machine's three-letter ISO 639 language code ("ivl" under the invariant culture).
		public static string getLanguageCode()
		{
			return CultureInfo.CurrentCulture.ThreeLetterISOLanguageName;
		}

		public static string getCountryCodeByTelephone()
		{
			return SimCountryCode ?? "";
		}
	}
}
