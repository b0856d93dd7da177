using UnityEngine;

public class UI_GridToggle : MonoBehaviour
{
    public GameObject gridObj;

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Flips the grid's own active flag. activeSelf ignores the parents' state.
    /// </summary>
    public void GridToggle()
    {
        if(gridObj.activeSelf)
        {
            gridObj.SetActive(false);
        }
        else
        {
            gridObj.SetActive(true);
        }
    }
}
