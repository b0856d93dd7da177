/*
 * Fills one GameObject array per obstacle or coin category by looking up scene objects through
 * Unity tags. GetProps walks TagsOfProps and, for each entry that equals one of its fixed tag
 * strings, replaces the matching array with the objects carrying that tag at call time. Arrays
 * whose tag is absent from TagsOfProps keep whatever they held before, so results can mix old and
 * new lookups.
 */
using UnityEngine;

public class ContainerManager : MonoBehaviour
{
    public GameObject[] SpikeList;
    public GameObject[] SingleSpikeList;
    public GameObject[] WallList;
    public GameObject[] DynamicWallList;
    public GameObject[] LongSpikeList;
    public GameObject[] LStickList;
    public GameObject[] IStickList;
    public GameObject[] ShortWallWithHoleList;
    public GameObject[] WallinhoList;
    public GameObject[] ZigZagSawList;
    public GameObject[] UpSideDownList;
    public GameObject[] SimpleSawList;
    public GameObject[] CoinList;
    public ContainerID SelectedContainer; 
    public ContainerID LoadContainer; 
    /// <summary>
    /// Tag names to look up. Order does not matter, a repeated name just redoes the same lookup,
    /// and names outside the checked set are ignored.
    /// </summary>
    public string [] TagsOfProps;
    
    public void GetProps()
    {
        for (int i = 0; i < TagsOfProps.Length; i++)
        {
            
            // Each entry is tested against every branch, and the string comparison is exact and
            // case-sensitive, so "Spike" matches nothing. FindGameObjectsWithTag returns only
            // active objects and throws if the tag is not defined in the project.
            if (TagsOfProps[i] == "spike")
                SpikeList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);

            if (TagsOfProps[i] == "singlespike")
                SingleSpikeList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "wall")
                WallList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "dynamicWall")
                DynamicWallList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "longSpike")
                LongSpikeList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "IStick")
                IStickList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "LStick")
                LStickList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "shortWallHole")
                ShortWallWithHoleList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "simplesaw")
                SimpleSawList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "zigzagsaw")
                ZigZagSawList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "upsidedown")
                UpSideDownList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "wallinho")
                WallinhoList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
            if (TagsOfProps[i] == "coin")
                CoinList = GameObject.FindGameObjectsWithTag(TagsOfProps[i]);
        }   
    }
}
