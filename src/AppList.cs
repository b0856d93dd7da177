/*
 * Downloads a JSON list of other apps, caches it in PlayerPrefs and rotates a promo tile through
 * it. Start requests the list through ConnectApi and falls back to the cached text on failure.
 * changeApp then calls setValue every seven seconds to load an entry's icon from disk or from its
 * iconUrl, and check shows the name once both URL and icon are ready. One instance persists across
 * scenes, and AppListUI forwards its enable, disable and click events here.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class AppList : MonoBehaviour
{
	public static AppList Instance;
	JSONArray jsonArr;
	int index;
	public string url = "http://applist.games.example/";
	string storeUrl = string.Empty;
	string platform = string.Empty;
	void Awake ()
	{
		CheckInit ();
		DontDestroyOnLoad (gameObject);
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

	// Use this for initialization
	void Start ()
	{
		// Editors count as the matching device. On any other platform the prefix stays empty, so
		// lookups use bare ID and StoreUrl keys.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor) {
			platform = "android";
		} else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXEditor) {
			platform = "ios";
		}
		refleshUI ();
		string jsonName = "showlist-v1.json";
		StartCoroutine (ConnectApi.Instance.req (url + jsonName, null, delegate(WWW www) {
			if (string.IsNullOrEmpty (www.error) && !string.IsNullOrEmpty (www.text)) {
				PlayerPrefs.SetString ("appListText", www.text);
				setJson (www.text);
			} else {
				getJson ();
			}
		}));
		Debug.Log ("icon start");
	}

	public void OnLevelWasLoaded (int levelIndex)
	{
		if (levelIndex == 0) {
			refleshUI ();
			getJson ();
		}
	}

	void getJson ()
	{
		if (PlayerPrefs.HasKey ("appListText")) {
			setJson (PlayerPrefs.GetString ("appListText"));
		}
	}

	void setJson (string text)
	{
		jsonArr = JSON.Parse (text).AsArray;
		// The coroutine is stopped and started by name, so a new list replaces the running
		// rotation instead of adding a second loop.
		StopCoroutine ("changeApp");
		StartCoroutine ("changeApp");
	}

	IEnumerator changeApp ()
	{
		// Entries whose platform ID equals this app's bundle identifier are skipped without
		// waiting. Past the end the index wraps to 0 and one frame passes, so a list holding only
		// this app still yields every frame.
		for (int i = 0; true; i++) {
			if (i >= jsonArr.Count) {
				i = 0;
				yield return null;
			}
			if (jsonArr [i] [platform + "ID"].Value != Application.bundleIdentifier) {
				setValue (i);
				yield return new WaitForSeconds (7f);
			}
		}
	}

	public void stopChangeApp ()
	{
		if (Instance != null) {
			StopCoroutine ("changeApp");
		}
	}

	public void refleshUI ()
	{
		storeUrl = string.Empty;
		if (AppListUI.Instance != null) {
			AppListUI.Instance.appNameText.text = string.Empty;
			AppListUI.Instance.iconImage.texture = null;
			AppListUI.Instance.iconImage.enabled = false;
		}
	}

	public void setValue (int _index)
	{
		index = _index;
		// check and onClick read storeUrl and index later, so these refer to the entry last chosen
		// here, while its icon may still be loading.
		if (jsonArr.Count > 0 && index < jsonArr.Count) {
			storeUrl = (string)jsonArr [index] [platform + "StoreUrl"];
			string iconName = (string)jsonArr [index] [platform + "ID"] + ".png";
			if (ConnectApi.Instance.existsFile (iconName)) {
				string url = "file://" + ConnectApi.Instance.dataPath + iconName;
				StartCoroutine (ConnectApi.Instance.req (url, null, delegate(WWW www) {
					if (string.IsNullOrEmpty (www.error) && www.texture != null) {
						if (AppListUI.Instance != null) {
							AppListUI.Instance.iconImage.texture = www.texture;
						}
						check ();
					}
				}));
			} else {
				// The downloaded icon is saved as its platform ID plus .png, so the next cycle
				// loads it from disk instead.
				StartCoroutine (ConnectApi.Instance.req ((string)jsonArr [index] ["iconUrl"], null, delegate(WWW www) {
					if (string.IsNullOrEmpty (www.error) && www.texture != null) {
						if (AppListUI.Instance != null) {
							AppListUI.Instance.iconImage.texture = www.texture;
						}
						ConnectApi.Instance.writeFile (iconName, www.bytes);
						check ();
					}
				}));
			}
		}
		System.GC.Collect ();
		Resources.UnloadUnusedAssets ();
	}

	void check ()
	{
		if (AppListUI.Instance != null
		    && !string.IsNullOrEmpty (storeUrl)
		    && AppListUI.Instance.iconImage.texture != null) {
			AppListUI.Instance.appNameText.text = (string)jsonArr [index] ["name"];
			AppListUI.Instance.iconImage.enabled = true;
		}
	}

	public void onClick ()
	{
		if (!string.IsNullOrEmpty (storeUrl)) {
			string eventName = platform + " " + (string)jsonArr [index] ["name"];
			SA.Analytics.Google.Manager.Client.SendScreenHit (eventName);
			Application.OpenURL (storeUrl);
		}
	}
}
