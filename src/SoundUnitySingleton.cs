/*
 * Plays background music that survives scene loads. The first instance keeps itself across scenes
 * and loops backClip from Start, while later copies destroy their own object in Awake.
 */
using UnityEngine;

public class SoundUnitySingleton : MonoBehaviour
{
	private AudioSource backSource;
	public AudioClip backClip;

	private static SoundUnitySingleton instance = null;

	void Awake ()
	{
		backSource = gameObject.AddComponent<AudioSource> ();
	
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		} else {
			instance = this;
		}
		DontDestroyOnLoad (this.gameObject);
	}

	// Use this for initialization
	void Start ()
	{	   
		backSource.GetComponent<AudioSource> ().clip = backClip;
		backSource.loop = true;
		backSource.GetComponent<AudioSource> ().Play ();
	}
	
}
