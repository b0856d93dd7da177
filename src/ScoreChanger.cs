/*
 * Shows the player's score to two decimals each physics step. While the game state is DEATH, it
 * stores that rounded score as the best when it ties or beats the saved one.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreChanger : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	
	void FixedUpdate ()
	{
		gameObject.GetComponent<Text> ().text = "Score: " + PlayerID.score.ToString ("F2");
		if (GameManager.GameState == GameManager.GameStateManager.DEATH && float.Parse (PlayerID.score.ToString ("F2")) >= PlayerPrefs.GetFloat ("Score")) {
			PlayerPrefs.SetFloat ("Score", float.Parse (PlayerID.score.ToString ("F2")));
		}
	
	}
}
