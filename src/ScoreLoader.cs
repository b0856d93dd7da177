using UnityEngine;

public class ScoreLoader : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Missing "Score" key shows 0; requires a Text component here.
		gameObject.GetComponent<UnityEngine.UI.Text>().text = "Jordan: " +PlayerPrefs.GetFloat("Score");
	}

}
