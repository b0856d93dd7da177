/*
 * Builds a level segment's obstacles and coins when it wakes, from position lists filled in
 * beforehand. Awake runs four steps in order: SetBasePos realigns the child named "Base",
 * CreateProps and CreateCoins spawn prefabs under it, and FindBaseChilds records everything Base
 * then holds. Each stored point is sorted by the sign of its y onto the upper ("red") or lower
 * ("blue") platform. Its height against a lane midpoint then snaps it to an outer or inner lane,
 * which also sets its rotation. RecycleObjects hands the recorded props back, and ClearLists and
 * DestroyProps reset the segment. The object needs children named "Base", "_NewContainerPosition"
 * and "_AddContainer", or the lookups throw.
 */
using UnityEngine;
using System.Collections.Generic;

public class ContainerID : MonoBehaviour {

    /// <summary>
    /// Snapshot of Base's children taken by FindBaseChilds; RecycleObjects walks this array, so
    /// props added later are not in it.
    /// </summary>
    public GameObject[] baseChilds;
    public PoolingSystem poolSystem;

    /// <summary>
    /// Each list holds raw points for one prop kind: x becomes the Base-local x, and y only picks
    /// the platform (above zero is upper, zero or below is lower) and the lane.
    /// </summary>
    public List<Vector3> SpikePosList;
    public List<Vector3> SingleSpikePosList;
    public List<Vector3> WallPosList;
    public List<Vector3> DynamicWallPosList;
    public List<Vector3> LongSpikePosList;
    public List<Vector3> SawPosList;
    public List<Vector3> LStickPosList;
    public List<Vector3> IStickPosList;
    public List<Vector3> AirWallPosList;
    public List<Vector3> WallWithHolePosList;
    public List<Vector3> WallinhoPosList;
    public List<Vector3> ZigZagSawPosList;
    public List<Vector3> UpSideDownPosList;
    public List<Vector3> SimpleSawPosList;
    public List<Vector3> ShortWallPosList;
    public List<Vector3> ShortWallWithHolePosList;
    public List<Vector3> TwoSideWallPosList;
    public List<Vector3> TwoSideSawPosList;
    public List<Vector3> CoinPosList;

    public List<List<Vector3>> PropList = new List<List<Vector3>>();

    //Spikes
    public GameObject spikePrefab;
    public GameObject redSpikePrefab;
    public GameObject blueSpikePrefab;
    public GameObject singleBlueSpikePrefab;
    public GameObject singleRedSpikePrefab;
    public GameObject blueLongSpikePrefab;
    public GameObject redLongSpikePrefab;


    //Walls
    public GameObject blueWallPrefab;
    public GameObject redWallPrefab;
    public GameObject blueDyamicWallPrefab;
    public GameObject redDyamicWallPrefab;

    //Saws
    public GameObject blueSawPrefab;
    public GameObject redSawPrefab;

    //Sticks
    public GameObject blueLStickPrefab;
    public GameObject redLStickPrefab;
    public GameObject blueIStickPrefab;
    public GameObject redIstickPrefab;
    //Airwall
    public GameObject blueAirWallPrefab;
    public GameObject redAirWallPrefab;

    //Wallinho
    public GameObject blueWallinhoPrefab;
    public GameObject redWallinhoPrefab;

    //ZigZagSawlinho
    public GameObject zigZagSawPrefab;
    public GameObject upSideDownPrefab;
    public GameObject simpleSawPrefab;

    //ShortWall
    public GameObject blueShortWallPrefab;
    public GameObject redShortWallPrefab;

    //Coins
    public bool showAllCoins;
    public GameObject blueCoinPrefab;
    public GameObject redCoinPrefab;
    /// <summary>
    /// Lane heights in Base-local space: top and topMiddle belong to the upper platform,
    /// bottomMiddle and bottom to the lower one. The midpoint of each pair is the cut-off used to
    /// snap points.
    /// </summary>
    public float topYPos;
    public float topMiddleYPos;
    public float  bottomMiddleYPOs;
    public float bottomYPos;
    /// <summary>
    /// Walls sit at plus this height on the upper platform and minus it on the lower one;
    /// wallPosition plays the same role for ordinary walls.
    /// </summary>
    public float dynamicWallPosition;
    public float wallPosition;
    /// <summary>
    /// When true, CreateCoins places a coin on every stored coin point instead of a random subset.
    /// </summary>
    public bool createAllCoins;
    public float[] coinYPositions;
    public float longSpikePosition;


    /// <summary>
    /// Caches of the last TopAverage and BottomAverage results; both are recomputed on every call.
    /// </summary>
    float topMean;
    float bottomMean;

    /// <summary>
    /// The order matters: Base must be moved before props are parented to it. FindBaseChilds must
    /// come last so that the array includes the spawned props. The count check keeps CreateCoins
    /// from running on an empty list.
    /// </summary>
    private void Awake() {
        SetBasePos();
        CreateProps();
        if (CoinPosList.Count > 0) {
            CreateCoins();
        }
        FindBaseChilds();
    }


    public void FindBaseChilds() {
        // Looks up "Base" by name on each access, so a missing child throws here; the array is
        // sized to Base's child count at this moment.
        baseChilds = new GameObject[gameObject.transform.FindChild("Base").transform.childCount];
        for (int i = 0; i < baseChilds.Length; i++) {
            baseChilds[i] = gameObject.transform.FindChild("Base").transform.GetChild(i).gameObject;
        }
    }

    public void RecycleObjects() {
        for (int i = 0; i < baseChilds.Length; i++) {
            // Entries whose objects have been destroyed compare equal to null in Unity, so they
            // are skipped instead of throwing.
            if (baseChilds[i] != null) {
                baseChilds[i].Recycle();
            }

        }
    }

    /// <summary>
    /// Empties every position list; the created props stay in the scene and in baseChilds.
    /// </summary>
    public void ClearLists() {
        SpikePosList.Clear();
        SingleSpikePosList.Clear();
        WallPosList.Clear();
        DynamicWallPosList.Clear();
        LongSpikePosList.Clear();
        SawPosList.Clear();
        LStickPosList.Clear();
        IStickPosList.Clear();
        AirWallPosList.Clear();
        WallWithHolePosList.Clear();
        WallinhoPosList.Clear();
        ZigZagSawPosList.Clear();
        UpSideDownPosList.Clear();
        SimpleSawPosList.Clear();
        ShortWallPosList.Clear();
        ShortWallWithHolePosList.Clear();
        TwoSideWallPosList.Clear();
        TwoSideSawPosList.Clear();
        CoinPosList.Clear();
    }

    public void CreateCoins() {
        //Pick a random number of distinct coin positions, at most a third of the available ones
        int amount = Mathf.RoundToInt((Random.Range(1, CoinPosList.Count) / 3));
        List<int> posIndex = new List<int>();
        for (int i = 0; i < amount; i++) {

            // Draws an index in 0..Count-1; on a repeat the counter is stepped back, so the loop
            // only ends after amount distinct indices are collected.
            int indexHolder = Mathf.RoundToInt(Random.Range(0, CoinPosList.Count));

            if (!posIndex.Contains(indexHolder)) {
                posIndex.Add(indexHolder);
            } else {
                i -= 1;
                continue;
            }
        }
        if (!createAllCoins) {

            foreach (int index in posIndex) {
                Vector3 coinPos;
                string type;
                // A point above zero is labelled "red" and gets the upper snapping with
                // blueCoinPrefab. Any other point gets the lower snapping with redCoinPrefab.
                type = CheckPlatformType(CoinPosList[index].y);

                if (type == "red") {
                    coinPos = DefineBlueCoinPos(CoinPosList[index]);
                    DefineProps(type, coinPos, 0.0f, blueCoinPrefab);
                } else {
                    coinPos = DefineRedCoinPos(CoinPosList[index]);
                    DefineProps(type, coinPos, 0.0f, redCoinPrefab);
                }
            }
        } else {
            //All coins are created
            for (int j = 0; j < CoinPosList.Count; j++) {
                Vector3 coinPos;
                string type = CheckPlatformType(CoinPosList[j].y);
                if (type == "red") {
                    coinPos = DefineBlueCoinPos(CoinPosList[j]);
                    DefineProps(type, coinPos, 0.0f, blueCoinPrefab);
                } else {
                    coinPos = DefineRedCoinPos(CoinPosList[j]);
                    DefineProps(type, coinPos, 0.0f, redCoinPrefab);
                }
            }
        }
    }




    public void CreateProps() {
        // Upper points use red spikes and lower points blue ones. The spike is spawned at the raw
        // point, then moved under Base and given the snapped lane position.
        for (int i = 0; i < SpikePosList.Count; i++) {
            GameObject go;
            Vector2 pos = new Vector2(SpikePosList[i].x, 0.0f);
            float angle = 0.0f;
            //Multi spikes
            if (SpikePosList[i].y > 0.0f) {
                //Middle and top spikes
                if (SpikePosList[i].y > TopAverage()) {
                    pos.y = topYPos;
                    angle = 180.0f;
                } else {
                    pos.y = topMiddleYPos;
                    angle = 0.0f;
                }
                go = redSpikePrefab.Spawn(SpikePosList[i], Quaternion.AngleAxis(angle, Vector3.forward));
            } else {
                //Middle and bottom spikes
                if (SpikePosList[i].y > BottomAverage()) {
                    pos.y = bottomMiddleYPOs;
                    angle = 180.0f;
                } else {
                    pos.y = bottomYPos;
                    angle = 0.0f;
                }
                go = blueSpikePrefab.Spawn(SpikePosList[i], Quaternion.AngleAxis(angle, Vector3.forward));
            }
            // Setting parent keeps the world position, so the localPosition assignment afterwards
            // is what fixes the final placement relative to Base.
            go.transform.parent = gameObject.transform.FindChild("Base").transform;
            go.transform.localPosition = pos;
        }

        //Single spikes
        for (int i = 0; i < SingleSpikePosList.Count; i++) {
            GameObject go;
            Vector2 pos = new Vector2(SingleSpikePosList[i].x, 0.0f);
            float angle = 0.0f;
            if (SingleSpikePosList[i].y > 0.0f) {
                if (SingleSpikePosList[i].y > TopAverage()) {
                    pos.y = topYPos;
                    angle = 180.0f;
                } else {
                    pos.y = topMiddleYPos;
                    angle = 0.0f;
                }
                go = singleRedSpikePrefab.Spawn(SingleSpikePosList[i], Quaternion.AngleAxis(angle, Vector3.forward));
            } else {
                if (SingleSpikePosList[i].y > BottomAverage()) {
                    pos.y = bottomMiddleYPOs;
                    angle = 180.0f;
                } else {
                    pos.y = bottomYPos;
                    angle = 0.0f;
                }
                go = singleBlueSpikePrefab.Spawn(SingleSpikePosList[i], Quaternion.AngleAxis(angle, Vector3.forward));
            }
            go.transform.parent = gameObject.transform.FindChild("Base").transform;
            go.transform.localPosition = pos;
        }

        //Walls
        for (int i = 0; i < WallPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            //Blue platform wall 
            string type = CheckPlatformType(WallPosList[i].y);

            if (type == "blue") {
                pos = new Vector2(WallPosList[i].x, -wallPosition);
                DefineProps(type, pos, 0.0f, blueWallPrefab);
            } else {
                pos = new Vector2(WallPosList[i].x, wallPosition);
                DefineProps(type, pos, 0.0f, redWallPrefab);
            }
        }

        //Dynamic walls
        for (int i = 0; i < DynamicWallPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            string type = CheckPlatformType(DynamicWallPosList[i].y);
            if (type == "blue") {
                pos = new Vector2(DynamicWallPosList[i].x, -dynamicWallPosition);
                DefineProps(type, pos, 0.0f, blueDyamicWallPrefab);
            } else {
                pos = new Vector2(DynamicWallPosList[i].x, dynamicWallPosition);
                DefineProps(type, pos, 0.0f, redDyamicWallPrefab);
            }
        }

        //Long spikes
        for (int i = 0; i < LongSpikePosList.Count; i++) {
            // DefinePos and DefineAngle repeat the spike lane rules, so long spikes snap and turn
            // exactly like spikes.
            string type = CheckPlatformType(LongSpikePosList[i].y);
            if (type == "blue") {
                Vector2 pos = DefinePos(LongSpikePosList[i]);
                float angle = DefineAngle(type, LongSpikePosList[i]);
                DefineProps(type, pos, angle, blueLongSpikePrefab);
            } else {
                Vector2 pos = DefinePos(LongSpikePosList[i]);
                float angle = DefineAngle(type, LongSpikePosList[i]);
                DefineProps(type, pos, angle, redLongSpikePrefab);
            }
        }

        //L,I Sticks        
        for (int i = 0; i < LStickPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
          
            string type = CheckPlatformType(LStickPosList[i].y);
            if (type == "blue") {
                // Sticks are placed at the lane midpoint of their platform rather than on a lane,
                // and are never rotated.
                pos = new Vector2(LStickPosList[i].x, BottomAverage());
                DefineProps(type, pos, 0.0f, blueLStickPrefab);
            } else {
                pos = new Vector2(LStickPosList[i].x, TopAverage());
                DefineProps(type, pos, 0.0f, redLStickPrefab);
            }
        }

        for (int i = 0; i < IStickPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            string type = CheckPlatformType(IStickPosList[i].y);
            if (type == "blue") {
                pos = new Vector2(IStickPosList[i].x, BottomAverage());
                DefineProps(type, pos, 0.0f, blueIStickPrefab);
            } else {
                pos = new Vector2(IStickPosList[i].x, TopAverage());
                DefineProps(type, pos, 0.0f, redIstickPrefab);
            }
        }

        //Airwalls
        for (int i = 0; i < AirWallPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            string type = CheckPlatformType(AirWallPosList[i].y);
            if (type == "blue") {
                // Air walls use the same midpoint placement as the sticks.
                pos = new Vector2(AirWallPosList[i].x, BottomAverage());
                DefineProps(type, pos, 0.0f, blueAirWallPrefab);
            } else {
                pos = new Vector2(AirWallPosList[i].x, TopAverage());
                DefineProps(type, pos, 0.0f, redAirWallPrefab);
            }
        }

        //Short walls with hole
        for (int i = 0; i < ShortWallWithHolePosList.Count; i++) {
            Vector2 pos;
            string type = CheckPlatformType(ShortWallWithHolePosList[i].y);
            if (type == "blue") {
                pos = DefinePos(ShortWallWithHolePosList[i]);
                float angle = DefineAngle(type, ShortWallWithHolePosList[i]);
                // Points from the short-wall-with-hole list are placed with the short wall
                // prefabs, using spike-style lane snapping and rotation.
                DefineProps(type, pos, angle, blueShortWallPrefab);
            } else {
                pos = DefinePos(ShortWallWithHolePosList[i]);
                float angle = DefineAngle(type, ShortWallWithHolePosList[i]);
                DefineProps(type, pos, angle, redShortWallPrefab);
            }
        }
        //Wallinhos
        for (int i = 0; i < WallinhoPosList.Count; i++) {
            Vector2 pos;
            string type = CheckPlatformType(WallinhoPosList[i].y);
            if (type == "blue") {
                pos = DefinePos(WallinhoPosList[i]);
                float angle = DefineAngle(type, WallinhoPosList[i]);
                DefineProps(type, pos, angle, blueWallinhoPrefab);
            } else {
                pos = DefinePos(WallinhoPosList[i]);
                float angle = DefineAngle(type, WallinhoPosList[i]);
                DefineProps(type, pos, angle, redWallinhoPrefab);
            }
        }

        for (int i = 0; i < ZigZagSawPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            // These props ignore the point's y: they sit at height 0 with no platform split and no
            // rotation, and are created with Instantiate instead of Spawn.
            pos = new Vector2(ZigZagSawPosList[i].x, 0f);
            DefinePropOneFab(pos, 0.0f, zigZagSawPrefab);
        }

        for (int i = 0; i < UpSideDownPosList.Count; i++) {
            Vector2 pos = Vector2.zero;
            pos = new Vector2(UpSideDownPosList[i].x, 0f);
            DefinePropOneFab(pos, 0.0f, upSideDownPrefab);
        }
        for (int i = 0; i < SimpleSawPosList.Count; i++) {
            string type = CheckPlatformType(SimpleSawPosList[i].y);
            // Both branches use the same prefab; only the snapped position and angle differ. The
            // five-argument overload creates it with Instantiate instead of Spawn.
            if (type == "blue") {
                Vector2 pos = DefinePos(SimpleSawPosList[i]);
                float angle = DefineAngle(type, SimpleSawPosList[i]);
                DefineProps("simplesaw", type, pos, angle, simpleSawPrefab);
            } else {
                Vector2 pos = DefinePos(SimpleSawPosList[i]);
                float angle = DefineAngle(type, SimpleSawPosList[i]);
                DefineProps("simplesaw", type, pos, angle, simpleSawPrefab);
            }
        }
    }

    public void DestroyProps() {
        // Walks backwards because DestroyImmediate removes a child at once, shifting the indices
        // of those after it; a forward loop would skip every other child.
        for (int i = transform.childCount - 1; i >= 0; i--) {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }

    /// <summary>
    /// Snaps a height to a whole upper lane: above 3.5 goes to 4, (2.3, 3.5] to 3, below 1.1 to 1
    /// and [1.1, 2.3] to 2. Example: 2.8 becomes 3.0; any value below 1.1, zero or negative
    /// included, becomes 1.0.
    /// </summary>
    Vector3 DefineBlueCoinPos(Vector3 pos) {
        if (pos.y > 2.3f) {
            if (pos.y > 3.5) {
                pos.y = 4.0f;
            } else {
                pos.y = 3.0f;
            }
        } else if (pos.y < 1.1f) {
            pos.y = 1.0f;
        } else {
            pos.y = 2.0f;
        }
        return pos;
    }

    Vector3 DefineRedCoinPos(Vector3 pos) {
        // Mirror of the upper snapping: below -3.5 goes to -4, [-3.5, -2.3) goes to -3, above
        // -1.1 goes to -1 and the rest goes to -2. Example: -3.6 becomes -4.0.
        if (pos.y < -2.3f) {
            if (pos.y < -3.5f) {
                pos.y = -4.0f;
            } else {
                pos.y = -3.0f;
            }
        } else if (pos.y > -1.1f) {
            pos.y = -1.0f;
        } else {
            pos.y = -2.0f;
        }
        return pos;
    }


    /// <summary>
    /// Midpoint between the two upper lanes, the boundary between the outer and inner upper lane.
    /// It reads the current field values on every call.
    /// </summary>
    float TopAverage() {
        topMean = (topYPos + topMiddleYPos) / 2;
        return topMean;
    }


    /// <summary>
    /// Midpoint between the two lower lanes, used the same way for the lower platform.
    /// </summary>
    float BottomAverage() {
        bottomMean = (bottomYPos + bottomMiddleYPOs) / 2;
        return bottomMean;
    }

    /// <summary>
    /// Zero counts as the lower ("blue") platform, so a point at exactly y 0 gets blue prefabs and
    /// lower lanes.
    /// </summary>
    string CheckPlatformType(float y) {
        if (y > 0f) {
            return "red";
        } else {
            return "blue";
        }
    }

    /// <summary>
    /// Keeps x and replaces y with one of the four lane heights. Upper points go to the outer lane
    /// when above TopAverage, and lower points go to the inner lane when above BottomAverage.
    /// </summary>
    Vector2 DefinePos(Vector3 propPosition) {
        Vector2 pos = new Vector2(propPosition.x, 0.0f);
        if (propPosition.y > 0.0f) {
            if (propPosition.y > TopAverage()) {
                pos.y = topYPos;
                return pos;
            } else {
                pos.y = topMiddleYPos;
                return pos;
            }
        } else {
            if (propPosition.y > BottomAverage()) {
                pos.y = bottomMiddleYPOs;
                return pos;
            } else {
                pos.y = bottomYPos;
                return pos;
            }
        }
    }

    /// <summary>
    /// Returns 180 degrees for the outer upper lane and the inner lower lane, otherwise 0. With a
    /// lower midpoint of -3, a blue point at -2.5 gives 180; with an upper midpoint of 3, a red
    /// point at 3.5 gives 180.
    /// </summary>
    float DefineAngle(string propType, Vector3 propPosition) {
        float angle;
        if (propType == "blue") {
            if (propPosition.y > BottomAverage()) {
                angle = 180.0f;
            } else {
                angle = 0.0f;
            }
            return angle;
        } else {
            if (propPosition.y > TopAverage()) {
                angle = 180.0f;
            } else {
                angle = 0.0f;
            }
            return angle;
        }

    }

    void DefineProps(string type, Vector3 pos, float rotAngle, GameObject prefab) {
        // The spawn position is overwritten two lines below, so pos ends up meaning a position in
        // Base's local space, not in world space.
        GameObject go = prefab.Spawn(pos, Quaternion.AngleAxis(rotAngle, Vector3.forward));
        go.transform.parent = gameObject.transform.FindChild("Base").transform;
        go.transform.localPosition = pos;
    }

    void DefineProps(string isSaw, string type, Vector3 pos, float rotAngle, GameObject prefab) {
        // Same parenting and local placement as the other overload, but the object comes from
        // Instantiate rather than Spawn.
        GameObject go = Instantiate(prefab, pos, Quaternion.AngleAxis(rotAngle, Vector3.forward)) as GameObject;
        go.transform.parent = gameObject.transform.FindChild("Base").transform;
        go.transform.localPosition = pos;
    }

    /// <summary>
    /// Places a single prefab under Base at pos in Base-local space with the given rotation about
    /// z.
    /// </summary>
    void DefinePropOneFab(Vector3 pos, float rotAngle, GameObject prefab) {
        GameObject go = Instantiate(prefab, pos, Quaternion.AngleAxis(rotAngle, Vector3.forward)) as GameObject;
        go.transform.parent = gameObject.transform.FindChild("Base").transform;
        go.transform.localPosition = pos;
    }

    void SetBasePos() {
        // Lookups by name throw if any of the three children is missing.
        GameObject _base = gameObject.transform.FindChild("Base").gameObject;
        GameObject beginningPos = gameObject.transform.FindChild("_NewContainerPosition").gameObject;
        GameObject addContainerPos = gameObject.transform.FindChild("_AddContainer").gameObject;
        // Signed x gap from _AddContainer to Base. Example: Base at x 10 and _AddContainer at x 4
        // give 6, so Base's local x becomes 6 and both markers move 6 to the right.
        float originalDifference = _base.transform.position.x - addContainerPos.transform.position.x;
        float positiveValueDiff = Mathf.Abs(originalDifference);
        Vector3 newPosition;
        // Both branches set the same signed value, the positive one through the absolute value and
        // the other by negating it. A gap of 0 takes the else branch and leaves x at 0.
        if (originalDifference > 0.0f) {
            newPosition = new Vector3(positiveValueDiff, 0.0f, 0.0f);
            _base.transform.localPosition = newPosition;
            // ShiftObj rebuilds the vector, so both markers also have their world y and z reset to
            // 0.
            beginningPos.transform.position = ShiftObj(beginningPos.transform.position, positiveValueDiff);
            addContainerPos.transform.position = ShiftObj(addContainerPos.transform.position, positiveValueDiff);
        } else {
            newPosition = new Vector3(-positiveValueDiff, 0.0f, 0.0f);
            _base.transform.localPosition = newPosition;
            beginningPos.transform.position = ShiftObj(beginningPos.transform.position, -positiveValueDiff);
            addContainerPos.transform.position = ShiftObj(addContainerPos.transform.position, -positiveValueDiff);

        }
    }

    Vector3 SetPosVector(float x, float y) {
        Vector3 pos = new Vector3(x, y, 0.0f);
        return pos;
    }

    /// <summary>
    /// Adds shift to x and drops y and z to 0: (2, 5, 1) shifted by 3 becomes (5, 0, 0).
    /// </summary>
    Vector3 ShiftObj(Vector3 vektor, float shift) {
        vektor = new Vector3(vektor.x + shift, 0.0f, 0.0f);
        return vektor;
    }

    public class Props {
        public Props(List<Vector3> spike, List<Vector3> wall, List<Vector3> dynamicWall) {

        }
    }
}
