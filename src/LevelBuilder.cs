/*
 * Builds a level by spawning container prefabs as children of this persistent object. A very easy
 * start container is placed at startPoint, then an easy start container is placed at its
 * "_NewContainerPosition" child. After that, each AddContainer call picks a prefab from the list
 * that matches GameManager.Level_Hardness. After a set number of normal spawns it inserts a break
 * container instead. DefineContainer picks prefabs by index and keeps a rolling history so recent
 * picks are skipped. DestroyChildren clears every spawned child.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelBuilder : MonoBehaviour {

	public static LevelBuilder instance_;
	public bool Test, startContainerAdded;
	GameObject definedContainer;

	public int hardness, addedContainer, addedStartContainer, selectedStartContainer, addedVeryEasyStartContainer, selectedVeryEasyStartContainer, lastAddedHardness, breakFrequency, breakFrequencyStart, breakFrequencyGame, breakCounter;
	int hardnessOfLevel;
	public Transform startPoint;
	public string loadtest;

	float containerRandomizerMin, containerRandomizerMax;
	int selectedContainer;

	public List<GameObject> veryEasyStartContainerList;
	public List<GameObject> breakContainerList;
	public List<int> breakContainerListUsed;
	public List<GameObject> startContainerList;
	public List<GameObject> startContainerListUsed;
	public List<int> usedIndex;
	public List<GameObject> easyContainerList;
	public List<int> easyContainerListUsed;
	public List<GameObject> moderateContainerList;
	public List<int> moderateContainerListUsed;
	public List<GameObject> hardContainerList;
	public List<int> hardContainerListUsed;

	void Awake() {
		// Single shared reference; DontDestroyOnLoad below keeps it alive across scene loads.
		instance_ = this;

		containerRandomizerMin = 0f;
		containerRandomizerMax = 7f;
		// selectedVeryEasyStartContainer starts at 0, so the first veryEasyStart call skips its
		// re-roll loop and spawns index 0.
		addedVeryEasyStartContainer = 1907;
		selectedContainer = 1923;
		addedStartContainer = 1907;
		selectedStartContainer = 1907;
		addedContainer = 0;
		selectedContainer = 0;
		lastAddedHardness = 0;

		DontDestroyOnLoad (gameObject);

	}

	// Use this for initialization
	void Start () {
		// With Test set, nothing spawns automatically and the build must be started from outside.
		if (Test == false) {
			Invoke ("VeryEasyStart",0.3f);
		}
	}
	
	void VeryEasyStart () {
		AddStartContainer("veryEasyStart");
	}

	public void AddContainer(Collider2D colObj) {

		if (startContainerAdded) {
			// Example with breakFrequency 3: the counter goes 1, 2, 3 over three normal spawns,
			// and the fourth call takes the break branch.
			if (breakCounter != breakFrequency) {
				breakCounter++;
				hardness = GameManager.Level_Hardness;
				
				if (hardness == 1) {
					DefineContainer (easyContainerList, easyContainerListUsed);
				} else if (hardness == 2) {
					DefineContainer (moderateContainerList, moderateContainerListUsed);
				} else if (hardness == 3) {
					// At hardness 3, picks alternate between hard and moderate, so two hard
					// containers never follow each other.
					if (lastAddedHardness != 3) {
						lastAddedHardness = 3;
						DefineContainer (hardContainerList, hardContainerListUsed);
					} else {
						lastAddedHardness = 2;
						DefineContainer (moderateContainerList, moderateContainerListUsed);
					}
				}
				// The new container goes at the "_NewContainerPosition" child of the colliding
				// object's parent.
				Transform spawnPos = colObj.transform.parent.Find("_NewContainerPosition");
				GameObject obj = Instantiate (definedContainer, spawnPos.position, Quaternion.identity) as GameObject;
				obj.transform.parent = gameObject.transform;
			} else {
				breakCounter = 0;
				// After the first break, the interval switches from the start value to the in-game
				// value.
				breakFrequency = breakFrequencyGame;
				DefineContainer(breakContainerList, breakContainerListUsed);
				Transform spawnPos = colObj.transform.parent.Find("_NewContainerPosition");
				GameObject obj = Instantiate (definedContainer, spawnPos.position, Quaternion.identity) as GameObject;
				obj.transform.parent = gameObject.transform;
			}
		} else {
			AddStartContainer ("easyStart");
		}
	}

	/// <summary>
	/// Places a container at a given position without touching the break counter or the
	/// hard/moderate alternation.
	/// </summary>
	public void AddFromPoint (Vector3 containerPos) {

		hardness = GameManager.Level_Hardness;
		
		if (hardness == 1) {
			DefineContainer (easyContainerList, easyContainerListUsed);
		} else if (hardness == 2) {
			DefineContainer (moderateContainerList, moderateContainerListUsed);
		} else if (hardness == 3) {
			DefineContainer (hardContainerList, hardContainerListUsed);
		}

		GameObject obj = Instantiate (definedContainer, containerPos, Quaternion.identity) as GameObject;
		obj.transform.parent = gameObject.transform;
	}

	void SelectContainer(List<GameObject> container, List<GameObject> containerUsed) {
		containerRandomizerMax = container.Count-1;
		while (selectedContainer == addedContainer) {
			selectedContainer = Mathf.RoundToInt(Random.Range(containerRandomizerMin,containerRandomizerMax));
		}
		
		addedContainer = selectedContainer;
		definedContainer = container [selectedContainer];
		containerUsed.Add (container [selectedContainer]);
	}

	/// <summary>
	/// Picks a random prefab index that is not in containerUsed, then stores it in
	/// definedContainer.
	/// </summary>
	void DefineContainer (List<GameObject> container, List<int> containerUsed) {
		List<int> leftOverIndex = new List<int> ();
		for (int i = 0; i < container.Count; i++) {
			if (containerUsed.Contains (i) == false) {
				leftOverIndex.Add (i);
			}
		}
		usedIndex = leftOverIndex;
		
		// The integer Random.Range excludes its upper bound, so the result is a valid index. At
		// least one index must lie outside the history, or leftOverIndex is empty.
		selectedContainer = leftOverIndex [Mathf.RoundToInt (Random.Range (0, leftOverIndex.Count))];
		
		// Shifts the history left by one and puts the new pick last, so the list keeps its length.
		// Example: Count 5 and history [1,3] give candidates [0,2,4]; picking 2 makes the history
		// [3,2].
		for (int ui = 0; ui < containerUsed.Count; ui++) {
			if (ui + 1 != containerUsed.Count) {
				containerUsed[ui] = containerUsed[ui+1];
			} else {
				containerUsed[ui] = selectedContainer;
			}
		}

		definedContainer = container [selectedContainer];
	}



	public void AddStartContainer(string startType) {

		if (startType == "easyStart") {
			startContainerAdded = true;
			// Equal sentinel values from Awake make this loop draw at least once. It then re-rolls
			// until the pick differs from the last one, so it needs more than one start container
			// or it never ends.
			while (addedStartContainer == selectedStartContainer) {
				selectedStartContainer = Mathf.RoundToInt(Random.Range(0,startContainerList.Count));
			}
			addedStartContainer = selectedStartContainer;

			// The easy start container is placed at the anchor inside the very easy prefab asset,
			// not the spawned instance, so only the prefab's local anchor position is used.
			Vector3 respawnPoint = veryEasyStartContainerList [selectedVeryEasyStartContainer].transform.FindChild ("_NewContainerPosition").transform.position;
			GameObject obj = Instantiate (startContainerList [selectedStartContainer], respawnPoint, Quaternion.identity) as GameObject;
			obj.transform.parent = gameObject.transform;

		} else if (startType == "veryEasyStart") {
			// Resets the break cycle so the start interval applies from the first normal spawn.
			breakCounter = 0;
			breakFrequency = breakFrequencyStart;

			startContainerAdded = false;
			while (addedVeryEasyStartContainer == selectedVeryEasyStartContainer) {
				selectedVeryEasyStartContainer = Mathf.RoundToInt(Random.Range(0,(veryEasyStartContainerList.Count)));
			}
			Debug.Log ("Adding very Easy Container " + selectedVeryEasyStartContainer);
			addedVeryEasyStartContainer = selectedVeryEasyStartContainer;
			GameObject obj = Instantiate (veryEasyStartContainerList [selectedVeryEasyStartContainer], startPoint.position, Quaternion.identity) as GameObject;
			obj.transform.parent = gameObject.transform;
		}

	}

	public void DestroyChildren() {
		int childCount = gameObject.transform.childCount;
		// Unity's Destroy takes effect at the end of the frame, so the child indices stay valid
		// while the loop runs. Every child must carry a ContainerID.
		for(int i = 0;i < childCount; i++) {
			ContainerID id = gameObject.transform.GetChild(i).GetComponent<ContainerID>();
			id.FindBaseChilds ();
			id.RecycleObjects();
			Destroy( gameObject.transform.GetChild(i).gameObject);
		}
	}


}
