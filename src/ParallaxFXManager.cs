/*
 * Turns parallax on each SimpleParallaxController off while game speed is zero or less or the
 * tutorial shows, and back on otherwise. The stopped and ismoving flags make it write only when
 * that condition changes. ShiftController passes an x offset to every controller.
 */
using UnityEngine;

public class ParallaxFXManager : MonoBehaviour {


	public SimpleParallaxController[] _parallaxController;
	public GameDynamicsManager _dynamicsManager;

	public bool stopped;
	public bool ismoving;
	
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (_dynamicsManager.speedOfGame <= 0 || GameManager.Show_Tutorial){
			if(!stopped){
				ChangeStateOfController(false);
				stopped = true;
				ismoving = false;
			}
			
		}else{
			if(!ismoving){
				ChangeStateOfController(true);
				ismoving = true;	
				stopped = false;
			}
			
		}
	}

	public void ShiftController(float distance){
		for(int i=0; i < _parallaxController.Length; i++){
			_parallaxController [i].InitParallaxLayes(distance);
		}
	}

	public void ChangeStateOfController(bool isworking){
		for(int i=0; i < _parallaxController.Length; i++){
			_parallaxController [i]._parallaxFx = isworking;
		}
	}

}
