/*
 * Records the world positions of this object's child layers and of every child of those layers,
 * 0.3 s after Start. It can later put them all back, optionally offset on x. Layer positions go in
 * layerPos. Child positions go in one flat array, AllObjPos, indexed in the same order as
 * AllParallaxObjs.
 */
using UnityEngine;

public class ParallaxManager : MonoBehaviour {

	public GameObject[] ParallaxLayers;
	public Transform[] AllParallaxObjs;
	public Vector3[] AllObjPos;
	public Vector3[] layerPos;
	public int totalchild;

	// Use this for initialization
	void Start () {
		// Until this delayed call runs, the arrays that InitLayersPos reads are not filled.
		Invoke("GetPosOfLayers",0.3f);
	}
	
	void GetPosOfLayers(){
		ParallaxLayers = new GameObject [transform.childCount];
		layerPos = new Vector3[transform.childCount];

		for(int i=0; i < transform.childCount;i++){


			ParallaxLayers[i] = transform.GetChild(i).gameObject;
			layerPos[i] = ParallaxLayers[i].transform.position;
		}

		// Example: layers with 3 and 2 children give 5 slots, where the first layer fills indices
		// 0 to 2 and the second fills 3 and 4.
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
	/// Puts layers and their children back at their recorded world positions, plus shiftAmount on x.
	/// </summary>
	public void InitLayersPos(float shiftAmount){
		
		Vector3 tempPos = Vector3.zero;

		for(int i=0; i < layerPos.Length; i++){
			
			tempPos = layerPos[i];
			tempPos.x = tempPos.x+shiftAmount;
			ParallaxLayers[i].transform.position = tempPos;

		}
		// Children are placed after their layers because moving a layer carries its children with
		// it. This pass then sets each child to its own recorded world position.
		for(int i=0; i < AllParallaxObjs.Length; i++){
		
			
			tempPos = AllObjPos[i];
			tempPos.x = tempPos.x+shiftAmount;
			AllParallaxObjs[i].position = tempPos;

		}

		

		
	}

	public void InvokeInitLayer(){

		// Invoke calls only methods without parameters, so it goes through ResetLayersPos.
		Invoke("ResetLayersPos",0.3f);

	}

	void ResetLayersPos(){
		InitLayersPos(0f);
	}

	/// <summary>
	/// Logs each layer's world position, then its local position.
	/// </summary>
	void ShowPositions(){
		for(int i=0; i < layerPos.Length; i++){
		
			Debug.Log(ParallaxLayers[i].transform.position);
			Debug.Log(ParallaxLayers[i].transform.localPosition);

		}
	}
}
