/*
 * Button handlers that load a scene by build index or reload the current one.
 */
using UnityEngine;

public class GUIButtonControllerSimple : MonoBehaviour
{	
	public virtual void GetNextLevel(int nextScene)
	{
		Application.LoadLevel(nextScene);
	}

	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

}
