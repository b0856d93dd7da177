using UnityEngine;

public class CFX_AutodestructWhenNoChildren : MonoBehaviour 
{

	// Update is called once per frame
	void Update () 
	{
		// Checked every frame. As soon as the last child is gone, this object is destroyed too.
		if (transform.childCount == 0)
			GameObject.Destroy(gameObject);
	}
}
