using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace IxlaVel.Gaming.Plugins
{
	/// <summary>
	/// ISO 639 language codes: three letters (639-2/T, e.g. "eng") or two (639-1, e.g. "en").
	/// </summary>
	public enum LanguageISO
	{
		ThreeCharISOName,
		TwoCharISOName
	}
	
	/// <summary>
	/// ISO 3166-1 country codes: alpha-3 (e.g. "IND") or alpha-2 (e.g. "IN").
	/// </summary>
	public enum CountryISO
	{
		ThreeDigitCode,
		TwoDigitCode
	}
	
	/// <summary>
	/// Converts language and country codes with the tables in Data/ISO639.xml and
	/// Data/ISO3166.xml beside the game. Each entry holds an alpha3 and an alpha2 attribute.
	/// </summary>
	public static class GetDataFromXML
	{
		const int Alpha3 = 0;
		const int Alpha2 = 1;
		
		static List<string[]> languages;
		static List<string[]> countries;
		
		/// <summary>
		/// Returns the "to" code of the language whose "from" code is value (any case), or "" when
		/// there is none.
		/// </summary>
		public static string GetLanguageInfo(string value, LanguageISO from, LanguageISO to)
		{
			if(languages == null)
			{
				languages = loadTable("ISO639.xml", "language");
			}
			return lookUp(languages, value,
				from == LanguageISO.ThreeCharISOName ? Alpha3 : Alpha2,
				to == LanguageISO.ThreeCharISOName ? Alpha3 : Alpha2);
		}
		
		/// <summary>
		/// Returns the "to" code of the country whose "from" code is value (any case), or "" when
		/// there is none.
		/// </summary>
		public static string GetCountryInfo(string value, CountryISO from, CountryISO to)
		{
			if(countries == null)
			{
				countries = loadTable("ISO3166.xml", "country");
			}
			return lookUp(countries, value,
				from == CountryISO.ThreeDigitCode ? Alpha3 : Alpha2,
				to == CountryISO.ThreeDigitCode ? Alpha3 : Alpha2);
		}
		
		static string lookUp(List<string[]> table, string value, int from, int to)
		{
			if(table == null || string.IsNullOrEmpty(value))
			{
				return string.Empty;
			}
			
			value = value.Trim();
			foreach(string[] entry in table)
			{
				if(string.Equals(entry[from], value, System.StringComparison.OrdinalIgnoreCase))
				{
					return entry[to];
				}
			}
			return string.Empty;
		}
		
		/// <summary>
		/// Reads every element's alpha3 and alpha2; null when the file is missing, so a later call
		/// tries again.
		/// </summary>
		static List<string[]> loadTable(string fileName, string elementName)
		{
			string path = findDataFile(fileName);
			if(path == null)
			{
				Debug.LogError("GetDataFromXML: Data/" + fileName + " not found");
				return null;
			}
			
			XmlDocument doc = new XmlDocument();
			doc.Load(path);
			
			List<string[]> table = new List<string[]>();
			foreach(XmlElement element in doc.GetElementsByTagName(elementName))
			{
				table.Add(new string[] { element.GetAttribute("alpha3"), element.GetAttribute("alpha2") });
			}
			return table;
		}
		
		static string findDataFile(string fileName)
		{
			string[] folders = { Application.dataPath, System.AppContext.BaseDirectory };
			foreach(string folder in folders)
			{
				if(string.IsNullOrEmpty(folder))
				{
					continue;
				}
				string path = Path.Combine(Path.Combine(folder, "Data"), fileName);
				if(File.Exists(path))
				{
					return path;
				}
			}
			return null;
		}
	}
}
