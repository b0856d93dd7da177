/*
 * Holds inspector references to both players, their platforms and two speed values; the two static
 * Transform fields are shared by all instances.
 */
using UnityEngine;

public class GameData : MonoBehaviour {
    public GameObject redPlayer;
    public GameObject blueplayer;

    public static Transform bluePlayerPosition;
    public static Transform redPlayerPosition;

    public Transform redMidPlatform;
    public Transform redTopPlatform;

    public Transform blueMidPlatform;
    public Transform blueBottomPlatform;

    public float playerSpeed;
    public float gameSpeed;

    void Start () {
    }
}
