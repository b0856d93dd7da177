/*
 * Scrolls parallax layers by setting each layer's Rigidbody2D to a fixed x velocity while
 * _parallaxFx is on, and to zero while it is off. Two layers are moved ahead of each other as they
 * pass the camera. Starting positions are stored in Awake so InitParallaxLayes can restore them,
 * with an optional x offset.
 */
using UnityEngine;

public class SimpleParallaxController : MonoBehaviour {

	public GameObject [] _parallaxLayers;
	public Rigidbody2D [] _parallaxRigid;
	public Transform [] _LayerConnection; 
	public Transform [] _layerSwap;
	public Vector3[] _initialLayerPos;
	public float _parallaxDepth;
	public Transform _mainCam;
	public Vector3 previousCamPos;
	public bool maxSpeed;

	public bool _parallaxFx;

	void Awake(){
		// Room for five layers. GetInitialPos indexes this array by layer, so _parallaxLayers must
		// have no more than five entries.
		_initialLayerPos = new Vector3[5];
		GetInitialPos();
	}

    // Use this for initialization
    void Start()
    {
		
		_mainCam = GameObject.FindWithTag("MainCamera").GetComponent<Transform>();
		previousCamPos = _mainCam.position;

    }

    void FixedUpdate()
    {
		if(_parallaxFx){
			MoveLayers(_parallaxDepth);
			SwapLayers();
		}else{

			MoveLayers(0);
		}

    }

	
	void MoveLayers(float speed){
		
			for(int i=0; i < _parallaxLayers.Length; i++){
			// _parallaxRigid is read by the same index, so it needs at least as many entries as
			// _parallaxLayers.
			_parallaxRigid [i].velocity = new Vector2(speed,0); 
		}
	}

	void SwapLayers(){
		// When layer 0's swap point is left of the camera, layer 0 jumps to layer 1's connection
		// point, and layer 1 does the same in reverse, so the two alternate.
		if(_layerSwap[0].position.x < _mainCam.position.x){
			_parallaxLayers [0].transform.position = _LayerConnection [1].position;
		}
		if(_layerSwap[1].position.x < _mainCam.position.x ){
			_parallaxLayers [1].transform.position = _LayerConnection [0].position;
		
		}
			
	}

	public void InitParallaxLayes(float shiftAmount){

		for(int i=0; i < _parallaxLayers.Length; i++){
			
			// Zero restores the stored position exactly; any other amount is added to x.
			if(shiftAmount == 0)
			_parallaxLayers [i].transform.position = _initialLayerPos [i];
			else
			_parallaxLayers [i].transform.position = ChangeXPos(_initialLayerPos [i] , shiftAmount);
		}

	}

	void GetInitialPos(){

		for(int i=0; i < _parallaxLayers.Length; i++){
		_initialLayerPos [i] = _parallaxLayers [i].transform.position;

		}

	}

	Vector3 ChangeXPos(Vector3 main, float _amount){
		Vector3 temp = main;
		temp.x += _amount;
		return temp;
	}
	
}
