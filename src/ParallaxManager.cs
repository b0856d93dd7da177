using UnityEngine;

/// <summary>
/// Records starting positions of layers and their children so they can be restored shifted along x.
/// </summary>
public class ParallaxManager : MonoBehaviour {

	public GameObject[] ParallaxLayers;
	public Transform[] AllParallaxObjs;
	public Vector3[] AllObjPos;
	public Vector3[] layerPos;
	public int totalchild;

	// Use this for initialization
	void Start () {
		// Delayed 0.3 s before capturing positions.
		Invoke("GetPosOfLayers",0.3f);
	}
	
	void GetPosOfLayers(){
		ParallaxLayers = new GameObject [transform.childCount];
		layerPos = new Vector3[transform.childCount];

		for(int i=0; i < transform.childCount;i++){


			ParallaxLayers[i] = transform.GetChild(i).gameObject;
			layerPos[i] = ParallaxLayers[i].transform.position;
		}

		// Arrays are sized to the total of grandchildren, so counts must not change between here
		// and the fill loop.
		totalchild = GetTotalChild(ParallaxLayers);
		AllParallaxObjs = new Transform[totalchild];
		AllObjPos = new Vector3[totalchild];
		int tempI=0;

		for(int u=0; u < ParallaxLayers.Length; u++){
			
			for(int i=0; i< ParallaxLayers[u].transform.childCount; i++){
				if(ParallaxLayers[u].transform.childCount > 0){
					AllParallaxObjs[tempI]  = ParallaxLayers[u].transform.GetChild(i).gameObject.GetComponent<Transform>();
					AllObjPos[tempI] = AllParallaxObjs[tempI].position;
					tempI++;
				}
				
			}
		}



	}

	void GetChildObjs(GameObject target){
		for(int i=0;i<target.transform.childCount;i++){
			
		}
	}
	int GetTotalChild(GameObject[] objs){
		int total = 0;
		for(int i=0; i < objs.Length; i++){
				total += objs[i].transform.childCount;
		}
		return total;
	}

	/// <summary>
	/// Writes recorded world positions into localPosition, plus shiftAmount on x; these match only
	/// when the parent sits at the origin.
	/// </summary>
	public void InitLayersPos(float shiftAmount){
		
		Vector3 tempPos = Vector3.zero;

		for(int i=0; i < layerPos.Length; i++){
			
			tempPos = layerPos[i];
			tempPos.x = tempPos.x+shiftAmount;
			ParallaxLayers[i].transform.localPosition = tempPos;

		}
		for(int i=0; i < AllParallaxObjs.Length; i++){
		
			
			tempPos = AllObjPos[i];
			tempPos.x = tempPos.x+shiftAmount;
			AllParallaxObjs[i].localPosition = tempPos;

		}

		

		
	}

	public void InvokeInitLayer(){

		// Invoke with a parameterised method name is not called by Unity, so this needs
		// InitLayersPos to take no parameters to run.
		Invoke("InitLayersPos",0.3f);

	}

	void ShowPositions(){
		for(int i=0; i < layerPos.Length; i++){
		
			Debug.Log(ParallaxLayers[i].transform.position);
			Debug.Log(ParallaxLayers[i].transform.localPosition);

		}
	}
}
