/*
 * Saves the inspector-set frog names and positions as XML to 11.xml under Application.dataPath and
 * reads them back, once on start and again from two on-screen buttons. A PlayerPrefeb object is
 * serialized with XmlSerializer into a string and written by SavePlayerData. On load,
 * LoadPlayerData reads the text and Deserialize turns it back into PlayerSelection.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

public class XMLParsingClass : MonoBehaviour {
	
	
	public PlayerPrefeb PlayerSelection;
	public string[] name;
	public Vector3[] fPos;
	
	// Use this for initialization
	void Start () 
	{
		
		PlayerSelection = new PlayerPrefeb();
		PlayerSelection.POS = fPos;
		PlayerSelection.FrogName = name;
		
		SavePlayerPrefabs();
		LoadPlayerPrefabs();
	}
	
	void OnGUI()
	{
		if(GUI.Button(new Rect(200,250,100,100),"CreateXMLFile")) 
		{
			PlayerSelection = new PlayerPrefeb();
			PlayerSelection.POS = fPos;
			PlayerSelection.FrogName = name;
			SavePlayerPrefabs();
		}
		if(GUI.Button(new Rect(400,250,100,100),"ReadXMLFile")) 
		{
			LoadPlayerPrefabs();
		}
	}
	
	/// <summary>
	/// Returns false instead of throwing when serializing or writing fails; the exception is
	/// printed.
	/// </summary>
	public bool SavePlayerPrefabs() 
	{
		
		bool tempSaveBoolResult =false;
		try
		{
			//converting PlayerPrefebs(class) into string XML doc
			string tempSaveString = Serialize(typeof(PlayerPrefeb),PlayerSelection);
			
			tempSaveBoolResult = SavePlayerData("11",tempSaveString);
		}
		catch(System.Exception ex )
		{
			tempSaveBoolResult = false;
			print(ex);
		}
		return tempSaveBoolResult;
	}
	
	/// <summary>
	/// Any exception, such as a missing file or invalid XML, gives false; PlayerSelection is
	/// replaced only when deserialization yields an object.
	/// </summary>
	public bool LoadPlayerPrefabs()
	{
		bool tempLoadBoolResult = false;
		bool hasPlayerDataOnServer = false;
		
		try
		{
			string tempLoadString = string.Empty;
			hasPlayerDataOnServer = LoadPlayerData("11", ref tempLoadString);
			print(tempLoadString);
			if(hasPlayerDataOnServer)
			{
				PlayerPrefeb tempPlayerObj = (PlayerPrefeb)Deserialize(typeof(PlayerPrefeb),tempLoadString);
				print(tempLoadString);
				
				if(tempPlayerObj != null)
				{
					PlayerSelection = tempPlayerObj;
					tempLoadString = string.Empty;
					tempLoadBoolResult =  true;
				}
			}
			tempLoadBoolResult = true;
		}
		catch
		{
			tempLoadBoolResult = false;
		}
		return tempLoadBoolResult;
	}
	
	/// <summary>
	/// Overwrites the whole file on each save; the existence check only feeds the log line.
	/// </summary>
	public static  bool SavePlayerData(string playerID, string gameData)
	{
        print(File.Exists(Path.Combine(Application.dataPath, playerID + ".xml")) + "  = fffffffffff = "+ gameData);
        
        /* Save Data to xml */
        File.WriteAllText(Path.Combine(Application.dataPath, playerID + ".xml"), gameData);
		return true;
	}
	
	public static bool LoadPlayerData(string playerID , ref string gameData)
	{
		/* Get Data from xml */
		gameData = File.ReadAllText(Path.Combine(Application.dataPath, playerID + ".xml"));

		return true;
	}
	
	/// <summary>
	/// Serializes into an in-memory StringWriter and returns its text; nothing touches disk here.
	/// </summary>
	public static string Serialize(System.Type objectType,object serializableObject)
	{
		XmlSerializer srz = new XmlSerializer(objectType);
		TextWriter writer = new StringWriter();
		srz.Serialize(writer,serializableObject);
		string finalString = writer.ToString();
		
		srz = null;
		writer.Close();
		writer = null;
		
		return finalString;
	}
	
	/// <summary>
	/// Returns object, so callers cast to the requested type; text that is not valid XML for
	/// objectType makes XmlSerializer throw.
	/// </summary>
	public static object Deserialize(System.Type objectType,string serializedString)
	{
		XmlSerializer srz = new XmlSerializer(objectType);
		TextReader reader = new StringReader(serializedString);
		object tempObj = srz.Deserialize(reader);
		
		reader.Close();
		reader = null;
		srz = null;
		
		
		return tempObj;
	}
	
	
}
/// <summary>
/// Plain data holder for XmlSerializer: its public fields become XML elements, and the implicit
/// parameterless constructor lets it be deserialized.
/// </summary>
public class PlayerPrefeb
{
	public Vector3[] POS;
	public string[] FrogName;
	
}
