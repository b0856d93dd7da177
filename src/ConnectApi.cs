/*
 * Persistent single-instance helper for web and file access. req is a coroutine that sends a GET,
 * or a POST when a form is given, waits, hands the WWW to the callback and then disposes it.
 * Callbacks must therefore take the text, texture or bytes they need before returning. The file
 * helpers work in a Data folder under the persistent data path, which Awake creates.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using SimpleJSON;

public class ConnectApi : MonoBehaviour
{
	public delegate void CallbackText (WWW www);

	public static ConnectApi Instance;

	public JSONNode json;
	public string dataPath;

	void Awake ()
	{
		CheckInit ();
		DontDestroyOnLoad (gameObject);
		dataPath = Application.persistentDataPath + "/Data/";
		if (!Directory.Exists (dataPath)) {
			Directory.CreateDirectory (dataPath);
		}
	}

	void OnEnable ()
	{
		CheckInit ();
	}

	//Do not Recreate persistent object on scene change  
	void CheckInit ()
	{
		if (Instance == null) {
			Instance = this;
		} else if (Instance != this) {
			Destroy (gameObject);
			return;
		}
	}

	public IEnumerator req (string strUrl, WWWForm form, CallbackText call)
	{
		WWW www;
		if (form == null) {
			www = new WWW (strUrl);
		} else {
			www = new WWW (strUrl, form);
		}

		yield return www;
		call (www);
		www.Dispose ();
	}

	public void readFile (string fileName, CallbackText call)
	{
		// Unlike the other file helpers, this overload appends .png itself, and it calls back with
		// null on a load error.
		StartCoroutine (Instance.req ("file://" + Instance.dataPath + fileName + ".png", null, delegate(WWW www) {
			if (www.error == null) {
				call (www);
			} else {
				call (null);
			}
		}));
	}

	public void writeFile (string fileName, byte[] data)
	{
		File.WriteAllBytes (dataPath + fileName, data);
	}

	public byte[] readFile (string fileName)
	{
		return File.ReadAllBytes (dataPath + fileName);
	}

	public bool existsFile (string fileName)
	{
		return File.Exists (dataPath + fileName);
	}

	public string ToTitleCase (string stringToConvert)
	{
		string first = 0 < stringToConvert.Length ? stringToConvert [0].ToString () : string.Empty;
		return stringToConvert.Length > 0 ? first.ToUpper () + stringToConvert.Substring (1) : stringToConvert;
	}
}
