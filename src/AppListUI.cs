/*
 * Holds the promo tile's name text and icon and hands events to AppList. Enabling resets the tile
 * and reloads the cached list, disabling stops the rotation, and clicks open the store page.
 */
using UnityEngine;
using DG.Tweening;

public class AppListUI : MonoBehaviour
{
	public static AppListUI Instance;
	public UnityEngine.UI.Text appNameText;
	public UnityEngine.UI.RawImage iconImage;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		iconImage.transform.DOPunchScale (Vector3.one * 0.02f, 1.3f, 2, 1).SetLoops (-1);
	}

	public void onClick ()
	{
		if (AppList.Instance != null) {
			AppList.Instance.onClick ();
		}
	}

	void OnEnable ()
	{
		if (AppList.Instance != null) {
			AppList.Instance.OnLevelWasLoaded (0);
		}
	}

	void OnDisable ()
	{
		if (AppList.Instance != null) {
			AppList.Instance.stopChangeApp ();
		}
	}
}
